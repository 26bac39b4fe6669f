/*
 * Read-only links that tie a data item to related items, plus the delegate that builds an item
 * from those links and a base address. Both variable-speed links are lists; the other links are
 * single items.
 */
using LanriLin.Communication.Facp;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace API.Mobile.CT3.Model.OutputsAndTemperatures
{
    public interface IOutputsAndTemperaturesDataItemLinks
    {
        OutputsAndTemperaturesDataItemBase SetTemperatureDataItem { get; }

        List<OutputsAndTemperaturesDataItemBase> MinVariableSpeedDataItems { get; }

        List<OutputsAndTemperaturesDataItemBase> MaxVariableSpeedDataItems { get; }

        OutputsAndTemperaturesDataItemBase NaturalModeDataItem { get; }

        OutputsAndTemperaturesDataItemBase TunnelModeDataItem { get; }

        OutputsAndTemperaturesDataItemBase MainCurtainRangeDataItem { get; }
    }

    /// <summary>
    /// Builder signature, usable only inside this assembly: it takes the shared links and a base
    /// address and returns one data item.
    /// </summary>
    internal delegate OutputsAndTemperaturesDataItemBase DataElementFactoryDelegate(IOutputsAndTemperaturesDataItemLinks dataItemLinks, IDataElementAddress baseAddress);
}
