/*
 * Builds a sprinkler settings page entirely in code, with a General table and a Control table
 * switched by two tab buttons, and overlay views layered above them. The constructor builds the
 * controls first, then fills the value labels from private short properties and sets the page as
 * its own binding context. A MODBUS_Complete transaction forces the General view and sets
 * IsGeneralPage. The disconnect overlay is shown or hidden only while IsGeneralPage is true.
 */
namespace API.Mobile.CT3
{
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using App_Screens.Controls;
    using Xamarin.Essentials;
    using System;
    using System.Linq;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class VentilationSettingsSprinkler : BasePage
    {
        /// <summary>
        /// Write-only. Setting it replaces the title text, then re-applies the custom formatting to
        /// the new FormattedText.
        /// </summary>
        public string BuildingNameFromLabel
        {
            set
            {
                this.TitleLabel.Text = value;
                this.TitleLabel.FormattedText = VentilationUtilities.CustomizeLabelFormat(this.TitleLabel.FormattedText);
            }
        }

        public event EventHandler BackButtonPressed;

        public bool IsGeneralPage { get; set; }

        public VentilationSettingsSprinkler()
        {
            // Must run first: it creates every label that the following lines write to, so moving
            // it later would cause null references.
            this.InitializeComponent();

            // Four of these values get a "%" suffix. The time and count values below are shown as
            // plain numbers.
            this.SprinklerOutputsDisabledAboveRHValue.Text = SprinklerOutputsDisabledAboveRH.ToString() + "%";
            this.AllowSprinklerFromValue.Text = AllowSprinklerFrom.ToString() + "%";
            this.AllowSprinklerToValue.Text = AllowSprinklerTo.ToString() + "%";
            this.DoNotAllowSprinklerToGoBelowValue.Text = DoNotAllowSprinklerToGoBelow.ToString() + "%";
            this.CurrentWaterOnTimeValue.Text = CurrentWaterOnTime.ToString();
            this.WaterIncreaseDecreaseTimeValue.Text = WaterIncreaseDecreaseTime.ToString();
            this.MaximumWaterOnAllowedValue.Text = MaximumWaterOnAllowed.ToString();
            this.ExtraAggressiveIfAboveValue.Text = ExtraAggressiveIfAbove.ToString();
            this.ExtraAggressiveIfBelowValue.Text = ExtraAggressiveIfBelow.ToString();
            this.InitialWaterOnTimeValue.Text = InitialWaterOnTime.ToString();
            this.RepetitionRateValue.Text = RepetitionRate.ToString();

            this.BindingContext = this;

            // Formats CheckRate seconds as minutes:seconds, so 125 shows "02:05". Whole hours are
            // dropped, so 3725 also shows "02:05". A negative value would throw, because it would
            // move before DateTime.MinValue.
            this.CheckTempEveryValue.Text = DateTime.MinValue.AddSeconds(CheckRate).ToString("mm:ss");


            // InitializeComponent already added "Sprinkler 1", so this loop adds outputs 2 to 8
            // after it.
            for (int i = 2; i < 9; i++)
            {
                SprinklerPicker.Items.Add("Sprinkler " + i.ToString());
            }

            // Registers GeneralPageChange to run when a MODBUS_Complete transaction arrives.
            TransactionManager.Singleton.Set(TransactionID.MODBUS_Complete, GeneralPageChange).GetLatest();

            // Re-applies the title formatting after the constructor has set up the label.
            this.TitleLabel.FormattedText = VentilationUtilities.CustomizeLabelFormat(this.TitleLabel.FormattedText);
        }

        /// <summary>
        /// Does nothing until GeneralPageChange has set IsGeneralPage.
        /// </summary>
        public void HandleDisconnect()
        {
            if (this.IsGeneralPage == true)
            {
                this.DisconnectView.IsVisible = true;

                this.DisconnectView.StartTimer();
            }
        }

        public void HandleDisconnectOver()
        {
            if (this.IsGeneralPage == true)
            {
                this.DisconnectView.IsVisible = false;

                this.DisconnectView.StopTimer();
            }
        }

        /// <summary>
        /// Transaction callback. It marks the page as the general page and switches the view to the
        /// General table.
        /// </summary>
        private void GeneralPageChange(TransactionArgs args)
        {
            this.IsGeneralPage = true;
            this.SetGeneralView();
        }

        private void SetGeneralView()
        {
            Action toRun = delegate
            {
                this.GeneralTable.IsVisible = true;
                this.ControlTable.IsVisible = false;
            };

            // The callback may arrive off the UI thread, so the visibility change is posted to the
            // main thread. On the UI thread it runs directly.
            if (Device.IsInvokeRequired)
            {
                Device.BeginInvokeOnMainThread(toRun);
            }
            else
            {
                toRun();
            }
        }

        #region Mod Bus Control Page Values

        /// <summary>
        /// Backing values shown in the value labels. Some names come in pairs, such as
        /// MaxWaterOnAllowed and MaximumWaterOnAllowed, and only the second name of a pair is read
        /// by the constructor.
        /// </summary>
        private short InitialWaterOnTime { get; set; }

        private short RepetitionRate { get; set; }

        private short CheckRate { get; set; }

        private short SprinklerOutputsDisabledAboveRH { get; set; }

        private bool BlockedByRH { get; set; }

        private short AllowSprinklerFrom { get; set; }

        private short AllowSprinklerTo { get; set; }

        private short AllowSprinklerFromAndTo { get; set; }

        private short NotAllowedBelow { get; set; }

        private short WaterOnTime { get; set; }

        private short WaterIncrease { get; set; }

        private short CurrentWaterOnTime { get; set; }

        private short WaterIncreaseDecreaseTime { get; set; }

        private short MaxWaterOnAllowed { get; set; }

        private short MaximumWaterOnAllowed { get; set; }

        private short ExtraAgressiveAbove { get; set; }

        private short ExtraAggressiveIfAbove { get; set; }

        private short ExtraAgressiveBelow { get; set; }

        private short ExtraAggressiveIfBelow { get; set; }

        private short FlushAt { get; set; }

        private short FlushFor { get; set; }

        private short RelaySequence { get; set; }

        private short SprinklerIndex { get; set; }

        #endregion Mod Bus Control Page Values

        /// <summary>
        /// Tab handlers. Each makes one table visible and hides the other.
        /// </summary>
        private void GeneralButtonClicked(object sender, EventArgs e)
        {
            this.GeneralTable.IsVisible = true;
            this.ControlTable.IsVisible = false;
        }

        private void ControlButtonClicked(object sender, EventArgs e)
        {
            this.GeneralTable.IsVisible = false;
            this.ControlTable.IsVisible = true;
        }

        /// <summary>
        /// Creates the whole visual tree. Later children of the root AbsoluteLayout draw above
        /// earlier ones, so the hidden editor, disconnect and house selector overlays cover
        /// TitleLayout when they are shown. Every overlay except DisconnectView fills the page.
        /// DisconnectView is a 300x200 box, centred horizontally at the top.
        /// </summary>
        private void InitializeComponent()
        {
            double smallFontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label));
            double mediumFontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Label));
            Color tabBorderColor = Color.FromRgb(210, 16, 52);
            Color overlayColor = Color.FromRgba(0, 0, 0, 192);

            this.TitleLabel = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Start
            };
            this.TitleLabel.SetBinding(Label.TextProperty, "HeadingText");

            BoxView separator = new BoxView
            {
                Style = (Style)Application.Current.Resources["MainCustomSeparator"]
            };

            this.btnGeneral = new CustomButton
            {
                BackgroundColor = Color.Gray,
                BorderColor = tabBorderColor,
                BorderWidth = 2,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "General",
                TextColor = Color.Black,
                WidthRequest = 120
            };

            this.btnControl = new CustomButton
            {
                BackgroundColor = Color.Gray,
                BorderColor = tabBorderColor,
                BorderWidth = 2,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Text = "Control",
                TextColor = Color.Black,
                WidthRequest = 120
            };
            this.btnGeneral.Clicked += this.GeneralButtonClicked;
            this.btnControl.Clicked += this.ControlButtonClicked;

            Grid tabGrid = new Grid
            {
                ColumnSpacing = 8,
                HorizontalOptions = LayoutOptions.FillAndExpand
            };
            tabGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(40) });
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            tabGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50, GridUnitType.Star) });
            tabGrid.Children.Add(this.btnGeneral, 0, 0);
            tabGrid.Children.Add(this.btnControl, 1, 0);

            this.SprinklerPicker = new Picker();
            this.SprinklerPicker.Items.Add("Sprinkler 1");

            StackLayout pickerLayout = new StackLayout
            {
                Padding = new Thickness(15, 0, 15, 0),
                BackgroundColor = Color.Silver,
                HorizontalOptions = LayoutOptions.Fill,
                WidthRequest = 300,
                Children = { this.SprinklerPicker }
            };

            this.lblSprinklerOutputsDisabledAboveRH = new Label
            {
                FontSize = smallFontSize,
                Text = "Sprinkler Outputs Disabled Above RH: ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.SprinklerOutputsDisabledAboveRHValue = new Label
            {
                FontSize = smallFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.SprinklerOutputsDisabledAboveRHValue.SetBinding(Label.TextProperty, "DisableAboveRH");
            this.lblSprinklerOutputsDisabledAboveRHBlocked = new Label
            {
                FontSize = smallFontSize,
                HorizontalOptions = LayoutOptions.End,
                Text = "[Blocked]",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.lblSprinklerOutputsDisabledAboveRHBlocked.SetBinding(VisualElement.IsVisibleProperty, "BlockedByRH");
            this.DisableAboveRHViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children =
                    {
                        this.lblSprinklerOutputsDisabledAboveRH,
                        this.SprinklerOutputsDisabledAboveRHValue,
                        this.lblSprinklerOutputsDisabledAboveRHBlocked
                    }
                }
            };

            this.lblAllowSprinklerFrom = new Label
            {
                FontSize = mediumFontSize,
                Text = "Allow Sprinkler From: "
            };
            this.AllowSprinklerFromValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            this.AllowSprinklerFromValue.SetBinding(Label.TextProperty, "AllowFrom");
            this.lblAllowSprinklerTo = new Label
            {
                FontSize = mediumFontSize,
                Text = "To: "
            };
            this.AllowSprinklerToValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            this.AllowSprinklerToValue.SetBinding(Label.TextProperty, "AllowTo");
            this.lblAllowSprinklerBlocked = new Label
            {
                FontSize = smallFontSize,
                HorizontalOptions = LayoutOptions.End,
                Text = "[Blocked]"
            };
            this.lblAllowSprinklerBlocked.SetBinding(VisualElement.IsVisibleProperty, "BlockedByTime");
            this.AllowFromToViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { this.lblAllowSprinklerFrom, this.AllowSprinklerFromValue }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { this.lblAllowSprinklerTo, this.AllowSprinklerToValue, this.lblAllowSprinklerBlocked }
                        }
                    }
                }
            };

            this.lblDoNotAllowSprinklerToGoBelow = new Label
            {
                FontSize = mediumFontSize,
                Text = "Do Not Allow to Go Below: ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.DoNotAllowSprinklerToGoBelowValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.DoNotAllowSprinklerToGoBelowValue.SetBinding(Label.TextProperty, "NotAllowedBelow");
            this.NotAllowedBelowViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblDoNotAllowSprinklerToGoBelow, this.DoNotAllowSprinklerToGoBelowValue }
                }
            };

            this.lblCurrentWaterOnTime = new Label
            {
                FontSize = mediumFontSize,
                Text = "Current Water On Time: ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.CurrentWaterOnTimeValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.CurrentWaterOnTimeValue.SetBinding(Label.TextProperty, "WaterOnTime");
            this.WaterOnTimeViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblCurrentWaterOnTime, this.CurrentWaterOnTimeValue }
                }
            };

            this.lblWaterIncreaseDecreaseTime = new Label
            {
                FontSize = mediumFontSize,
                Text = "Water Increase Decrease Time: ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.WaterIncreaseDecreaseTimeValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.WaterIncreaseDecreaseTimeValue.SetBinding(Label.TextProperty, "WaterIncrease");
            this.WaterIncreaseViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblWaterIncreaseDecreaseTime, this.WaterIncreaseDecreaseTimeValue }
                }
            };

            this.lblMaximumWaterOnAllowed = new Label
            {
                FontSize = mediumFontSize,
                Text = "Maximum Water On Allowed: ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.MaximumWaterOnAllowedValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.MaximumWaterOnAllowedValue.SetBinding(Label.TextProperty, "MaxWaterOnAllowed");
            this.MaxWaterOnAllowedViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblMaximumWaterOnAllowed, this.MaximumWaterOnAllowedValue }
                }
            };

            this.lblExtraAggressiveIfAbove = new Label
            {
                FontSize = mediumFontSize,
                Text = "Extra Aggressive If: ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.ExtraAggressiveIfAboveValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.ExtraAggressiveIfAboveValue.SetBinding(Label.TextProperty, "ExtraAgressiveAbove");
            this.lblAbove = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.End,
                Text = "Above",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.ExtraAgressiveAboveViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblExtraAggressiveIfAbove, this.ExtraAggressiveIfAboveValue, this.lblAbove }
                }
            };

            this.lblExtraAggressiveIfBelow = new Label
            {
                FontSize = mediumFontSize,
                Text = "Extra Aggressive If: ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.ExtraAggressiveIfBelowValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.ExtraAggressiveIfBelowValue.SetBinding(Label.TextProperty, "ExtraAgressiveBelow");
            this.lblBelow = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.End,
                Text = "Below",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.ExtraAgressiveBelowViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblExtraAggressiveIfBelow, this.ExtraAggressiveIfBelowValue, this.lblBelow }
                }
            };

            this.GeneralTable = new TableView
            {
                HasUnevenRows = true,
                Intent = TableIntent.Settings,
                Root = new TableRoot
                {
                    new TableSection("Sprinkler General Settings")
                    {
                        this.DisableAboveRHViewCell,
                        this.AllowFromToViewCell,
                        this.NotAllowedBelowViewCell,
                        this.WaterOnTimeViewCell,
                        this.WaterIncreaseViewCell,
                        this.MaxWaterOnAllowedViewCell,
                        this.ExtraAgressiveAboveViewCell,
                        this.ExtraAgressiveBelowViewCell
                    }
                }
            };

            this.lblInitialWaterOnTime = new Label
            {
                FontSize = mediumFontSize,
                Text = "Initial Water On Time (Sec):  ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.InitialWaterOnTimeValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.InitialWaterOnTimeValue.SetBinding(Label.TextProperty, "InitialWaterOnTime");
            this.InitialWaterOnTimeViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblInitialWaterOnTime, this.InitialWaterOnTimeValue }
                }
            };

            this.lblRepetitionRate = new Label
            {
                FontSize = mediumFontSize,
                Text = "Repetition Rate (mm:ss): ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.RepetitionRateValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.RepetitionRateValue.SetBinding(Label.TextProperty, "RepetitionRate");
            this.RepetitionRateViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblRepetitionRate, this.RepetitionRateValue }
                }
            };

            this.lblCheckTempEvery = new Label
            {
                FontSize = mediumFontSize,
                Text = "Check Temp Every: ",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.CheckTempEveryValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                VerticalTextAlignment = TextAlignment.Center
            };
            this.CheckTempEveryValue.SetBinding(Label.TextProperty, "CheckRate");
            this.lblRepetitionRates = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.End,
                Text = "Repetition Rates",
                VerticalTextAlignment = TextAlignment.Center
            };
            this.CheckRateViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    HeightRequest = 60,
                    Orientation = StackOrientation.Horizontal,
                    Children = { this.lblCheckTempEvery, this.CheckTempEveryValue, this.lblRepetitionRates }
                }
            };

            this.lblFlushSprinklerAt = new Label
            {
                FontSize = mediumFontSize,
                Text = "Flush Sprinkler At: "
            };
            this.FlushSprinklerAtValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            this.FlushSprinklerAtValue.SetBinding(Label.TextProperty, "FlushAt");
            this.lblFlushSprinklerFor = new Label
            {
                FontSize = mediumFontSize,
                Text = "For: "
            };
            this.FlushSprinklerForValue = new Label
            {
                FontSize = mediumFontSize,
                HorizontalOptions = LayoutOptions.EndAndExpand
            };
            this.FlushSprinklerForValue.SetBinding(Label.TextProperty, "FlushFor");
            this.FlushAtForViewCell = new ViewCell
            {
                View = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Children =
                    {
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { this.lblFlushSprinklerAt, this.FlushSprinklerAtValue }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Horizontal,
                            Children = { this.lblFlushSprinklerFor, this.FlushSprinklerForValue }
                        }
                    }
                }
            };

            this.RelaySequenceSwitchCell = new SwitchCell
            {
                Text = "Turn On One Relay At A Time"
            };
            this.RelaySequenceSwitchCell.SetBinding(SwitchCell.OnProperty, "RelaySequence");

            this.ControlTable = new TableView
            {
                HasUnevenRows = true,
                Intent = TableIntent.Settings,
                IsVisible = false,
                Root = new TableRoot
                {
                    new TableSection("Sprinkler Control Settings")
                    {
                        this.InitialWaterOnTimeViewCell,
                        this.RepetitionRateViewCell,
                        this.CheckRateViewCell,
                        this.FlushAtForViewCell,
                        this.RelaySequenceSwitchCell
                    }
                }
            };

            this.TitleLayout = new StackLayout
            {
                Padding = new Thickness(10, 0),
                Children =
                {
                    this.TitleLabel,
                    separator,
                    tabGrid,
                    pickerLayout,
                    this.GeneralTable,
                    this.ControlTable
                }
            };
            AbsoluteLayout.SetLayoutBounds(this.TitleLayout, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(this.TitleLayout, AbsoluteLayoutFlags.All);

            this.ClocksDoubleTimeEditor = new ClocksDoubleTimeEditorView
            {
                Padding = new Thickness(10, 0),
                BackgroundColor = overlayColor,
                IsVisible = false
            };
            AbsoluteLayout.SetLayoutBounds(this.ClocksDoubleTimeEditor, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(this.ClocksDoubleTimeEditor, AbsoluteLayoutFlags.All);

            this.ClocksTimeEditor = new ClocksTimeEditorView
            {
                Padding = new Thickness(10, 0),
                BackgroundColor = overlayColor,
                IsVisible = false
            };
            AbsoluteLayout.SetLayoutBounds(this.ClocksTimeEditor, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(this.ClocksTimeEditor, AbsoluteLayoutFlags.All);

            this.SingleNumericEditor = new SingleNumericEditorView
            {
                Padding = new Thickness(10, 0),
                BackgroundColor = overlayColor,
                IsVisible = false
            };
            AbsoluteLayout.SetLayoutBounds(this.SingleNumericEditor, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(this.SingleNumericEditor, AbsoluteLayoutFlags.All);

            this.DisconnectView = new DisconnectedView
            {
                Margin = new Thickness(20, 20),
                BackgroundColor = overlayColor,
                IsVisible = false
            };
            AbsoluteLayout.SetLayoutBounds(this.DisconnectView, new Rectangle(0.5, 0, 300, 200));
            AbsoluteLayout.SetLayoutFlags(this.DisconnectView, AbsoluteLayoutFlags.PositionProportional);

            this.HouseSelector = new HouseSelectorView
            {
                Padding = new Thickness(10, 0),
                BackgroundColor = overlayColor,
                IsVisible = false
            };
            AbsoluteLayout.SetLayoutBounds(this.HouseSelector, new Rectangle(0, 0, 1, 1));
            AbsoluteLayout.SetLayoutFlags(this.HouseSelector, AbsoluteLayoutFlags.All);

            AbsoluteLayout rootLayout = new AbsoluteLayout
            {
                Padding = new Thickness(0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand,
                Children =
                {
                    this.TitleLayout,
                    this.ClocksDoubleTimeEditor,
                    this.ClocksTimeEditor,
                    this.SingleNumericEditor,
                    this.DisconnectView,
                    this.HouseSelector
                }
            };

            this.Content = rootLayout;
        }
    }
}
