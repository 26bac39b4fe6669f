/*
 * A pop-up editor for one pressure-curve entry: setting Data shows the entry's current day and
 * pressure as placeholder hints and decides whether the Send To All button appears. OK and Send To
 * All both read the day and pressure text, range-check each, and write and send only the fields
 * that pass. They differ only in calling SendData(true). A successful submit or Cancel clears the
 * inputs, hides the error label and hides the view itself; a failed submit keeps the view open
 * with the error label shown.
 */
using System;
using API.Mobile.CT3.Model;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DrinkerPressureCurveEditorView : ContentView
    {
        /// <summary>
        /// Starts with a fresh instance so the constructor has something to bind before any caller
        /// assigns Data.
        /// </summary>
        private Model.Curves.CurvesPDSRegulatorPressureEntry _data = new Model.Curves.CurvesPDSRegulatorPressureEntry();
        public Model.Curves.CurvesPDSRegulatorPressureEntry Data
        {
            get
            {
                return _data;
            }
            // The setter does not touch BindingContext; it only refreshes the placeholders, so the
            // entries stay blank and a blank field means that value is left unchanged.
            set
            {
                //store data instance
                _data = value;
                //Update Widget info
                DayEntry.Placeholder = _data.BPDayText;
                DrinkerPressureEntry.Placeholder = _data.BPRegulatorPressureText;
                
                //determine visibility for the Send To All button
                var serverVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                // CT2 houses always hide the button whatever the server version. Otherwise the
                // version must have Major of at least 3 and Revision above 316: Revision 317 shows
                // it, Revision 316 hides it, and a null version hides it.
                if (App.GatewayModel?.CurrentHouse?.Type == HouseType.CT2)
                {
                    SendToAllButton.IsVisible = false;
                }
                else if (serverVersion != null && serverVersion.Major >= 3 && serverVersion.Revision > 316)
                {
                    SendToAllButton.IsVisible = true;
                }
                else
                {
                    SendToAllButton.IsVisible = false;
                }

            }
        }

        public DrinkerPressureCurveEditorView()
        {
            InitializeComponent();

            // Binds to the instance Data holds now; assigning Data later through the setter does
            // not update this binding.
            BindingContext = Data;
        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
            // The Correct and IsEmpty flags are kept apart because a field that is filled in but
            // out of range is neither, and that makes the submit fail.
            bool DayCorrect = false;
            bool DrinkerPressureCorrect = false;
            
            bool DayIsEmpty = false;
            bool DrinkerPressureIsEmpty = false;
            int newDay = 0;
            uint newDrinkerPressure = 0;
            bool result = true;
            try
            {
                //Check for null Entries
                if (!String.IsNullOrWhiteSpace(DayEntry.Text))
                {
                    // Non-numeric or oversized text such as "abc" makes Convert throw; the catch
                    // below turns that into the error state.
                    newDay = Convert.ToInt32(DayEntry.Text);
                    // The day must be between -7 and 999, inclusive.
                    if (newDay >= -7 && newDay <= 999)
                        DayCorrect = true;
                }
                else
                {
                    DayIsEmpty = true;
                }

                if (!String.IsNullOrWhiteSpace(DrinkerPressureEntry.Text))
                {
                    // Text such as "-5" throws an OverflowException from ToUInt32 and fails the
                    // submit.
                    newDrinkerPressure = Convert.ToUInt32(DrinkerPressureEntry.Text);
                    // The 940 limit is checked against the value after UnitConverter converts it,
                    // not against the number as typed.
                    if (UnitConverter.ConvertLengthToSystem(newDrinkerPressure) <= 940)
                        DrinkerPressureCorrect = true;
                }
                else
                {
                    DrinkerPressureIsEmpty = true;
                }

                //Check for correct data range
                if (DrinkerPressureCorrect && DayCorrect)
                {
                    Data.BPDay.SetValue(newDay);
                    Data.BPDay.SendData();
                    Data.BPRegulatorPressure.SetValue(newDrinkerPressure);
                    Data.BPRegulatorPressure.SendData();
                }
                else if (DrinkerPressureIsEmpty && DayCorrect)
                {
                    Data.BPDay.SetValue(newDay);
                    Data.BPDay.SendData();
                }
                else if (DrinkerPressureCorrect && DayIsEmpty)
                {
                    Data.BPRegulatorPressure.SetValue(newDrinkerPressure);
                    Data.BPRegulatorPressure.SendData();
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            finally
            {
                // On failure the typed text is kept so the user can correct it; only success
                // clears the fields and closes the view.
                if (result)
                {
                    DayEntry.Text = "";
                    DrinkerPressureEntry.Text = "";
                    ErrorLabel.IsVisible = false;
                    IsVisible = false;
                }
                else
                {
                    ErrorLabel.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Uses the same parsing, ranges and outcome rules as OkButton_Clicked, but calls
        /// SendData(true) for each field it writes.
        /// </summary>
        private void SendToAllButton_Clicked(object sender, EventArgs e)
        {
            bool DayCorrect = false;
            bool DrinkerPressureCorrect = false; 

            bool DayIsEmpty = false;
            bool DrinkerPressureIsEmpty = false; 
               
            int newDay = 0;
            uint newDrinkerPressure = 0;
            bool result = true;
            try
            {
                //Check for null Entries
                if (!String.IsNullOrWhiteSpace(DayEntry.Text))
                {
                    newDay = Convert.ToInt32(DayEntry.Text);
                    if (newDay >= -7 && newDay <= 999)
                        DayCorrect = true;
                }
                else
                {
                    DayIsEmpty = true;
                }

                if (!String.IsNullOrWhiteSpace(DrinkerPressureEntry.Text))
                {
                    newDrinkerPressure = Convert.ToUInt32(DrinkerPressureEntry.Text);
                    if (UnitConverter.ConvertLengthToSystem(newDrinkerPressure) <= 940)
                        DrinkerPressureCorrect = true;
                }
                else
                {
                    DrinkerPressureIsEmpty = true;
                }

                //Check for correct data range
                if (DrinkerPressureCorrect && DayCorrect)
                {
                    Data.BPDay.SetValue(newDay);
                    Data.BPDay.SendData(true);
                    Data.BPRegulatorPressure.SetValue(newDrinkerPressure);
                    Data.BPRegulatorPressure.SendData(true);
                }
                else if (DrinkerPressureIsEmpty && DayCorrect)
                {
                    Data.BPDay.SetValue(newDay);
                    Data.BPDay.SendData(true);
                }
                else if (DrinkerPressureCorrect && DayIsEmpty)
                {
                    Data.BPRegulatorPressure.SetValue(newDrinkerPressure);
                    Data.BPRegulatorPressure.SendData(true);
                }
                else
                {
                    result = false;
                }
            }
            catch
            {
                result = false;
            }
            finally
            {
                if (result)
                {
                    DayEntry.Text = "";
                    DrinkerPressureEntry.Text = "";
                    ErrorLabel.IsVisible = false;
                    IsVisible = false;
                }
                else
                {
                    ErrorLabel.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Discards the typed text without sending anything; Data is left as it was.
        /// </summary>
        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            DayEntry.Text = "";
            DrinkerPressureEntry.Text = "";
            ErrorLabel.IsVisible = false;
            IsVisible = false;
        }

        private void DayEntry_TextChanged(object sender, TextChangedEventArgs e)
        {
            
        }

        private void DrinkerPressureEntry_TextChanged(object sender, TextChangedEventArgs e)
        {

        }
    }
}
