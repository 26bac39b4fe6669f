/*
 * Edits one waterflow alarm curve entry through three text boxes: day, minimum waterflow and
 * maximum waterflow. The Data setter picks the entry and shows its current values as placeholders.
 * The OK and Send to all handlers parse and range-check each box, then write only the filled-in
 * values, each with SetValue followed by SendData, in day, low, high order. The two handlers
 * differ only in passing sendToAll: true. On success the boxes are cleared and the panel hides;
 * otherwise the error label shows and the typed text stays for correction.
 */
using API.Mobile.CT3.Model.Curves;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WaterflowAlarmCurveEditorView : ContentView
    {
        #region Data
        /// <summary>
        /// Setting Data replaces the entry the buttons write to and refreshes the placeholders, so
        /// an empty box hints at the current value. The placeholders are not refreshed when the
        /// entry's values change later unless Data is assigned again.
        /// </summary>
        public CurvesWaterflowAlarmEntry Data
        {
            get { return _data; }
            set
            {
                _data = value;

                //set the placeholders
                DayEntry.Placeholder = _data.BPDay.ToString();
                MaxWaterflowEntry.Placeholder = _data.BPHighText;
                MinWaterflowEntry.Placeholder = _data.BPLowText;
            }
        }
        /// <summary>
        /// The default instance means the handlers have something to write to even if no caller has
        /// assigned Data yet.
        /// </summary>
        CurvesWaterflowAlarmEntry _data = new CurvesWaterflowAlarmEntry();
        #endregion

        #region Constructor
        public WaterflowAlarmCurveEditorView()
        {
            InitializeComponent();
        }
        #endregion

        #region Form Controls
        /// <summary>
        /// Each box ends up in one of three states: blank (empty or whitespace only), good, or
        /// filled but rejected. A rejected box matches no send branch, so it stops the whole press,
        /// not just that one value.
        /// </summary>
        void OkButton_Clicked(object sender, System.EventArgs e)
        {
            bool dayGoodFormat = false;
            bool minGoodFormat = false;
            bool maxGoodFormat = false;
            bool dayBlank = false;
            bool minBlank = false;
            bool maxBlank = false;
            int day = 0;
            uint minWaterflow = 0;
            uint maxWaterflow = 0;
            // Decides what the finally block does: true clears the boxes and hides the panel,
            // false shows ErrorLabel and keeps the panel open.
            bool okayColor = true;
            try
            {
                //check the day
                if (string.IsNullOrWhiteSpace(DayEntry.Text))
                {
                    dayBlank = true;
                }
                else
                {
                    // Non-numeric text such as "abc" throws FormatException, and text beyond int
                    // range throws OverflowException; both go to the catch. A number that parses
                    // but is out of range, such as 1000, leaves both dayBlank and dayGoodFormat
                    // false.
                    day = System.Convert.ToInt32(DayEntry.Text);
                    // The range is inclusive on both ends, so -7 and 999 pass, while -8 and 1000
                    // are rejected.
                    if (-7 <= day && day <= 999)
                    {
                        dayGoodFormat = true;
                    }
                }

                //check the max
                if (string.IsNullOrWhiteSpace(MaxWaterflowEntry.Text))
                {
                    maxBlank = true;
                }
                else
                {
                    // Text for a negative number such as "-1" throws OverflowException in ToUInt32
                    // and ends in the catch, so the minimum waterflow accepted is 0.
                    maxWaterflow = System.Convert.ToUInt32(MaxWaterflowEntry.Text);
                    // The comparison is strict: 999998 passes and 999999 is rejected.
                    if (maxWaterflow < 999999)
                    {
                        maxGoodFormat = true;
                    }
                }

                //check the min
                if (string.IsNullOrWhiteSpace(MinWaterflowEntry.Text))
                {
                    minBlank = true;
                }
                else
                {
                    minWaterflow = System.Convert.ToUInt32(MinWaterflowEntry.Text);
                    if (minWaterflow < 999999)
                    {
                        minGoodFormat = true;
                    }
                }

                //send the command with the entries filled in
                if (maxGoodFormat && dayGoodFormat && minGoodFormat)
                {
                    // Together the seven branches cover every mix where at least one box is good
                    // and the others are blank. Example: day "5", min blank, max "1000000" gives
                    // dayGoodFormat true, minBlank true, and maxBlank and maxGoodFormat both
                    // false, so no branch matches and nothing is sent, even though the day alone
                    // was valid.
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData();

                    Data.BPLow.SetValue(minWaterflow);
                    Data.BPLow.SendData();

                    Data.BPHigh.SetValue(maxWaterflow);
                    Data.BPHigh.SendData();
                }
                //send the command for a day
                else if (maxBlank && minBlank && dayGoodFormat)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData();
                }
                //send the command for the max
                else if (maxGoodFormat && dayBlank && minBlank)
                {
                    Data.BPHigh.SetValue(maxWaterflow);
                    Data.BPHigh.SendData();
                }
                //send the command for the min
                else if (maxBlank && dayBlank && minGoodFormat)
                {
                    Data.BPLow.SetValue(minWaterflow);
                    Data.BPLow.SendData();
                }
                //send the command for the day and min
                else if (maxBlank && dayGoodFormat && minGoodFormat)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData();

                    Data.BPLow.SetValue(minWaterflow);
                    Data.BPLow.SendData();
                }
                //send the command for the min and max
                else if (maxGoodFormat && dayBlank && minGoodFormat)
                {
                    Data.BPLow.SetValue(minWaterflow);
                    Data.BPLow.SendData();

                    Data.BPHigh.SetValue(maxWaterflow);
                    Data.BPHigh.SendData();
                }
                //send the command for the day and max
                else if (maxGoodFormat && dayGoodFormat && minBlank)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData();

                    Data.BPHigh.SetValue(maxWaterflow);
                    Data.BPHigh.SendData();
                }
                else
                {
                    // Reached when all three boxes are blank, or when any filled box was rejected
                    // by its range check.
                    okayColor = false;
                }
            }
            catch
            {
                // If a SetValue or SendData call throws partway through a branch, the sends
                // earlier in that branch have already run, and the later ones do not.
                okayColor = false;
            }
            finally
            {
                // The finally block runs after both the normal path and the catch, so the panel's
                // visible state always matches the outcome.
                if (okayColor)
                {
                    DayEntry.Text = "";
                    MinWaterflowEntry.Text = "";
                    MaxWaterflowEntry.Text = "";
                    ErrorLabel.IsVisible = false;
                    // Hiding the whole view closes the editor; showing it again is left to
                    // whatever owns this control.
                    this.IsVisible = false;
                }
                else
                {
                    ErrorLabel.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Uses the same blank, good and rejected checks, ranges and branch table as the OK
        /// handler. A change to the validation must be made in both handlers, or the two buttons
        /// will accept different input.
        /// </summary>
        void SendToAllButton_Clicked(object sender, System.EventArgs e)
        {
            bool dayGoodFormat = false;
            bool minGoodFormat = false;
            bool maxGoodFormat = false;
            bool dayBlank = false;
            bool minBlank = false;
            bool maxBlank = false;
            int day = 0;
            uint minWaterflow = 0;
            uint maxWaterflow = 0;
            bool okayColor = true;
            try
            {
                //check the day
                if (string.IsNullOrWhiteSpace(DayEntry.Text))
                {
                    dayBlank = true;
                }
                else
                {
                    day = System.Convert.ToInt32(DayEntry.Text);
                    // The same inclusive -7 to 999 range as the OK handler.
                    if (-7 <= day && day <= 999)
                    {
                        dayGoodFormat = true;
                    }
                }

                //check the max
                if (string.IsNullOrWhiteSpace(MaxWaterflowEntry.Text))
                {
                    maxBlank = true;
                }
                else
                {
                    maxWaterflow = System.Convert.ToUInt32(MaxWaterflowEntry.Text);
                    // The same strict upper limit: 999999 is rejected.
                    if (maxWaterflow < 999999)
                    {
                        maxGoodFormat = true;
                    }
                }

                //check the min
                if (string.IsNullOrWhiteSpace(MinWaterflowEntry.Text))
                {
                    minBlank = true;
                }
                else
                {
                    minWaterflow = System.Convert.ToUInt32(MinWaterflowEntry.Text);
                    if (minWaterflow < 999999)
                    {
                        minGoodFormat = true;
                    }
                }

                //send the command with the entries filled in
                if (maxGoodFormat && dayGoodFormat && minGoodFormat)
                {
                    Data.BPDay.SetValue(day);
                    // Differs from the OK path only in this flag; how SendData uses it is decided
                    // by the entry, not by this view.
                    Data.BPDay.SendData(sendToAll: true);

                    Data.BPLow.SetValue(minWaterflow);
                    Data.BPLow.SendData(sendToAll: true);

                    Data.BPHigh.SetValue(maxWaterflow);
                    Data.BPHigh.SendData(sendToAll: true);
                }
                //send the command for a day
                else if (maxBlank && minBlank && dayGoodFormat)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData(sendToAll: true);
                }
                //send the command for the max
                else if (maxGoodFormat && dayBlank && minBlank)
                {
                    Data.BPHigh.SetValue(maxWaterflow);
                    Data.BPHigh.SendData(sendToAll: true);
                }
                //send the command for the min
                else if (maxBlank && dayBlank && minGoodFormat)
                {
                    Data.BPLow.SetValue(minWaterflow);
                    Data.BPLow.SendData(sendToAll: true);
                }
                //send the command for the day and min
                else if (maxBlank && dayGoodFormat && minGoodFormat)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData(sendToAll: true);

                    Data.BPLow.SetValue(minWaterflow);
                    Data.BPLow.SendData(sendToAll: true);
                }
                //send the command for the min and max
                else if (maxGoodFormat && dayBlank && minGoodFormat)
                {
                    Data.BPLow.SetValue(minWaterflow);
                    Data.BPLow.SendData(sendToAll: true);

                    Data.BPHigh.SetValue(maxWaterflow);
                    Data.BPHigh.SendData(sendToAll: true);
                }
                //send the command for the day and max
                else if (maxGoodFormat && dayGoodFormat && minBlank)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData(sendToAll: true);

                    Data.BPHigh.SetValue(maxWaterflow);
                    Data.BPHigh.SendData(sendToAll: true);
                }
                else
                {
                    // As in the OK handler, an all-blank panel or any rejected box sends nothing
                    // and shows the error.
                    okayColor = false;
                }
            }
            catch
            {
                okayColor = false;
            }
            finally
            {
                if (okayColor)
                {
                    DayEntry.Text = "";
                    MinWaterflowEntry.Text = "";
                    MaxWaterflowEntry.Text = "";
                    ErrorLabel.IsVisible = false;
                    // A successful send hides the panel, just as OK does.
                    this.IsVisible = false;
                }
                else
                {
                    ErrorLabel.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// All three boxes are cleared here, so text typed before Cancel is not there the next
        /// time the panel is shown.
        /// </summary>
        void CancelButton_Clicked(object sender, System.EventArgs e)
        {
            DayEntry.Text = "";
            MinWaterflowEntry.Text = "";
            MaxWaterflowEntry.Text = "";
            // Clearing the error as well means the next showing does not start with a stale
            // message.
            ErrorLabel.IsVisible = false;
            this.IsVisible = false;
        }

        /// <summary>
        /// Typing is not filtered while text changes; all checks run only when OK or Send to all is
        /// pressed.
        /// </summary>
        void DayEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Left empty like the day handler, so the minimum box accepts any text until a button is
        /// pressed.
        /// </summary>
        void MinWaterflowEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Left empty as well; the upper limit on the maximum is checked only in the button
        /// handlers.
        /// </summary>
        void MaxWaterflowEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
        #endregion
    }
}
