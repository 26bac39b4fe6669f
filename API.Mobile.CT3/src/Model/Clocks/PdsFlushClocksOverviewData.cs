/*
 * Declares an empty public class with only a parameterless constructor.
 */
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3.Model.Clocks
{
    public class PDSFlushClocksOverviewData
    {
        public PDSFlushClocksOverviewData()
        {

        }
    }
}
