/*
 * Edits the day and maximum airflow of one airflow curve entry from two text fields. Setting Data
 * shows the entry's current values as placeholders and shows or hides the send-to-all button based
 * on the gateway server version. The OK and send-to-all handlers parse and range-check both
 * fields, write and send whichever values were entered, then clear and hide the view. On bad input
 * they show the error label and leave the view open. Cancel clears and hides the view without
 * sending anything, and the two submit handlers differ only in the flag they pass to SendData.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Curves;

namespace API.Mobile.CT3.App_Screens.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AirflowCurveEditorView : ContentView
    {
        /// <summary>
        /// Starts with a default instance so Data is not null before a caller assigns one.
        /// </summary>
        private CurvesAirflowEntry _data = new CurvesAirflowEntry();
        public CurvesAirflowEntry Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                // The current values appear only as placeholders, so a field left blank means that
                // value is not changed.
                DayEntry.Placeholder = _data.BPDayText;
                MaxAirflowEntry.Placeholder = _data.BPHighText;
                //if server is new enough, show the send to all button
                System.Version ver = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (ver != null && ver.Major >= 3 && ver.Revision > 316)
                {
                    SendToAllButton.IsVisible = true;
                }
                else
                {
                    SendToAllButton.IsVisible = false;
                }
            }
        }

        public AirflowCurveEditorView()
        {
            InitializeComponent();
            // The Data setter never touches BindingContext, so it stays on the instance held at
            // construction.
            this.BindingContext = Data;
        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
            bool dayValid = false;
            bool highValid = false;
            bool dayNull = false;
            bool highNull = false;

            int day = 0;
            uint newMax = 0;

            // Stays true unless a check fails or a parse throws, and decides in the finally block
            // whether the view closes.
            bool close = true;

            try
            {
                if (!string.IsNullOrWhiteSpace(DayEntry.Text))
                {
                    // Non-numeric text throws here, and the catch below turns that into the error
                    // state.
                    day = Convert.ToInt32(DayEntry.Text);
                    if (day >= -7 && day <= 999)
                    {
                        dayValid = true;
                    }
                }
                else
                {
                    dayNull = true;
                }

                if (!string.IsNullOrWhiteSpace(MaxAirflowEntry.Text))
                {
                    // Negative or too-large text throws OverflowException instead of setting
                    // highValid.
                    newMax = Convert.ToUInt32(MaxAirflowEntry.Text);
                    // The limit applies to the value after conversion to system units, so the
                    // largest number a user may type depends on UnitConverter.
                    if (UnitConverter.ConvertAirflowToSystem(newMax) <= 150000000u)
                    {
                        highValid = true;
                    }
                }
                else
                {
                    highNull = true;
                }

                // Each field is blank, valid or invalid. A day of 5 with a blank maximum sends
                // only BPDay. Any invalid field, or both fields blank, reaches the error branch.
                if (highValid && dayValid)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData(false);
                    Data.BPHigh.SetValue(newMax);
                    Data.BPHigh.SendData(false);
                }
                else if (highNull && dayValid)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData(false);
                }
                else if (highValid && dayNull)
                {
                    Data.BPHigh.SetValue(newMax);
                    Data.BPHigh.SendData(false);
                }
                else
                {
                    close = false;
                    //error
                }
            }
            catch //something went wrong
            {
                close = false;
            }
            finally
            {
                // Runs after the try block or the catch, so the inputs are cleared only when
                // something was sent.
                if (close)
                {
                    DayEntry.Text = "";
                    MaxAirflowEntry.Text = "";
                    ErrorLabel.IsVisible = false;
                    this.IsVisible = false;
                }
                else
                {
                    ErrorLabel.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Same parsing and validation as OkButton_Clicked, but SendData gets true instead of
        /// false.
        /// </summary>
        private void SendToAllButton_Clicked(object sender, EventArgs e)
        {
            bool dayValid = false;
            bool highValid = false;
            bool dayNull = false;
            bool highNull = false;

            int day = 0;
            uint newMax = 0;

            bool close = true;

            try
            {
                if (!string.IsNullOrWhiteSpace(DayEntry.Text))
                {
                    day = Convert.ToInt32(DayEntry.Text);
                    if (day >= -7 && day <= 999)
                    {
                        dayValid = true;
                    }
                }
                else
                {
                    dayNull = true;
                }

                if (!string.IsNullOrWhiteSpace(MaxAirflowEntry.Text))
                {
                    newMax = Convert.ToUInt32(MaxAirflowEntry.Text);
                    if (UnitConverter.ConvertAirflowToSystem(newMax) <= 150000000u)
                    {
                        highValid = true;
                    }
                }
                else
                {
                    highNull = true;
                }

                if (highValid && dayValid)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData(true);
                    Data.BPHigh.SetValue(newMax);
                    Data.BPHigh.SendData(true);
                }
                else if (highNull && dayValid)
                {
                    Data.BPDay.SetValue(day);
                    Data.BPDay.SendData(true);
                }
                else if (highValid && dayNull)
                {
                    Data.BPHigh.SetValue(newMax);
                    Data.BPHigh.SendData(true);
                }
                else
                {
                    // Reached when both fields are blank or either value is out of range.
                    close = false;
                    //error
                }
            }
            catch //something went wrong
            {
                close = false;
            }
            finally
            {
                if (close)
                {
                    DayEntry.Text = "";
                    MaxAirflowEntry.Text = "";
                    ErrorLabel.IsVisible = false;
                    this.IsVisible = false;
                }
                else
                {
                    ErrorLabel.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Resets the view the same way a successful submit does, without writing to Data.
        /// </summary>
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            DayEntry.Text = "";
            MaxAirflowEntry.Text = "";
            ErrorLabel.IsVisible = false;
            this.IsVisible = false;
        }

        private void DayEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        private void MaxAirflowEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
