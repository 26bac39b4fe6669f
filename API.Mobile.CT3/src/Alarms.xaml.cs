/*
 * Shows the alarm list from the shared App.AlarmsData model and lets the user switch between
 * current alarms and history, open sub-pages, edit an off-for time and enable or disable alarms.
 * The constructor binds the page to App.AlarmsData and registers it with the house selector.
 * OnAppearing starts Subscribe on a worker task and attaches two change handlers; OnDisappearing
 * undoes both, so the handlers run only while the page is shown. Both handlers post their control
 * updates to the main thread. The _alarmActive flag decides which list mode is passed to
 * SetActiveAlarm.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    [Xamarin.Forms.Xaml.XamlFilePath("AppScreens\\Alarms\\AlarmsPage.xaml")]
    public class Alarms : BasePage
    {
        /// <summary>
        /// View model of the off-for time editor; OnSelection builds a new one for each row that
        /// qualifies.
        /// </summary>
        ClocksPopoverViewModel _timePopoverBindingContext = null;
        /// <summary>
        /// Last alarm row picked in OnSelection; it keeps its value after the list selection is
        /// cleared.
        /// </summary>
        Model.Alarms.AlarmsItemModel _currentItem = null;

        #region Controls

        /// <summary>
        /// These fields are set by InitializeComponent through name lookup and stay null until it
        /// has run.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::Xamarin.Forms.StackLayout TitleLayout;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::Xamarin.Forms.Label TitleLabel;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.App_Screens.Controls.CustomButton SwitchButton;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.App_Screens.Controls.CustomButton EnvironmentButton;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.App_Screens.Controls.CustomButton PDSButton;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.App_Screens.Controls.CustomButton ProductionButton;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.App_Screens.Controls.CustomButton GeneratorButton;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::Xamarin.Forms.Label AlarmModeLabel;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::Xamarin.Forms.Switch AlarmModeSwitch;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::Xamarin.Forms.ListView AlarmDataLV;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.App_Screens.Controls.ClocksTimeEditorView ClocksTimeEditor;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.App_Screens.Controls.NoticeAlarmView NoticeAlarmView;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.App_Screens.Controls.DisconnectedView DisconnectView;
#pragma warning restore 0169

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
#pragma warning disable 0169
        private global::API.Mobile.CT3.HouseSelectorView HouseSelector;
#pragma warning restore 0169

        #endregion

        /// <summary>
        /// True requests the current-alarm list and false the history; it starts true, so the page
        /// opens on current alarms, and each OnSwitchClicked flips it.
        /// </summary>
        private bool _alarmActive = true;

        public Alarms()
        {
            // Must run first, because every control field used below is null until it has run.
            InitializeComponent();

            // Adds the shared alarm model to the selector's models and hands the selector and the
            // disconnect view to BasePage properties.
            HouseSelector.BaseDataModels.Add(App.AlarmsData);
            this.HouseSelectorView = HouseSelector;

            this.DisconnectedView = DisconnectView;

            // Sets the list mode before binding, so the first data the page shows matches
            // _alarmActive.
            App.AlarmsData.SetActiveAlarm(_alarmActive);

            App.AlarmsData.HeadingText = Resx.AppResources.Alarms_Overview_TitleText;
            SwitchButton.Text = Resx.AppResources.Alarms_History_TabName;
            AlarmModeLabel.Text = Resx.AppResources.Alarms_Overview_AlarmModeText + " " + Resx.AppResources.Alarms_Overview_AlarmModeEnabled;

            // Bindings declared in the markup resolve against the shared alarm model.
            BindingContext = App.AlarmsData;
        }

        private void AlarmsData_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Skips a missing list only; an empty list is shown, so no rows of an earlier list stay.
            if (App.AlarmsData.AlarmDataCurrent == null)
                return;

            // Reassigning ItemsSource on the main thread makes the list show the model's current
            // collection reference.
            Device.BeginInvokeOnMainThread(() =>
            {
                AlarmDataLV.ItemsSource = App.AlarmsData.AlarmDataCurrent;
            });
        }

        protected override void OnAppearing()
        {
            // Subscribe is started without being awaited, so the page appears without waiting for
            // it to finish.
            Task.Run(App.AlarmsData.Subscribe).ConfigureAwait(false);
            // Runs on every appearance, so returning from a sub-page restores the list or history
            // mode the user last chose.
            App.AlarmsData.SetActiveAlarm(_alarmActive);
            // Each += here is paired with a -= in OnDisappearing; without that pairing, the shared
            // model would keep calling into a page that is no longer shown, and each later
            // appearance would add another handler.
            App.AlarmsData.CollectionChanged += AlarmsData_CollectionChanged;
            App.AlarmsData.AlarmDataChanged += AlarmDataChanged;
            base.OnAppearing();
        }

        /// <summary>
        /// Sets button visibility from the controller flags with two independent checks. CT2 hides
        /// PDS, Production and Generator. CT3 shows Environment, PDS and Production, and shows
        /// Generator only for newer revisions. If neither flag is set, the buttons keep their
        /// previous visibility.
        /// </summary>
        private void AlarmDataChanged(object sender, EventArgs e)
        {
            Device.BeginInvokeOnMainThread(() =>
            {
                //show/hide buttons
                if (App.AlarmsData.IsCT2)
                {
                    PDSButton.IsVisible = false;
                    ProductionButton.IsVisible = false;
                    GeneratorButton.IsVisible = false;
                }

                if (App.AlarmsData.IsCT3)
                {
                    EnvironmentButton.IsVisible = true;
                    PDSButton.IsVisible = true;
                    ProductionButton.IsVisible = true;
                    // Worked example: an ApplRevisionNr of 3933 hides the generator button and
                    // 3934 shows it.
                    GeneratorButton.IsVisible = App.HouseData.ApplRevisionNr >= 3934u;
                }
            });
        }

        protected override void OnDisappearing()
        {
            Task.Run(App.AlarmsData.Unsubscribe).ConfigureAwait(false);
            App.AlarmsData.CollectionChanged -= AlarmsData_CollectionChanged;
            App.AlarmsData.AlarmDataChanged -= AlarmDataChanged;
            base.OnDisappearing();
        }

        /// <summary>
        /// Only active alarm entries react to a tap. A noticeable entry opens the notice popup with
        /// the message text. Any other entry opens the off-for time editor, but only when its
        /// Status is 5 on CT2 or 3 otherwise. In every case the selection is cleared at the end, so
        /// the same row can be tapped again.
        /// </summary>
        private void OnSelection(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises this event again with no item; this check makes
            // that second call do nothing.
            if (AlarmDataLV.SelectedItem != null)
            { 
                _currentItem = (Model.Alarms.AlarmsItemModel)e.SelectedItem;
                if (_currentItem.AlarmEntryActive)
                {
                    if (_currentItem.Noticeable)
                    {
                        // The alarm's message text is placed into the notice template, and the
                        // item and text are wrapped in the popup's binding context.
                        var noticeText = string.Format(Resx.AppResources.Alarms_Notice, _currentItem.MessageText);
                        var bindingContext = new Model.Controls.NoticeAlarmViewModel(_currentItem, noticeText);
                        NoticeAlarmView.BindingContext = bindingContext;
                        NoticeAlarmView.IsVisible = true;
                    }
                    else
                    {
                        if (App.AlarmsData.IsCT2)
                        {
                            if (_currentItem.Status == 5u)
                            {
                                var alarm = _currentItem;
                                // The editor edits the alarm's OffFor value in hours and minutes
                                // and starts from OffForText. The CT2 and non-CT2 branches build
                                // the same editor and differ only in the status value that allows
                                // it.
                                _timePopoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Alarms_Status_OffFor, alarm.OffForText, "OffFor", UnitConverter.TimeFormat.HoursMinutes, alarm.OffFor, false);
                                _timePopoverBindingContext.DisableSendToAll = true;
                                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                                ClocksTimeEditor.IsVisible = true;

                            }
                        }
                        else
                        {
                            if (_currentItem.Status == 3u)
                            {
                                var alarm = _currentItem;
                                _timePopoverBindingContext = new ClocksPopoverViewModel(Resx.AppResources.Alarms_Status_OffFor, alarm.OffForText, "OffFor", UnitConverter.TimeFormat.HoursMinutes, alarm.OffFor, false);
                                _timePopoverBindingContext.DisableSendToAll = true;
                                ClocksTimeEditor.BindingContext = _timePopoverBindingContext;
                                ClocksTimeEditor.IsVisible = true;

                            }
                        }
                    }
                }
            }

            //deselect item
            AlarmDataLV.SelectedItem = null;
        }

        /// <summary>
        /// Flips between current and history mode. The button then shows the name of the other tab:
        /// in current mode it reads the history tab name, and after a tap it reads the overview tab
        /// name.
        /// </summary>
        public void OnSwitchClicked(object sender, EventArgs args)
        {
            if (_alarmActive)
            {
                SwitchButton.Text = Resx.AppResources.Alarms_Overview_TabName;
                TitleLabel.Text = Resx.AppResources.Alarms_History_TitleText;
                _alarmActive = false;
            }
            else
            {
                SwitchButton.Text = Resx.AppResources.Alarms_History_TabName;
                TitleLabel.Text = Resx.AppResources.Alarms_Overview_TitleText;
                _alarmActive = true;
            }

            // Passes the new mode to the shared model after the flag and the labels have changed.
            App.AlarmsData.SetActiveAlarm(_alarmActive);
        }

        /// <summary>
        /// Opens the PDS settings page only on CT3. Activator.CreateInstance with a type argument
        /// calls the page's parameterless constructor.
        /// </summary>
        public async void OnPDSClicked(object sender, EventArgs args)
        {
            if (App.AlarmsData.IsCT3)
            {
                await Navigation.PushAsync((AlarmsPDSSettings)Activator.CreateInstance(typeof(AlarmsPDSSettings)));
            }
        }

        /// <summary>
        /// Opens the production page only on CT3, in the same way as the PDS button.
        /// </summary>
        public async void OnProductionClicked(object sender, EventArgs args)
        {
            if (App.AlarmsData.IsCT3)
            {
                await Navigation.PushAsync((AlarmsProduction)Activator.CreateInstance(typeof(AlarmsProduction)));
            }
        }

        /// <summary>
        /// Opens the generator page only on CT3, in the same way as the PDS button.
        /// </summary>
        public async void OnGeneratorClicked(object sender, EventArgs args)
        {
            if (App.AlarmsData.IsCT3)
            {
                await Navigation.PushAsync((AlarmsGenerator)Activator.CreateInstance(typeof(AlarmsGenerator)));
            }
        }

        /// <summary>
        /// Unlike the three handlers above, this one opens its page without checking the controller
        /// type.
        /// </summary>
        public async void OnEnvironmentClicked(object sender, EventArgs args)
        {
            await Navigation.PushAsync((AlarmsEnvironment)Activator.CreateInstance(typeof(AlarmsEnvironment)));
        }

        /// <summary>
        /// Compares the requested state EnabledUI with the current state Enabled and acts only when
        /// they differ. Confirming sends the new state through SetEnableAlarms. Declining puts
        /// EnabledUI and the switch back to Enabled's value.
        /// </summary>
        private async void AlarmModeSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            if (!App.AlarmsData.EnabledUI && App.AlarmsData.Enabled != App.AlarmsData.EnabledUI)
            {
                var result = await DisplayAlert("Attention:", "Are you sure you want to disable alarms?", "Yes", "No");
                if (result)
                {
                    //disable
                    await App.AlarmsData.SetEnableAlarms(false);
                }
                else
                {
                    //reset state
                    App.AlarmsData.EnabledUI = true;
                    // Setting IsToggled raises Toggled again, but EnabledUI now equals Enabled, so
                    // neither branch runs and no second dialog appears.
                    AlarmModeSwitch.IsToggled = true;
                }
            }
            else if (App.AlarmsData.EnabledUI && App.AlarmsData.Enabled != App.AlarmsData.EnabledUI)
            {
                // Mirror of the branch above: here the user asks to turn alarms on while Enabled
                // is still false.
                var result = await DisplayAlert("Attention:", "Are you sure you want to enable alarms?", "Yes", "No");
                if (result)
                {
                    //enable
                    await App.AlarmsData.SetEnableAlarms(true);
                }
                else
                {
                    //reset state
                    App.AlarmsData.EnabledUI = false;
                    // Same reset as above, back to off; the repeated Toggled event falls through
                    // both branches.
                    AlarmModeSwitch.IsToggled = false;
                }
            }
        }

        /// <summary>
        /// Loads the page markup, then fills each control field by looking up its name; a name
        /// missing from the markup leaves that field null.
        /// </summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent()
        {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(Alarms));
            TitleLayout = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "TitleLayout");
            TitleLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "TitleLabel");
            SwitchButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.App_Screens.Controls.CustomButton>(this, "SwitchButton");
            EnvironmentButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.App_Screens.Controls.CustomButton>(this, "EnvironmentButton");
            PDSButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.App_Screens.Controls.CustomButton>(this, "PDSButton");
            ProductionButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.App_Screens.Controls.CustomButton>(this, "ProductionButton");
            GeneratorButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.App_Screens.Controls.CustomButton>(this, "GeneratorButton");
            AlarmModeLabel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "AlarmModeLabel");
            AlarmModeSwitch = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Switch>(this, "AlarmModeSwitch");
            AlarmDataLV = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.ListView>(this, "AlarmDataLV");
            ClocksTimeEditor = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.App_Screens.Controls.ClocksTimeEditorView>(this, "ClocksTimeEditor");
            NoticeAlarmView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.App_Screens.Controls.NoticeAlarmView>(this, "NoticeAlarmView");
            DisconnectView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.App_Screens.Controls.DisconnectedView>(this, "DisconnectView");
            HouseSelector = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::API.Mobile.CT3.HouseSelectorView>(this, "HouseSelector");
        }
    }
}
