namespace API.Mobile.CT3
{
    using API.Mobile.CT3.App_Screens.Controls;
    using API.Mobile.CT3.Model;
    using API.Mobile.CT3.Model.CurrentConditions;
    using Resx;

    /// <summary> Interaction logic for CurrentConditions.xaml. </summary>
    public partial class CurrentConditions : BasePage
	{
        /// <summary>
        /// Constructor for main screen which displays current conditions
        /// </summary>
        public CurrentConditions()
        {
            InitializeComponent();
            // The shared model is registered with the house selector so that picking another house
            // updates the data this page binds to.
            HouseSelector.BaseDataModels.Add(App.CurrentConditionsData);
            this.HouseSelectorView = HouseSelector;

            // The base page uses this view to show a disconnected state, so it has to be set
            // before the page appears.
            this.DisconnectedView = DisconnectView;
            this.CheckAlarmsBtn.Clicked += new System.EventHandler(this.AlarmClick);
            //register gateway data using
            App.CurrentConditionsData.HeadingText = AppResources.CurrentConditions_MainScreen_Title;
            // The page binds to the shared app-wide model, so any other page that writes to it
            // also changes what this screen shows.
            this.BindingContext = App.CurrentConditionsData;
            this.CheckAlarmsBtn.Text = AppResources.CurrentConditions_MainScreen_CheckAlarmsLabelText;
            // On iOS the list rows get a fixed height of 44; other platforms keep the height from
            // the XAML.
            if (Xamarin.Forms.Device.RuntimePlatform == "iOS")
            {
                this.m_CCMainDataLV.RowHeight = 44;
            }
        }

        protected override void OnAppearing()
        {
            // Subscribing runs on a worker thread so that OnAppearing is not held up, and the
            // result is never awaited. Any failure inside the task is therefore not seen here.
            System.Threading.Tasks.Task.Run(App.CurrentConditionsData.Subscribe).ConfigureAwait(false);
            base.OnAppearing();
        }
        protected override void OnDisappearing()
        {
            // Unsubscribing is fire-and-forget like the subscribe call, so a quick return to this
            // page can overlap the two calls.
            System.Threading.Tasks.Task.Run(App.CurrentConditionsData.Unsubscribe).ConfigureAwait(false);
            base.OnDisappearing();
        }

        /// <summary>
        /// Handler that receives a notification that the user has selected one of the primary data items.
        /// Target is created from the type of the selected item.
        /// Receives notification from the framework when another page comes to the top of the navigation stack.
        /// </summary>
        /// <param name="sender">The List that is generating the notification</param>
        /// <param name="e">event args contain the selected item, if not already targeted.</param>
        private async void OnSelection(object sender, Xamarin.Forms.SelectedItemChangedEventArgs e)
        {
            // Clearing SelectedItem at the end of this handler raises the event again with null,
            // and this return stops that second pass.
            if (e.SelectedItem == null)
            {
                return;
            }

            // The cast assumes every list item is a CurrentConditionsViewModel, and any other type
            // would throw here.
            CurrentConditionsViewModel item = (CurrentConditionsViewModel)e.SelectedItem;

            // If it is not a self target, do a push
            if (item.TargetType != null)
            {
                // Feed and water are routed through their own handlers rather than the generic
                // push, so both paths open the same page.
                if (item.TargetType == typeof(CurrentConditionsFeed))
                {
                    this.OnFeedClicked(sender, e);
                }
                else if (item.TargetType == typeof(CurrentConditionsWater))
                {
                    this.OnWaterClicked(sender, e);
                }
                else
                {
                    // Push the  new page onto the view stack
                    await this.Navigation.PushAsync((Xamarin.Forms.Page)System.Activator.CreateInstance(item.TargetType));
                }
            }

            // These are self targeting, everything else is in the else, so this is last is what it means
            else if (item.Description == AppResources.CurrentConditions_MainScreen_AvgTempText)
            {
                // Items without a target are matched by their localized description text. If the
                // resource strings change, these rows stop opening their popups.
                this.OnAvgTempClicked(sender, e);
            }
            else if (item.Description == AppResources.CurrentConditions_DrinkerPressure_TabName)
            {
                this.OnPDSPressureClicked();
            }
            else if (item.Description == AppResources.CurrentConditions_DrinkerTemperature_TabName)
            {
                this.OnPDSTemperatureClicked();
            }
            else if (item.Description == AppResources.CurrentConditions_EggRoomGraph_TabName)
            {
                this.OnEggRoomBtnClicked();
            }
            else if (item.Description == AppResources.CurrentConditions_MainScreen_AuxilaryTempLabelText)
            {
                this.AuxTemperatureClicked();
            }
            else if (item.Description == AppResources.Setup_DigitalInputs_MainScreenAuxiliaryInputsButtonText)
            {
                this.OnAuxDigitalInputsClicked();
            }
            else if (item.Description == AppResources.CurrentConditions_MainScreen_VariableFanButtonText)
            {
                this.OnVarSpeedClicked();
            }

            // This is to reset the list item so that the user can tap the same row repeatedly if wanted.
            this.m_CCMainDataLV.SelectedItem = null;
        }

