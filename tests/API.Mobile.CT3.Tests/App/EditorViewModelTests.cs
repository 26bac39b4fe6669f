/*
 * Drives the clock and output-selection editor view models as a user would and checks the raw
 * value each one sends back: seconds for times, and an output bit mask limited by the item's mask.
 */
using API.Mobile.CT3.Model;
using LanriLin.Communication.Facp;
using Xunit;

namespace API.Mobile.CT3.Tests.App
{
    /// <summary>
    /// The editor view models: what a user types is turned back into the value that is sent.
    /// </summary>
    public class EditorViewModelTests
    {
        [Fact]
        public void TimeEditorSplitsAndJoinsTheSecondsItSends()
        {
            // 49530 s is 13·3600 + 45·60 + 30, shown as 1:45:30 pm; Hours is on a 24-hour scale
            // (13) and AmpmPickerIndex 1 means pm.
            var clock = new ClocksPopoverViewModel("On at", "1:45:30 pm", "TimeOnAt", UnitConverter.TimeFormat.Clock12WithSeconds, new DataUInt(49530u, new DataElementAddress(1, 0)));
            Assert.Equal((13, 45, 30, 1), (clock.Hours, clock.Minutes, clock.Seconds, clock.AmpmPickerIndex));
            Assert.True(clock.SecondsVisible && clock.AmpmPickerVisible);

            clock.Hours = 14;
            clock.CalculateSysTime();
            Assert.Equal(14u * 3600 + 45 * 60 + 30, clock.SysTime);

            // A minutes:seconds duration keeps all its minutes and has no hours.
            var duration = new ClocksPopoverViewModel("Delay", "90:00", "Delay", UnitConverter.TimeFormat.MinutesSeconds, new DataUInt(5400u, new DataElementAddress(1, 0)));
            // Hours set on a minutes:seconds editor has no effect: Minutes stays 90 and SysTime is
            // 90·60 = 5400.
            duration.Hours = 7;
            duration.CalculateSysTime();
            Assert.Equal((90, 5400u), (duration.Minutes, duration.SysTime));
        }

        /// <summary>
        /// Starts with bits 0 and 2 on; the mask allows bits 0 to 3, which gives four outputs.
        /// </summary>
        private class Outputs : IOutputSelectionDataItem
        {
            public ulong OutputsEnabled { get; set; } = 0b0101;
            public ulong OutputsMask => 0b1111;
        }

        [Fact]
        public void OutputSelectionSendsOnlyOutputsTheMaskHas()
        {
            var item = new Outputs();
            var selection = new OutputSelectionViewModel("Outputs Enabled", item);
            Assert.Equal(4u, selection.TotalOutputs);
            Assert.True(selection[2]);

            // Indexes are bit positions from 0. Clearing 2 and setting 1 turns 0b0101 into 0b0011,
            // and 6 lies outside the mask, so it does not reach the value sent.
            selection[2] = false;
            selection[1] = true;
            selection[6] = true;
            selection.SetValue();

            Assert.Equal(0b0011UL, item.OutputsEnabled);
        }
    }
}
