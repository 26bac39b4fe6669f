/*
 * Configures the total view of egg management, the richest of the three views. Unlike the other
 * two, it uses House.MortalityManagement.Total.CurrentHoused as the housed-birds address. Its
 * address list combines the Total branch, the whole FloorEggs branch, per-animal and per-weight
 * percentages and two calculation addresses. Every entry in the list is also assigned to its own
 * inherited property. Only after all of these are set, together with Index 0, does the constructor
 * call UpdatePickerList.
 */
using System;
using System.Collections.Generic;
using LanriLin.Communication.Facp;
using static Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Model.Management.ManagementEgg
{
    using House = global::Valroza.CT3.UI.Application.Model.Addresses.House;
    /// <summary>
    /// This class is used to get total egg management with pickup list with options total,
    /// collected eggs, floor eggs
    /// </summary>
    internal class ManagementEggTotalData : ManagementEggBase
    {
        /// <summary>
        /// The list holds 43 addresses: 16 from the Total branch, 16 from FloorEggs, 4 per animal,
        /// 4 per weight, 2 calculation addresses and Total.Agreed. FloorEggs.Agreed is not
        /// included, so floor agreement is read only by the floor view.
        /// </summary>
        public ManagementEggTotalData()
            : base(
                  new DataElementAddress(House.MortalityManagement.Total.CurrentHoused, 3),
                  new List<IDataElementAddress>
                  {
                      House.EggManagement.Total.CollectedHatching,
                      House.EggManagement.Total.CollectedCulled,
                      House.EggManagement.Total.CollectedDoubleYolk,
                      House.EggManagement.Total.CollectedAccumulated,
                      House.EggManagement.Total.Hatching.Today.Amount,
                      House.EggManagement.Total.Culled.Today.Amount,
                      House.EggManagement.Total.DoubleYolk.Today.Amount,
                      House.EggManagement.Total.TodayTotal,
                      House.EggManagement.Total.Hatching.Week.Amount,
                      House.EggManagement.Total.Culled.Week.Amount,
                      House.EggManagement.Total.DoubleYolk.Week.Amount,
                      House.EggManagement.Total.WeekTotal,
                      House.EggManagement.Total.Hatching.Cumulative.Amount,
                      House.EggManagement.Total.Culled.Cumulative.Amount,
                      House.EggManagement.Total.DoubleYolk.Cumulative.Amount,
                      House.EggManagement.Total.CumulativeTotal,
                      //floor data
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
                      //Percentage egg/animal
                      House.EggManagement.HatchingPerAnimal,
                      House.EggManagement.CulledPerAnimal,
                      House.EggManagement.DoubleYolkPerAnimal,
                      House.EggManagement.AccumulatedPerAnimal,
                      //Percentage egg/weight
                      House.EggManagement.HatchingPerWeight,
                      House.EggManagement.CulledPerWeight,
                      House.EggManagement.DoubleYolkPerWeight,
                      House.EggManagement.AccumulatedPerWeight,
                      //Calculations for egg per animal or weight
                      House.EggManagement.CalculatePerNbrAnimals,
                      House.EggManagement.CalculatePerWeight,

                      House.EggManagement.Total.Agreed
                  })
        {
            // The Total branch uses the same four-row pattern as the other views. Each row is
            // hatching, culled, double yolk and then the total, bound to the Accumulated property.
            CollectedHatchingAddress = House.EggManagement.Total.CollectedHatching;
            CollectedCulledAddress = House.EggManagement.Total.CollectedCulled;
            CollectedDoubleYolkAddress = House.EggManagement.Total.CollectedDoubleYolk;
            CollectedAccumulatedAddress = House.EggManagement.Total.CollectedAccumulated;
            TodayHatchingAddress = House.EggManagement.Total.Hatching.Today.Amount;
            TodayCulledAddress = House.EggManagement.Total.Culled.Today.Amount;
            TodayDoubleYolkAddress = House.EggManagement.Total.DoubleYolk.Today.Amount;
            TodayAccumulatedAddress = House.EggManagement.Total.TodayTotal;
            WeekHatchingAddress = House.EggManagement.Total.Hatching.Week.Amount;
            WeekCulledAddress = House.EggManagement.Total.Culled.Week.Amount;
            WeekDoubleYolkAddress = House.EggManagement.Total.DoubleYolk.Week.Amount;
            WeekAccumulatedAddress = House.EggManagement.Total.WeekTotal;
            TotalHatchingAddress = House.EggManagement.Total.Hatching.Cumulative.Amount;
            TotalCulledAddress = House.EggManagement.Total.Culled.Cumulative.Amount;
            TotalDoubleYolkAddress = House.EggManagement.Total.DoubleYolk.Cumulative.Amount;
            TotalAccumulatedAddress = House.EggManagement.Total.CumulativeTotal;

            // The floor rows repeat the addresses ManagementEggFloorData uses but bind them to
            // Floor-prefixed properties. In this way the total view can hold its own figures and
            // the floor figures side by side.
            FloorCollectedHatchingAddress = House.EggManagement.FloorEggs.CollectedHatching;
            FloorCollectedCulledAddress = House.EggManagement.FloorEggs.CollectedCulled;
            FloorCollectedDoubleYolkAddress = House.EggManagement.FloorEggs.CollectedDoubleYolk;
            FloorCollectedAccumulatedAddress = House.EggManagement.FloorEggs.CollectedAccumulated;
            FloorTodayHatchingAddress = House.EggManagement.FloorEggs.Hatching.Today.Amount;
            FloorTodayCulledAddress = House.EggManagement.FloorEggs.Culled.Today.Amount;
            FloorTodayDoubleYolkAddress = House.EggManagement.FloorEggs.DoubleYolk.Today.Amount;
            FloorTodayAccumulatedAddress = House.EggManagement.FloorEggs.TodayTotal;
            FloorWeekHatchingAddress = House.EggManagement.FloorEggs.Hatching.Week.Amount;
            FloorWeekCulledAddress = House.EggManagement.FloorEggs.Culled.Week.Amount;
            FloorWeekDoubleYolkAddress = House.EggManagement.FloorEggs.DoubleYolk.Week.Amount;
            FloorWeekAccumulatedAddress = House.EggManagement.FloorEggs.WeekTotal;
            FloorTotalHatchingAddress = House.EggManagement.FloorEggs.Hatching.Cumulative.Amount;
            FloorTotalCulledAddress = House.EggManagement.FloorEggs.Culled.Cumulative.Amount;
            FloorTotalDoubleYolkAddress = House.EggManagement.FloorEggs.DoubleYolk.Cumulative.Amount;
            FloorTotalAccumulatedAddress = House.EggManagement.FloorEggs.CumulativeTotal;

            // The four per-animal addresses follow the hatching, culled, double yolk, accumulated
            // order used for the egg rows. They are bound to the PercentageBirds properties.
            PercentageBirdsHatchingAddress = House.EggManagement.HatchingPerAnimal;
            PercentageBirdsCulledAddress = House.EggManagement.CulledPerAnimal;
            PercentageBirdsDoubleYolkAddress = House.EggManagement.DoubleYolkPerAnimal;
            PercentageBirdsAccumulatedAddress = House.EggManagement.AccumulatedPerAnimal;

            // The per-weight addresses use the same four-way order and are bound to the
            // PercentageWeight properties.
            PercentageWeightHatchingAddress = House.EggManagement.HatchingPerWeight;
            PercentageWeightCulledAddress = House.EggManagement.CulledPerWeight;
            PercentageWeightDoubleYolkAddress = House.EggManagement.DoubleYolkPerWeight;
            PercentageWeightAccumulatedAddress = House.EggManagement.AccumulatedPerWeight;

            // CalculatePerNbrAnimals and CalculatePerWeight are the only entries that have no
            // matching address in the other two views.
            CalculationsPerAnimalAddress = House.EggManagement.CalculatePerNbrAnimals;
            CalculationsPerWeightAddress = House.EggManagement.CalculatePerWeight;

            // Only Total.Agreed is bound here, matching the last entry of the list.
            AgreedAddress = House.EggManagement.Total.Agreed;
            // Index 0 places the total view before the collected view (1) and the floor view (2).
            Index = 0;
            // Called last, after every address property and Index have been assigned. Whatever it
            // reads from them therefore holds the values set above rather than defaults.
            UpdatePickerList();
        }
    }
}
