/*
 * Builds a cool pad ventilation settings page entirely in code. It has a heading, two tab buttons,
 * a one-item picker, and two settings tables. Each table row shows a caption label next to a value
 * label, and the value text is bound by property name to the page's BindingContext. The page
 * content is an AbsoluteLayout that stacks the main layout under five full-page or centred overlay
 * views, all of which start hidden. OnAppearing subscribes the page's open and close handlers to
 * the three editor overlays, and OnDisappearing unsubscribes the same handlers. Those two methods
 * must stay paired so repeated navigation does not stack duplicate subscriptions.
 */
using API.Mobile.CT3.App_Screens.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VentilationSettingsCoolPad : BasePage
	{
		/// <summary>
		/// All view fields are null until InitializeComponent returns, so nothing may touch them
		/// earlier in the constructor.
		/// </summary>
		public VentilationSettingsCoolPad ()
		{
			InitializeComponent ();
		}

		/// <summary>
		/// Creates every view and assigns the page fields in dependency order. Cells are built
		/// before the tables that list them, the tables before TitleLayout, and all children before
		/// rootLayout becomes Content.
		/// </summary>
		private void InitializeComponent ()
		{
			// Named sizes are resolved per platform. The small size is used only by the
			// relative-humidity row and the two Blocked labels; every other label uses the medium
			// size.
			double smallFont = Device.GetNamedSize (NamedSize.Small, typeof (Label));
			double mediumFont = Device.GetNamedSize (NamedSize.Medium, typeof (Label));
			// The overlay colour is shared by all five overlays so they look the same over the
			// page.
			Color buttonBorderColor = Color.FromHex ("#D21034");
			Color overlayColor = Color.FromHex ("#C0000000");

			// Heading
			TitleLabel = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.StartAndExpand,
				VerticalOptions = LayoutOptions.Start
			};
			// The binding resolves "HeadingText" against whatever BindingContext the page
			// receives. If the context or property is missing, the label keeps its default empty
			// text.
			TitleLabel.SetBinding (Label.TextProperty, "HeadingText");

			var separator = new BoxView ();
			// The null check on Application.Current lets the page be built without a running
			// application. If the resource is absent, the separator keeps its default look, and a
			// resource that is not a Style becomes null through the as cast.
			if (Application.Current != null && Application.Current.Resources.TryGetValue ("MainCustomSeparator", out object separatorStyle))
				separator.Style = separatorStyle as Style;

			// Tab buttons
			btnGeneral = new CustomButton {
				BackgroundColor = Color.Gray,
				BorderColor = buttonBorderColor,
				BorderWidth = 2,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Text = "General",
				TextColor = Color.Black,
				WidthRequest = 120
			};
			// Both tab buttons share the same colours, border and width request, so they look
			// identical.
			btnControl = new CustomButton {
				BackgroundColor = Color.Gray,
				BorderColor = buttonBorderColor,
				BorderWidth = 2,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				Text = "Control",
				TextColor = Color.Black,
				WidthRequest = 120
			};
			// Two star columns of equal weight (50 and 50) split the row width evenly between the
			// buttons. The single row is fixed at 40 units high.
			var tabGrid = new Grid {
				ColumnSpacing = 8,
				HorizontalOptions = LayoutOptions.FillAndExpand,
				RowDefinitions = {
					new RowDefinition { Height = new GridLength (40) }
				},
				ColumnDefinitions = {
					new ColumnDefinition { Width = new GridLength (50, GridUnitType.Star) },
					new ColumnDefinition { Width = new GridLength (50, GridUnitType.Star) }
				}
			};
			// Grid.Children.Add takes the column before the row, so General goes in column 0 and
			// Control in column 1.
			tabGrid.Children.Add (btnGeneral, 0, 0);
			tabGrid.Children.Add (btnControl, 1, 0);

			// Cool pad selection
			CoolPadPicker = new Picker ();
			// The picker gets one item and no selected index here, so it starts with nothing
			// selected unless something else sets one.
			CoolPadPicker.Items.Add ("Cool Pad 1");
			var pickerLayout = new StackLayout {
				Padding = new Thickness (15, 0, 15, 0),
				BackgroundColor = Color.Silver,
				HorizontalOptions = LayoutOptions.Fill,
				WidthRequest = 300,
				Children = { CoolPadPicker }
			};

			// General settings
			lblCoolPadOutputsDisabledAboveRH = new Label {
				FontSize = smallFont,
				Text = "Cool Pad Outputs Disabled Above RH: ",
				VerticalTextAlignment = TextAlignment.Center
			};
			CoolPadOutputsDisabledAboveRHValue = new Label {
				FontSize = smallFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			// Value labels only display bound data. The binding paths must match the view-model
			// property names exactly, including their spelling.
			CoolPadOutputsDisabledAboveRHValue.SetBinding (Label.TextProperty, "DisableAboveRH");
			lblCoolPadOutputsDisabledAboveRHBlocked = new Label {
				FontSize = smallFont,
				HorizontalOptions = LayoutOptions.End,
				Text = "[Blocked]",
				VerticalTextAlignment = TextAlignment.Center
			};
			// The Blocked marker shows only while BlockedByRH evaluates true. The bound property
			// needs to be a bool for IsVisible to follow it.
			lblCoolPadOutputsDisabledAboveRHBlocked.SetBinding (VisualElement.IsVisibleProperty, "BlockedByRH");
			// Each row is a ViewCell with a fixed request height of 60. This only takes effect
			// because the tables set HasUnevenRows.
			DisableAboveRHViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = {
						lblCoolPadOutputsDisabledAboveRH,
						CoolPadOutputsDisabledAboveRHValue,
						lblCoolPadOutputsDisabledAboveRHBlocked
					}
				}
			};

			lblAllowCoolPadFrom = new Label {
				FontSize = mediumFont,
				Text = "Allow Cool Pad From: "
			};
			AllowCoolPadFromValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			AllowCoolPadFromValue.SetBinding (Label.TextProperty, "AllowFrom");
			lblAllowCoolPadTo = new Label {
				FontSize = mediumFont,
				Text = "To: "
			};
			AllowCoolPadToValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			AllowCoolPadToValue.SetBinding (Label.TextProperty, "AllowTo");
			lblAllowCoolPadBlocked = new Label {
				FontSize = smallFont,
				HorizontalOptions = LayoutOptions.End,
				Text = "[Blocked]"
			};
			lblAllowCoolPadBlocked.SetBinding (VisualElement.IsVisibleProperty, "BlockedByTime");
			// This cell stacks two horizontal lines, From and To, inside the same 60-unit height
			// request as the single-line rows. The Blocked marker sits on the To line and follows
			// BlockedByTime.
			AllowFromToViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Vertical,
					Children = {
						new StackLayout {
							Orientation = StackOrientation.Horizontal,
							Children = { lblAllowCoolPadFrom, AllowCoolPadFromValue }
						},
						new StackLayout {
							Orientation = StackOrientation.Horizontal,
							Children = { lblAllowCoolPadTo, AllowCoolPadToValue, lblAllowCoolPadBlocked }
						}
					}
				}
			};

			lblDoNotAllowCoolPadToGoBelow = new Label {
				FontSize = mediumFont,
				Text = "Do Not Allow to Go Below: ",
				VerticalTextAlignment = TextAlignment.Center
			};
			DoNotAllowCoolPadToGoBelowValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			DoNotAllowCoolPadToGoBelowValue.SetBinding (Label.TextProperty, "NotAllowedBelow");
			NotAllowedBelowViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblDoNotAllowCoolPadToGoBelow, DoNotAllowCoolPadToGoBelowValue }
				}
			};

			lblCurrentWaterOnTime = new Label {
				FontSize = mediumFont,
				Text = "Current Water On Time: ",
				VerticalTextAlignment = TextAlignment.Center
			};
			CurrentWaterOnTimeValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			CurrentWaterOnTimeValue.SetBinding (Label.TextProperty, "WaterOnTime");
			WaterOnTimeViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblCurrentWaterOnTime, CurrentWaterOnTimeValue }
				}
			};

			lblWaterIncreaseDecreaseTime = new Label {
				FontSize = mediumFont,
				Text = "Water Increase Decrease Time: ",
				VerticalTextAlignment = TextAlignment.Center
			};
			WaterIncreaseDecreaseTimeValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			WaterIncreaseDecreaseTimeValue.SetBinding (Label.TextProperty, "WaterIncrease");
			WaterIncreaseViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblWaterIncreaseDecreaseTime, WaterIncreaseDecreaseTimeValue }
				}
			};

			lblMaximumWaterOnAllowed = new Label {
				FontSize = mediumFont,
				Text = "Maximum Water On Allowed: ",
				VerticalTextAlignment = TextAlignment.Center
			};
			MaximumWaterOnAllowedValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			MaximumWaterOnAllowedValue.SetBinding (Label.TextProperty, "MaxWaterOnAllowed");
			MaxWaterOnAllowedViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblMaximumWaterOnAllowed, MaximumWaterOnAllowedValue }
				}
			};

			lblExtraAggressiveIfAbove = new Label {
				FontSize = mediumFont,
				Text = "Extra Aggressive If: ",
				VerticalTextAlignment = TextAlignment.Center
			};
			ExtraAggressiveIfAboveValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			// The path "ExtraAgressiveAbove" is written as it stands, and the view model must
			// expose exactly that name for the value to appear.
			ExtraAggressiveIfAboveValue.SetBinding (Label.TextProperty, "ExtraAgressiveAbove");
			lblAbove = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.End,
				Text = "Above",
				VerticalTextAlignment = TextAlignment.Center
			};
			// The trailing Above and Below words are fixed text. This lets the two "Extra
			// Aggressive If" rows share one caption yet read differently.
			ExtraAgressiveAboveViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblExtraAggressiveIfAbove, ExtraAggressiveIfAboveValue, lblAbove }
				}
			};

			lblExtraAggressiveIfBelow = new Label {
				FontSize = mediumFont,
				Text = "Extra Aggressive If: ",
				VerticalTextAlignment = TextAlignment.Center
			};
			ExtraAggressiveIfBelowValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			ExtraAggressiveIfBelowValue.SetBinding (Label.TextProperty, "ExtraAgressiveBelow");
			lblBelow = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.End,
				Text = "Below",
				VerticalTextAlignment = TextAlignment.Center
			};
			ExtraAgressiveBelowViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblExtraAggressiveIfBelow, ExtraAggressiveIfBelowValue, lblBelow }
				}
			};

			// The general table starts visible. Its rows appear in the order the cells are listed
			// in the section.
			GeneralTable = new TableView {
				HasUnevenRows = true,
				Intent = TableIntent.Settings,
				Root = new TableRoot {
					new TableSection ("Cool Pad General Settings") {
						DisableAboveRHViewCell,
						AllowFromToViewCell,
						NotAllowedBelowViewCell,
						WaterOnTimeViewCell,
						WaterIncreaseViewCell,
						MaxWaterOnAllowedViewCell,
						ExtraAgressiveAboveViewCell,
						ExtraAgressiveBelowViewCell
					}
				}
			};

			// Control settings
			lblWaterPreFillTime = new Label {
				FontSize = mediumFont,
				Text = "Water Pre-Fill Time (Sec):  ",
				VerticalTextAlignment = TextAlignment.Center
			};
			WaterPreFillTimeValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			WaterPreFillTimeValue.SetBinding (Label.TextProperty, "WaterPrefill");
			// Rows in the control table follow the same caption-plus-bound-value pattern as the
			// general rows.
			WaterPrefillViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblWaterPreFillTime, WaterPreFillTimeValue }
				}
			};

			lblTimetoWetDryPad = new Label {
				FontSize = mediumFont,
				Text = "Time to Wet Dry Pad (Sec): ",
				VerticalTextAlignment = TextAlignment.Center
			};
			TimetoWetDryPadValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			TimetoWetDryPadValue.SetBinding (Label.TextProperty, "WetDryPad");
			WetDryPadViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblTimetoWetDryPad, TimetoWetDryPadValue }
				}
			};

			lblRepetitionRate = new Label {
				FontSize = mediumFont,
				Text = "Repetition Rate (mm:ss): ",
				VerticalTextAlignment = TextAlignment.Center
			};
			RepetitionRateValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			RepetitionRateValue.SetBinding (Label.TextProperty, "RepetitionRate");
			RepetitionRateViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblRepetitionRate, RepetitionRateValue }
				}
			};

			lblCheckTempEvery = new Label {
				FontSize = mediumFont,
				Text = "Check Temp Every: ",
				VerticalTextAlignment = TextAlignment.Center
			};
			CheckTempEveryValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand,
				VerticalTextAlignment = TextAlignment.Center
			};
			CheckTempEveryValue.SetBinding (Label.TextProperty, "CheckRate");
			lblRepetitionRates = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.End,
				Text = "Repetition Rates",
				VerticalTextAlignment = TextAlignment.Center
			};
			CheckRateViewCell = new ViewCell {
				View = new StackLayout {
					HeightRequest = 60,
					Orientation = StackOrientation.Horizontal,
					Children = { lblCheckTempEvery, CheckTempEveryValue, lblRepetitionRates }
				}
			};

			lblFlushCoolPadAt = new Label {
				FontSize = mediumFont,
				Text = "Flush Cool Pad At: "
			};
			FlushCoolPadAtValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			FlushCoolPadAtValue.SetBinding (Label.TextProperty, "FlushAt");
			lblFlushCoolPadFor = new Label {
				FontSize = mediumFont,
				Text = "For: "
			};
			FlushCoolPadForValue = new Label {
				FontSize = mediumFont,
				HorizontalOptions = LayoutOptions.EndAndExpand
			};
			FlushCoolPadForValue.SetBinding (Label.TextProperty, "FlushFor");
			// Unlike the other cells, this two-line cell sets no HeightRequest, so its height
			// comes from its content.
			FlushAtForViewCell = new ViewCell {
				View = new StackLayout {
					Orientation = StackOrientation.Vertical,
					Children = {
						new StackLayout {
							Orientation = StackOrientation.Horizontal,
							Children = { lblFlushCoolPadAt, FlushCoolPadAtValue }
						},
						new StackLayout {
							Orientation = StackOrientation.Horizontal,
							Children = { lblFlushCoolPadFor, FlushCoolPadForValue }
						}
					}
				}
			};

			// The control table starts hidden, so the General settings are the only table shown
			// when the page first appears.
			ControlTable = new TableView {
				HasUnevenRows = true,
				Intent = TableIntent.Settings,
				IsVisible = false,
				Root = new TableRoot {
					new TableSection ("Cool Pad Control Settings") {
						WaterPrefillViewCell,
						WetDryPadViewCell,
						RepetitionRateViewCell,
						CheckRateViewCell,
						FlushAtForViewCell
					}
				}
			};

			// Children are stacked top to bottom in the listed order. The hidden control table
			// still sits after the general table, so showing it places it below.
			TitleLayout = new StackLayout {
				Padding = new Thickness (10, 0),
				Children = {
					TitleLabel,
					separator,
					tabGrid,
					pickerLayout,
					GeneralTable,
					ControlTable
				}
			};
			// Bounds of (0, 0, 1, 1) with the All flag read as proportions, making TitleLayout
			// fill the whole AbsoluteLayout at any size.
			AbsoluteLayout.SetLayoutBounds (TitleLayout, new Rectangle (0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags (TitleLayout, AbsoluteLayoutFlags.All);

			// Overlays
			ClocksDoubleTimeEditor = new ClocksDoubleTimeEditorView {
				Padding = new Thickness (10, 0),
				BackgroundColor = overlayColor,
				IsVisible = false
			};
			AbsoluteLayout.SetLayoutBounds (ClocksDoubleTimeEditor, new Rectangle (0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags (ClocksDoubleTimeEditor, AbsoluteLayoutFlags.All);

			ClocksTimeEditor = new ClocksTimeEditorView {
				Padding = new Thickness (10, 0),
				BackgroundColor = overlayColor,
				IsVisible = false
			};
			AbsoluteLayout.SetLayoutBounds (ClocksTimeEditor, new Rectangle (0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags (ClocksTimeEditor, AbsoluteLayoutFlags.All);

			SingleNumericEditor = new SingleNumericEditorView {
				Padding = new Thickness (10, 0),
				BackgroundColor = overlayColor,
				IsVisible = false
			};
			AbsoluteLayout.SetLayoutBounds (SingleNumericEditor, new Rectangle (0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags (SingleNumericEditor, AbsoluteLayoutFlags.All);

			DisconnectView = new DisconnectedView {
				Margin = new Thickness (20, 20),
				BackgroundColor = overlayColor,
				IsVisible = false
			};
			// With PositionProportional, only x and y are proportional. An x of 0.5 centres the
			// view horizontally, y of 0 pins it to the top, and the size is a fixed 300 by 200.
			AbsoluteLayout.SetLayoutBounds (DisconnectView, new Rectangle (0.5, 0, 300, 200));
			AbsoluteLayout.SetLayoutFlags (DisconnectView, AbsoluteLayoutFlags.PositionProportional);

			HouseSelector = new HouseSelectorView {
				Padding = new Thickness (10, 0),
				BackgroundColor = overlayColor,
				IsVisible = false
			};
			AbsoluteLayout.SetLayoutBounds (HouseSelector, new Rectangle (0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags (HouseSelector, AbsoluteLayoutFlags.All);

			// The AbsoluteLayout lets the overlays occupy the same space as the main content
			// instead of being laid out after it.
			var rootLayout = new AbsoluteLayout {
				Padding = new Thickness (0),
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand
			};
			// Adding order sets drawing order, since later children draw over earlier ones. Every
			// overlay therefore covers TitleLayout, and HouseSelector, added last, sits above all
			// the others.
			rootLayout.Children.Add (TitleLayout);
			rootLayout.Children.Add (ClocksDoubleTimeEditor);
			rootLayout.Children.Add (ClocksTimeEditor);
			rootLayout.Children.Add (SingleNumericEditor);
			rootLayout.Children.Add (DisconnectView);
			rootLayout.Children.Add (HouseSelector);

			// Content is assigned only once the full tree is built, so the page receives a
			// finished layout.
			Content = rootLayout;
		}

		/// <summary>
		/// The base call runs first, then handlers are attached every time the page appears. This
		/// is why OnDisappearing must remove them again.
		/// </summary>
		protected override void OnAppearing ()
		{
			base.OnAppearing ();

			// Each of the three editors gets one handler for its show event and one for its close
			// event. The disconnect and house selector overlays receive no handlers here.
			ClocksDoubleTimeEditor.AddEventHandler (BaseEditor.OnToShowEvent, ClocksDoubleTimeOnOpenHandler);
			ClocksDoubleTimeEditor.AddEventHandler (BaseEditor.OnCloseEvent, ClocksDoubleTimeOnCloseHandler);
			ClocksTimeEditor.AddEventHandler (BaseEditor.OnToShowEvent, ClocksTimeOnOpenHandler);
			ClocksTimeEditor.AddEventHandler (BaseEditor.OnCloseEvent, ClocksTimeOnCloseHandler);
			SingleNumericEditor.AddEventHandler (BaseEditor.OnToShowEvent, SingleNumericOnOpenHandler);
			SingleNumericEditor.AddEventHandler (BaseEditor.OnCloseEvent, SingleNumericOnCloseHandler);
		}

		/// <summary>
		/// Removes exactly the handler pairs added in OnAppearing. The same method references must
		/// be passed, or a subscription would remain after the page leaves.
		/// </summary>
		protected override void OnDisappearing ()
		{
			base.OnDisappearing ();

			// Each editor is checked for null before its handlers are removed, so a field that was
			// never assigned does not throw here.
			if (ClocksDoubleTimeEditor != null) {
				ClocksDoubleTimeEditor.RemoveEventHandler (BaseEditor.OnToShowEvent, ClocksDoubleTimeOnOpenHandler);
				ClocksDoubleTimeEditor.RemoveEventHandler (BaseEditor.OnCloseEvent, ClocksDoubleTimeOnCloseHandler);
			}

			if (ClocksTimeEditor != null) {

				ClocksTimeEditor.RemoveEventHandler (BaseEditor.OnToShowEvent, ClocksTimeOnOpenHandler);
				ClocksTimeEditor.RemoveEventHandler (BaseEditor.OnCloseEvent, ClocksTimeOnCloseHandler);
			}

			// The numeric editor is unhooked last, mirroring the order in which OnAppearing
			// attached the three editors.
			if (SingleNumericEditor != null) {
				SingleNumericEditor.RemoveEventHandler (BaseEditor.OnToShowEvent, SingleNumericOnOpenHandler);
				SingleNumericEditor.RemoveEventHandler (BaseEditor.OnCloseEvent, SingleNumericOnCloseHandler);
			}
		}
	}
}