        private void CurrentConditions_LayoutChanged(object sender, System.EventArgs e)
        {
            Logging.LogMsg("LayoutChanged!!");
        }

        private void CurrentConditions_SizeChanged(object sender, System.EventArgs e)
        {
            Logging.LogMsg("SizeChanged!!");
        }

        private void CurrentConditions_Unfocused(object sender, Xamarin.Forms.FocusEventArgs e)
        {
            Logging.LogMsg("Unfocused!!");
        }

        private void CurrentConditions_Closed(object sender)
        {
            Logging.LogMsg("Closed!!");
        }

        private async void OnVarSpeedClicked()
        {
            // The action sheet only displays the values, and the tapped button is not used.
            var btn = await this.DisplayActionSheet(AppResources.CurrentConditions_VarSpeedTitle, AppResources.GenericPopup_OkButtonText, null, App.CurrentConditionsVariableSpeedData.GetVariableSpeedData());
        }

        private async void AuxTemperatureClicked()
        {
           var btn = await this.DisplayActionSheet(AppResources.CurrentConditions_MainScreen_AuxilaryTempLabelText, AppResources.GenericPopup_OkButtonText, null, App.CurrentConditionsAuxTemperatureData.GetAuxTemperatureData());
        }

        private async void OnAuxDigitalInputsClicked()
        {
            var btn = await this.DisplayActionSheet(AppResources.Setup_DigitalInputs_MainScreenAuxiliaryInputsButtonText, AppResources.GenericPopup_OkButtonText, null, App.CurrentConditionsAuxDigitalInputsData.GetAuxDigitalInputData());
        }

        private async void OnPDSPressureClicked()
        {
            var btn = await this.DisplayActionSheet(AppResources.CurrentConditions_DrinkerPressure_TabName, AppResources.GenericPopup_OkButtonText, null, App.CurrentConditionsDrinkerPressureData.GetPdsPressureValues());
        }

        private async void OnPDSTemperatureClicked()
        {
            var btn = await this.DisplayActionSheet(AppResources.CurrentConditions_DrinkerTemperature_TabName, AppResources.GenericPopup_OkButtonText, null, App.CurrentConditionsDrinkerTemperatureData.GetPdsTemperatureValues());
        }

        private async void OnEggRoomBtnClicked()
        {
            var btn = await this.DisplayActionSheet(AppResources.CurrentConditions_EggRoomGraph_TabName, AppResources.GenericPopup_OkButtonText, null, App.CurrentConditionsEggRoomData.GetEggRoomTemperatureValues());
        }

        private async void AlarmClick(object sender, System.EventArgs e)
        {
            // Each tap pushes a new Alarms page, so fast repeated taps can stack more than one.
            await this.Navigation.PushAsync((Xamarin.Forms.Page)System.Activator.CreateInstance(typeof(Alarms)));
        }

        /// <summary>
        /// Handler that receives a notification that the user has selected the AvgTemp display item.
        /// Receives notification from the framework when another page comes to the top of the navigation stack.
        /// </summary>
        /// <param name="sender">The Picker (Label) that is generating the notification</param>
        /// <param name="e">event args on what was tapped inside the binding context.</param>
        private async void OnAvgTempClicked(object sender, System.EventArgs e)
        {
            var btn = await this.DisplayActionSheet(AppResources.CurrentConditions_Temperatures_AvgTempLabelText, AppResources.GenericPopup_OkButtonText, null, App.CurrentConditionsData.GetAverageTemperatures());
        }

        /// <summary>
        /// Handler that receives a notification that the user has selected the Water display item.
        /// Receives notification from the framework when another page comes to the top of the navigation stack.
        /// </summary>
        /// <param name="sender">The Picker (Label) that is generating the notification</param>
        /// <param name="e">event args on what was tapped inside the binding context.</param>
        private async void OnWaterClicked(object sender, System.EventArgs e)
        {
            await this.Navigation.PushAsync((Xamarin.Forms.Page)System.Activator.CreateInstance(typeof(CurrentConditionsWater)));
        }

        /// <summary>
        /// Handler that receives a notification that the user has selected the Feed display item.
        /// Receives notification from the framework when another page comes to the top of the navigation stack.
        /// </summary>
        /// <param name="sender">The Picker (Label) that is generating the notification</param>
        /// <param name="e">event args on what was tapped inside the binding context.</param>
        private async void OnFeedClicked(object sender, System.EventArgs e)
        {
            await this.Navigation.PushAsync((Xamarin.Forms.Page)System.Activator.CreateInstance(typeof(CurrentConditionsFeed)));
        }
    }
}
