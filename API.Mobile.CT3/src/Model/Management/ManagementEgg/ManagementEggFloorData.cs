/*
 * Configures the floor-eggs view of egg management. It hands ManagementEggBase the same
 * housed-females address used by the collected view, plus seventeen House.EggManagement.FloorEggs
 * addresses. The same addresses are then assigned to the inherited properties. Apart from the
 * FloorEggs branch and its index, the layout matches ManagementEggCollectedData entry for entry,
 * so a change to one view usually needs the same change in the other.
 */
using System;
using System.Collections.Generic;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Management.ManagementEgg
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// Only the constructor is defined here; all behaviour comes from ManagementEggBase.
    /// </summary>
    internal class ManagementEggFloorData : ManagementEggBase
    {
       /// <summary>
       /// Housed birds come from the current housed females, as in the collected view, so floor
       /// rates are taken against the laying birds. The precision argument 3 matches the other
       /// views.
       /// </summary>
       public ManagementEggFloorData() : base(
            new DataElementAddress(House.MortalityManagement.Females.CurrentHoused, 3),
            new List<IDataElementAddress>
            {
                House.EggManagement.FloorEggs.CollectedHatching,
                House.EggManagement.FloorEggs.CollectedCulled,
                House.EggManagement.FloorEggs.CollectedDoubleYolk,
                House.EggManagement.FloorEggs.CollectedAccumulated,
                House.EggManagement.FloorEggs.Hatching.Today.Amount,
                House.EggManagement.FloorEggs.Culled.Today.Amount,
                House.EggManagement.FloorEggs.DoubleYolk.Today.Amount,
                House.EggManagement.FloorEggs.TodayTotal,
                House.EggManagement.FloorEggs.Hatching.Week.Amount,
                House.EggManagement.FloorEggs.Culled.Week.Amount,
                House.EggManagement.FloorEggs.DoubleYolk.Week.Amount,
                House.EggManagement.FloorEggs.WeekTotal,
                House.EggManagement.FloorEggs.Hatching.Cumulative.Amount,
                House.EggManagement.FloorEggs.Culled.Cumulative.Amount,
                House.EggManagement.FloorEggs.DoubleYolk.Cumulative.Amount,
                House.EggManagement.FloorEggs.CumulativeTotal,
                House.EggManagement.FloorEggs.Agreed
            }
       )
       {
            // The assignments mirror the list order: collected, today, week, cumulative, then
            // Agreed. They take effect only after the base constructor has run with the list, so
            // any new address must be added to both the list and these lines.
            CollectedHatchingAddress = House.EggManagement.FloorEggs.CollectedHatching;
            CollectedCulledAddress = House.EggManagement.FloorEggs.CollectedCulled;
            CollectedDoubleYolkAddress = House.EggManagement.FloorEggs.CollectedDoubleYolk;
            CollectedAccumulatedAddress = House.EggManagement.FloorEggs.CollectedAccumulated;
            TodayHatchingAddress = House.EggManagement.FloorEggs.Hatching.Today.Amount;
            TodayCulledAddress = House.EggManagement.FloorEggs.Culled.Today.Amount;
            TodayDoubleYolkAddress = House.EggManagement.FloorEggs.DoubleYolk.Today.Amount;
            TodayAccumulatedAddress = House.EggManagement.FloorEggs.TodayTotal;
            // The week row binds Hatching, Culled and DoubleYolk Week.Amount, then WeekTotal.
            // WeekTotal goes to the Accumulated property rather than to a separate total property.
            WeekHatchingAddress = House.EggManagement.FloorEggs.Hatching.Week.Amount;
            WeekCulledAddress = House.EggManagement.FloorEggs.Culled.Week.Amount;
            WeekDoubleYolkAddress = House.EggManagement.FloorEggs.DoubleYolk.Week.Amount;
            WeekAccumulatedAddress = House.EggManagement.FloorEggs.WeekTotal;
            TotalHatchingAddress = House.EggManagement.FloorEggs.Hatching.Cumulative.Amount;
            TotalCulledAddress = House.EggManagement.FloorEggs.Culled.Cumulative.Amount;
            TotalDoubleYolkAddress = House.EggManagement.FloorEggs.DoubleYolk.Cumulative.Amount;
            TotalAccumulatedAddress = House.EggManagement.FloorEggs.CumulativeTotal;
            // Floor eggs have their own Agreed address. It is assigned here just as the collected
            // view assigns CollectedEggs.Agreed.
            AgreedAddress = House.EggManagement.FloorEggs.Agreed;
            // The floor view is index 2, after the total view at 0 and the collected view at 1.
            // Like the collected view, it does not call UpdatePickerList.
            Index = 2;
        }
    }
}
