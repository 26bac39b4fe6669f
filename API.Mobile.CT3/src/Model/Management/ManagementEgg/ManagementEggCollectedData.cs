/*
 * Configures the collected-eggs view of egg management. It passes its base class ManagementEggBase
 * a housed-birds address and a list of seventeen House.EggManagement.CollectedEggs addresses, then
 * assigns those same seventeen addresses to inherited properties one by one. The base receives the
 * list first, and the property assignments follow after the base constructor has returned.
 */
using System;
using System.Collections.Generic;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Management.ManagementEgg
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    internal class ManagementEggCollectedData : ManagementEggBase
    {
        /// <summary>
        /// Housed birds come from House.MortalityManagement.Females.CurrentHoused, with 3 as the
        /// second argument. The list runs in four rows: collected, today, week and cumulative.
        /// Within each row the order is hatching, culled, double yolk and then the row total, with
        /// Agreed at the end.
        /// </summary>
        public ManagementEggCollectedData() : base(
            new DataElementAddress(House.MortalityManagement.Females.CurrentHoused, 3),
            new List<IDataElementAddress>
            {
                House.EggManagement.CollectedEggs.CollectedHatching,
                House.EggManagement.CollectedEggs.CollectedCulled,
                House.EggManagement.CollectedEggs.CollectedDoubleYolk,
                House.EggManagement.CollectedEggs.CollectedAccumulated,
                House.EggManagement.CollectedEggs.Hatching.Today.Amount,
                House.EggManagement.CollectedEggs.Culled.Today.Amount,
                House.EggManagement.CollectedEggs.DoubleYolk.Today.Amount,
                House.EggManagement.CollectedEggs.TodayTotal,
                House.EggManagement.CollectedEggs.Hatching.Week.Amount,
                House.EggManagement.CollectedEggs.Culled.Week.Amount,
                House.EggManagement.CollectedEggs.DoubleYolk.Week.Amount,
                House.EggManagement.CollectedEggs.WeekTotal,
                House.EggManagement.CollectedEggs.Hatching.Cumulative.Amount,
                House.EggManagement.CollectedEggs.Culled.Cumulative.Amount,
                House.EggManagement.CollectedEggs.DoubleYolk.Cumulative.Amount,
                House.EggManagement.CollectedEggs.CumulativeTotal,
                House.EggManagement.CollectedEggs.Agreed
            })
        {
            // During the base constructor these properties still hold their defaults. Each line
            // repeats one list entry, so adding or replacing an address means changing the list
            // and the property together.
            CollectedHatchingAddress = House.EggManagement.CollectedEggs.CollectedHatching;
            CollectedCulledAddress = House.EggManagement.CollectedEggs.CollectedCulled;
            CollectedDoubleYolkAddress = House.EggManagement.CollectedEggs.CollectedDoubleYolk;
            CollectedAccumulatedAddress = House.EggManagement.CollectedEggs.CollectedAccumulated;
            // The today row keeps the same order as the collected row above it. TodayTotal is
            // bound to the Accumulated property, just as CollectedAccumulated is in the first row.
            TodayHatchingAddress = House.EggManagement.CollectedEggs.Hatching.Today.Amount;
            TodayCulledAddress = House.EggManagement.CollectedEggs.Culled.Today.Amount;
            TodayDoubleYolkAddress = House.EggManagement.CollectedEggs.DoubleYolk.Today.Amount;
            TodayAccumulatedAddress = House.EggManagement.CollectedEggs.TodayTotal;
            WeekHatchingAddress = House.EggManagement.CollectedEggs.Hatching.Week.Amount;
            WeekCulledAddress = House.EggManagement.CollectedEggs.Culled.Week.Amount;
            WeekDoubleYolkAddress = House.EggManagement.CollectedEggs.DoubleYolk.Week.Amount;
            WeekAccumulatedAddress = House.EggManagement.CollectedEggs.WeekTotal;
            // The cumulative row is bound to the Total-prefixed properties. Its total,
            // CumulativeTotal, goes to TotalAccumulatedAddress.
            TotalHatchingAddress = House.EggManagement.CollectedEggs.Hatching.Cumulative.Amount;
            TotalCulledAddress = House.EggManagement.CollectedEggs.Culled.Cumulative.Amount;
            TotalDoubleYolkAddress = House.EggManagement.CollectedEggs.DoubleYolk.Cumulative.Amount;
            TotalAccumulatedAddress = House.EggManagement.CollectedEggs.CumulativeTotal;
            AgreedAddress = House.EggManagement.CollectedEggs.Agreed;
            // The view index is 1 here. ManagementEggTotalData sets 0 and ManagementEggFloorData
            // sets 2. Unlike the total view, this constructor ends without calling
            // UpdatePickerList.
            Index = 1;
        }
    }
}
