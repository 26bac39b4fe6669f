/*
 * Shows a sensor picker for a SensorSelectionViewModel with sixteen fixed slots, each a row and a
 * switch addressed by a zero-based index from 0 to 15. When the model becomes the binding context,
 * each row's visibility comes from IsSensorAvailable and each switch's state from
 * IsSensorSelected. Each switch toggle passes its index and new state straight to
 * SetSensorSelection, so the model tracks the choice as it is made. OK then calls SetValue and
 * hides the view, while Cancel only hides it.
 */
using Xamarin.Forms;

namespace API.Mobile.CT3.App_Screens.Controls
{
    public partial class SensorSelectionView
    {
        /// <summary>
        /// Stays null until a SensorSelectionViewModel is bound; the event handlers below
        /// dereference it, so they rely on a binding having happened first.
        /// </summary>
        private SensorSelectionViewModel _model;  // alias of BindingContext

        /// <summary>
        /// Loads the XAML layout and sets only a transparent background; row visibility and switch
        /// states are filled in later by OnBindingContextChanged.
        /// </summary>
        public SensorSelectionView()
        {
            this.InitializeComponent();

            base.BackgroundColor = Color.Transparent;
        }

        protected override void OnBindingContextChanged()
        {
            // Any other context, including null, returns before base.OnBindingContextChanged and
            // leaves _model holding the previously bound model.
            if (!(base.BindingContext is SensorSelectionViewModel model))
            {
                return;
            }

            // Set before the switches are updated, because assigning IsToggled on a Switch raises
            // its Toggled event, and any handler attached to it writes back through _model.
            this._model = model;

            // Row N uses index N-1, so Sensor1Stack asks about index 0 and Sensor16Stack about
            // index 15; unavailable sensors are hidden, not removed.
            this.Sensor1Stack.IsVisible = this._model.IsSensorAvailable(0);
            this.Sensor2Stack.IsVisible = this._model.IsSensorAvailable(1);
            this.Sensor3Stack.IsVisible = this._model.IsSensorAvailable(2);
            this.Sensor4Stack.IsVisible = this._model.IsSensorAvailable(3);
            this.Sensor5Stack.IsVisible = this._model.IsSensorAvailable(4);
            this.Sensor6Stack.IsVisible = this._model.IsSensorAvailable(5);
            this.Sensor7Stack.IsVisible = this._model.IsSensorAvailable(6);
            this.Sensor8Stack.IsVisible = this._model.IsSensorAvailable(7);
            this.Sensor9Stack.IsVisible = this._model.IsSensorAvailable(8);
            this.Sensor10Stack.IsVisible = this._model.IsSensorAvailable(9);
            this.Sensor11Stack.IsVisible = this._model.IsSensorAvailable(10);
            this.Sensor12Stack.IsVisible = this._model.IsSensorAvailable(11);
            this.Sensor13Stack.IsVisible = this._model.IsSensorAvailable(12);
            this.Sensor14Stack.IsVisible = this._model.IsSensorAvailable(13);
            this.Sensor15Stack.IsVisible = this._model.IsSensorAvailable(14);
            this.Sensor16Stack.IsVisible = this._model.IsSensorAvailable(15);
            
            // Same index mapping for the switches; rows that were just hidden still get their
            // switch state set.
            this.SwitchSensor1.IsToggled = this._model.IsSensorSelected(0);
            this.SwitchSensor2.IsToggled = this._model.IsSensorSelected(1);
            this.SwitchSensor3.IsToggled = this._model.IsSensorSelected(2);
            this.SwitchSensor4.IsToggled = this._model.IsSensorSelected(3);
            this.SwitchSensor5.IsToggled = this._model.IsSensorSelected(4);
            this.SwitchSensor6.IsToggled = this._model.IsSensorSelected(5);
            this.SwitchSensor7.IsToggled = this._model.IsSensorSelected(6);
            this.SwitchSensor8.IsToggled = this._model.IsSensorSelected(7);
            this.SwitchSensor9.IsToggled = this._model.IsSensorSelected(8);
            this.SwitchSensor10.IsToggled = this._model.IsSensorSelected(9);
            this.SwitchSensor11.IsToggled = this._model.IsSensorSelected(10);
            this.SwitchSensor12.IsToggled = this._model.IsSensorSelected(11);
            this.SwitchSensor13.IsToggled = this._model.IsSensorSelected(12);
            this.SwitchSensor14.IsToggled = this._model.IsSensorSelected(13);
            this.SwitchSensor15.IsToggled = this._model.IsSensorSelected(14);
            this.SwitchSensor16.IsToggled = this._model.IsSensorSelected(15);
            
            // The base call runs last, after visibility and switch states already reflect the new
            // model.
            base.OnBindingContextChanged();
        }

        /// <summary>
        /// Forwards the switch's current state with its zero-based index; the sixteen handlers all
        /// follow this pattern, e.g. SwitchSensor10 sends index 9.
        /// </summary>
        private void SwitchSensor1_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(0, this.SwitchSensor1.IsToggled);
        }

        private void SwitchSensor2_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(1, this.SwitchSensor2.IsToggled);
        }

        private void SwitchSensor3_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(2, this.SwitchSensor3.IsToggled);
        }

        private void SwitchSensor4_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(3, this.SwitchSensor4.IsToggled);
        }

        private void SwitchSensor5_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(4, this.SwitchSensor5.IsToggled);
        }

        private void SwitchSensor6_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(5, this.SwitchSensor6.IsToggled);
        }

        private void SwitchSensor7_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(6, this.SwitchSensor7.IsToggled);
        }

        private void SwitchSensor8_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(7, this.SwitchSensor8.IsToggled);
        }

        private void SwitchSensor9_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(8, this.SwitchSensor9.IsToggled);
        }

        private void SwitchSensor10_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(9, this.SwitchSensor10.IsToggled);
        }

        private void SwitchSensor11_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(10, this.SwitchSensor11.IsToggled);
        }

        private void SwitchSensor12_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(11, this.SwitchSensor12.IsToggled);
        }

        private void SwitchSensor13_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(12, this.SwitchSensor13.IsToggled);
        }

        private void SwitchSensor14_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(13, this.SwitchSensor14.IsToggled);
        }

        private void SwitchSensor15_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(14, this.SwitchSensor15.IsToggled);
        }

        private void SwitchSensor16_Toggled(object sender, ToggledEventArgs e)
        {
            this._model.SetSensorSelection(15, this.SwitchSensor16.IsToggled);
        }

        private void OkButton_Clicked(object sender, System.EventArgs e)
        {
            // SetValue takes no arguments, so it works from the selections already stored in the
            // model through SetSensorSelection.
            this._model.SetValue();
            base.IsVisible = false;
        }

        private void CancelButton_Clicked(object sender, System.EventArgs e)
        {
            // Hides the view without calling SetValue; selection changes already sent by the
            // toggle handlers stay in the model.
            base.IsVisible = false;
        }
    }
}
