/*
 * Holds a text description paired with an integer value, and has no behaviour.
 */
using API.Mobile.CT3.Model;
using LanriLin.Communication.RelayClient;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public class PerItem
    {
        public string Description { get; set; }

        public int ItemValue { get; set; }
    }
}
