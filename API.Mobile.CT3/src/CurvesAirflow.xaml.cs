/*
 * Shows and edits an airflow curve for a house, drawing it on a TeeChart with a vertical marker at
 * the current day and a horizontal marker at the current airflow rate. The constructor builds the
 * chart and starts a one-second timer. Event handlers for the list, the day entry, the active
 * switch and the data model only set dirty flags or send values. The timer's Callback reads those
 * flags, rebuilds the affected series from App.CurvesAirflowData and redraws. OnDisappearing
 * unhooks the handlers, unsubscribes and marks the page disposed, which stops the timer.
 * OnAppearing undoes all of that.
 */
namespace API.Mobile.CT3
{
	using API.Mobile.CT3.App_Screens.Controls;
	using API.Mobile.CT3.Model.Curves;
	using Steema.TeeChart;
	using Steema.TeeChart.Drawing;
	using Steema.TeeChart.Styles;
	using System;
	using System.Collections.Generic;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CurvesAirflow : BasePage
	{
		/// <summary>
		/// While true, the next timer tick reloads every series and resets the bottom axis range.
		/// The dirty flags are ignored on that tick.
		/// </summary>
		private bool _firstTimeCalled = true;
		/// <summary>
		/// These placeholder series are replaced by SetChartSeriesProperties, which stores the
		/// series it adds to the chart in these fields.
		/// </summary>
		private Series _highSeries = new Line();
		private Series _markerSeries = new Line();
		private Series _markerSeries2 = new Line();

		private bool _disposed;
		private bool _seriesChanged;
		private bool _markerSeriesChanged;
		/// <summary>
		/// Stops a second timer from starting when the page reappears before the old timer has seen
		/// _disposed and ended.
		/// </summary>
		private bool _timerRunning;
		private CurvesAirflowEntry _currentItem;
		private Chart _tChart1;

		/// <summary>
		/// Initializes a new instance of the <see cref="CurvesAirflow"/> class.
		/// </summary>
		public CurvesAirflow()
		{
			// The subscription is started without being awaited, so the constructor goes on at
			// once.
			App.CurvesAirflowData.Subscribe().ConfigureAwait(false);
			this.InitializeComponent();
			this.HouseSelector.BaseDataModels.Add(App.CurvesAirflowData);
			this.HouseSelectorView = this.HouseSelector;

			this.DisconnectedView = this.DisconnectView;

			this.BPNumberLabel.Text = "";
			this.CurveActiveLabel.Text = Resx.AppResources.Curves_Airflow_CurveActiveText;
			this.BPDayLabel.Text = Resx.AppResources.Curves_Airflow_AirflowDayText;
			this.BPHighTextLabel.Text = Resx.AppResources.Curves_Airflow_AirflowHighText;
			this.HighText.Text = Resx.AppResources.Curves_Airflow_AirflowHighText;
			this.DayText.Text = Resx.AppResources.Curves_Airflow_AirflowDayText;

			App.CurvesAirflowData.HeadingText = Resx.AppResources.Curves_Airflow_Title;

			// Make the binding context as this xaml class
			this.BindingContext = App.CurvesAirflowData;

			this.airflowEntriesList.ItemSelected += this.OnListSelection;
			this.SetDayEntry.Completed += this.SetDayEntry_Completed;

			this.SetCurveActiveSwitch.IsToggled = App.CurvesAirflowData.CurveActiveUI;

			this.SetCurveActiveSwitch.Toggled += this.SetActiveOnChanged;

			// the tee chart object
			this._highSeries.Clear();
			this._markerSeries.Clear();
			this._markerSeries2.Clear();

			// SetChartPanelProperties creates _tChart1, so it must run before the legend, axes and
			// series setup that use it.
			this.SetChartPanelProperties();
			this.SetChartLegendProperties();
			this.SetChartAxesProperties();
			this.SetChartSeriesProperties();

			// attach the chart
			this.TeeChartView.Chart = this._tChart1;

			// set the height
			this.TeeChartView.HeightRequest = 200;

			// start a timer to check for switches etc. data/bindings
			this._timerRunning = true;
			// Device.StartTimer repeats Callback every second for as long as Callback returns
			// true.
			Device.StartTimer(TimeSpan.FromMilliseconds(1000), this.Callback);
		}

		/// <summary>
		/// Called when [appearing].
		/// </summary>
		protected override void OnAppearing()
		{
			// _disposed is set only by OnDisappearing, so this branch runs only when the page is
			// shown again.
			if (this._disposed)
			{
				// Returning to the page: restore the subscription, series and timer released in
				// OnDisappearing.
				App.CurvesAirflowData.Subscribe().ConfigureAwait(false);
				if (Device.RuntimePlatform != Device.iOS)
				{
					// Outside iOS, OnDisappearing removed every series from the chart, so new
					// series are created and stored in the fields.
					this.SetChartSeriesProperties();
				}

				// Forces a full reload on the next tick, because the data may have changed while
				// the page was hidden.
				this._firstTimeCalled = true;
				this._disposed = false;
				if (!this._timerRunning)
				{
					this._timerRunning = true;
					Device.StartTimer(TimeSpan.FromMilliseconds(1000), this.Callback);
				}
			}

			// These subscriptions are matched one for one in OnDisappearing. Without the removal
			// there, each return to the page would add another handler.
			this.airflowEntriesList.PropertyChanged += this.CurvesSeriesData_Changed;

			this.SetDayEntry.PropertyChanged += this.CurvesMarkerData_Changed;

			App.CurvesAirflowData.CurrentAirflowChanged += this.CurvesMarkerData_Changed;

			base.OnAppearing();
		}

		/// <summary>
		/// Called when [disappearing].
		/// </summary>
		protected override void OnDisappearing()
		{
			this.airflowEntriesList.PropertyChanged -= this.CurvesSeriesData_Changed;
			this.SetDayEntry.PropertyChanged -= this.CurvesMarkerData_Changed;

			App.CurvesAirflowData.CurrentAirflowChanged -= this.CurvesMarkerData_Changed;

			if (Device.RuntimePlatform != Device.iOS)
			{
				// don't do this for iOS
				this._tChart1.Series.Clear();
			}

			App.CurvesAirflowData.Unsubscribe().ConfigureAwait(false);

			this._disposed = true;
			base.OnDisappearing();
		}

		private async void SetActiveOnChanged(object sender, ToggledEventArgs e)
		{
			// A value is sent only when the stored CurveActive differs from CurveActiveUI. The
			// value stored is the switch's current state.
			if (App.CurvesAirflowData.CurveActive.GetValue() != App.CurvesAirflowData.CurveActiveUI)
			{
				App.CurvesAirflowData.CurveActive.SetValue(this.SetCurveActiveSwitch.IsToggled);
				await App.CurvesAirflowData.CurveActive.SendData(false);
			}
		}

		private async void SetDayEntry_Completed(object sender, EventArgs e)
		{
			if (string.IsNullOrEmpty(this.SetDayEntry.Text))
			{
				return;
			}

			int day;
			// Text that is not a whole number, such as "12.5" or "abc", is cleared and nothing is
			// sent.
			if (!int.TryParse(this.SetDayEntry.Text, out day))
			{
				this.SetDayEntry.Text = "";
				return;
			}

			string choice = "";
			try
			{
				Version GatewayMobileServerVersion = App.GatewayModel?.CurrentGateway?.MobileServer?.ParsedVersion ?? new Version(0, 0, 0, 0);
				if (GatewayMobileServerVersion.Major >= 3 && GatewayMobileServerVersion.Revision > 316)
				{
					choice = await this.DisplayActionSheet("Send Change To:", "Cancel", "", "Current House", "All Houses");
				}
				else
				{
					choice = "Current House";
				}
			}
			catch
			{
				// If reading the version or showing the sheet throws, the change goes to the
				// current house only.
				choice = "Current House";
			}

			switch (choice)
			{
				case "Current House":
					// The day was parsed above, so only whole numbers reach this point.
					App.CurvesAirflowData.DayNumber.SetValue(day);
					await App.CurvesAirflowData.DayNumber.SendData(false);
					this._markerSeriesChanged = true;
					break;
				case "All Houses":
					// This branch differs from "Current House" only in passing true to SendData.
					// Setting _markerSeriesChanged makes the next tick move the day marker.
					App.CurvesAirflowData.DayNumber.SetValue(day);
					await App.CurvesAirflowData.DayNumber.SendData(true);
					this._markerSeriesChanged = true;
					break;
				default:
					// Cancel, or dismissing the sheet, clears the entry and sends nothing.
					this.SetDayEntry.Text = "";
					break;
			}
		}

		private void OnListSelection(object sender, SelectedItemChangedEventArgs e)
		{
			// Setting SelectedItem to null below raises ItemSelected again, and this check makes
			// that second call do nothing.
			if (this.airflowEntriesList.SelectedItem != null)
			{
				// store the current item
				this._currentItem = (CurvesAirflowEntry)e.SelectedItem;

				// pass the data to the item editor
				this.Editor.Data = this._currentItem;
				this.Editor.IsVisible = true;

				// The editor may change the entry, so the next tick reloads the high series.
				this._seriesChanged = true;
			}

			// Clearing the selection lets the same row be tapped again to reopen the editor.
			this.airflowEntriesList.SelectedItem = null;
		}

		/// <summary>Sets *Chart* panel properties.</summary>
		private void SetChartPanelProperties()
		{
			this._tChart1 = new Chart();

			if (Device.RuntimePlatform == Device.iOS)
			{
				// for iOS set the background to white
				this._tChart1.Walls.Back.Color = Color.White;
				this._tChart1.Walls.Bottom.Color = Color.White;
				this._tChart1.Walls.Left.Color = Color.White;
				this._tChart1.Walls.Right.Color = Color.White;

				this._tChart1.Walls.Back.Transparent = false;
				this._tChart1.Walls.Bottom.Transparent = false;
				this._tChart1.Walls.Left.Transparent = false;
				this._tChart1.Walls.Right.Transparent = false;

				this._tChart1.Panel.Color = Color.White;
				this._tChart1.Panel.Transparent = false;
			}
			else
			{
				this._tChart1.Panel.Transparent = false;
				this._tChart1.Panel.Transparency = 100;
				// On platforms other than iOS the panel takes its colour from the app's defined
				// panel colour, and the walls keep their defaults.
				this._tChart1.Panel.Color = Valroza.CT3.UI.Application.DefinedColors.PanelArea;
				this._tChart1.Panel.Gradient.Visible = false;
			}

			this._tChart1.Panel.BevelInner = BevelStyles.None;
			this._tChart1.Panel.BevelOuter = BevelStyles.None;

			this._tChart1.Header.Visible = false;

			// disable zomming on the chart
			this._tChart1.Zoom.Allow = false;
		}

		/// <summary>Sets *Chart* legend properties.</summary>
		private void SetChartLegendProperties()
		{
			LegendSymbol symbol = new LegendSymbol(this._tChart1.Legend);
			symbol.Continous = true;
			symbol.Width = 50;

			this._tChart1.Legend.Alignment = LegendAlignments.Left;
			// The legend is kept to one row and placed at a fixed offset rather than laid out
			// automatically. The left offset is wider on UWP.
			this._tChart1.Legend.MaxNumRows = 1;
			this._tChart1.Legend.Brush.Color = Color.Transparent;
			this._tChart1.Legend.Font.Color = Color.Black;
			this._tChart1.Legend.LegendStyle = LegendStyles.Auto;
			this._tChart1.Legend.Symbol = symbol;
			this._tChart1.Legend.Visible = true;
			this._tChart1.Legend.ResizeChart = true;

			this._tChart1.Legend.Shadow.Visible = false;
			this._tChart1.Legend.Pen.Visible = false;
			this._tChart1.Legend.Transparent = true;

			this._tChart1.Legend.CustomPosition = true;
			this._tChart1.Legend.Top = 20;

			if (Device.RuntimePlatform == Device.UWP)
			{
				this._tChart1.Legend.Left = 200;
			}
			else
			{
				this._tChart1.Legend.Left = 100;
			}

			// make the text bold to look better
			this._tChart1.Legend.Font.Bold = true;

			this._tChart1.Walls.View3D = false;
			this._tChart1.Legend.Bevel.Inner = BevelStyles.None;
			this._tChart1.Legend.Bevel.Outer = BevelStyles.None;
			this._tChart1.Aspect.View3D = false;
			this._tChart1.Aspect.Orthogonal = false;
		}

		/// <summary>Sets *Chart* axes properties.</summary>
		private void SetChartAxesProperties()
		{
			ChartFont font = new ChartFont
			{
				Size = 16,
				Bold = false
			};
			font.Color = Color.Black;

			Steema.TeeChart.Axis xAxis = this._tChart1.Axes.Bottom;
			xAxis.Visible = true;
			// The bottom axis is manual. Callback sets its Minimum and Maximum from the high
			// series' X range.
			xAxis.Automatic = false;
			xAxis.Labels.Font = font;

			Steema.TeeChart.Axis yAxis = this._tChart1.Axes.Left;
			yAxis.Visible = true;
			yAxis.Automatic = true;
			yAxis.AutomaticMinimum = false;
			yAxis.AutomaticMaximum = true;
			// The left axis always starts at zero, and its top follows the data.
			yAxis.Minimum = 0;
			yAxis.FixedLabelSize = false;
			yAxis.Labels.Font = font;
		}

		/// <summary>Sets *Chart* series properties.</summary>
		private void SetChartSeriesProperties()
		{
			Area area = new Area();
			// The stacked area holds the allowed-airflow curve, and the two thick lines act as
			// markers over it.
			area.Stacked = CustomStack.Stack;

			this._highSeries = area;
			this._tChart1.Series.Add(this._highSeries);
			this._highSeries.Color = Color.LightBlue;
			this._highSeries.Title = "Airflow Allowed";

			Line ms = new Line();
			ms.LinePen.Width = 6;
			this._markerSeries = ms;
			this._tChart1.Series.Add(this._markerSeries);
			// The vertical day marker is hidden from the legend, leaving "Airflow Allowed" and
			// "Airflow Rate" as the only entries.
			this._markerSeries.ShowInLegend = false;
			this._markerSeries.Color = Color.FromRgb(0, 0, 128);

			Line ms2 = new Line();
			ms2.LinePen.Width = 6;
			this._markerSeries2 = ms2;
			this._tChart1.Series.Add(this._markerSeries2);
			this._markerSeries2.Title = "Airflow Rate";
			this._markerSeries2.Color = Color.Red;
		}

		private bool Callback()
		{
			// Returning false ends the timer. Clearing _timerRunning lets OnAppearing start a new
			// one.
			if (this._disposed) { this._timerRunning = false; return false; }

			bool invalidate = false;

			if (this._firstTimeCalled)
			{
				// clear the current series data
				this._highSeries.Clear();
				this._highSeries.AssignValues(App.CurvesAirflowData.HighSeries);

				this._tChart1.Axes.Bottom.Minimum = this._highSeries.MinXValue();
				this._tChart1.Axes.Bottom.Maximum = this._highSeries.MaxXValue();

				this._markerSeries.Clear();
				// The day marker runs from the top of the left axis down to zero. For day 21 with
				// a Y maximum of 500, its points are (21,500) and (21,0).
				this._markerSeries.Add(App.CurvesAirflowData.DayNumber.GetValue(), this._tChart1.Axes.Left.MaxYValue);
				this._markerSeries.Add(App.CurvesAirflowData.DayNumber.GetValue(), 0);

				this._markerSeries2.Clear();
				// The rate marker spans from X = 0 to the bottom axis's largest X. With an airflow
				// of 300 and a maximum X of 56, its points are (0,300) and (56,300).
				this._markerSeries2.Add(0, App.CurvesAirflowData.CurrentAirflow);
				this._markerSeries2.Add(this._tChart1.Axes.Bottom.MaxXValue, App.CurvesAirflowData.CurrentAirflow);

				// Dirty flags set before this tick stay set, so the else branch on a later tick
				// still handles them.
				this._firstTimeCalled = false;
			}
			else
			{
				if (this._markerSeriesChanged == true)
				{
					this._markerSeries.Clear();
					// The marker is redrawn against the left axis's current maximum, so a changed
					// curve height also changes the marker's top.
					this._markerSeries.Add(App.CurvesAirflowData.DayNumber.GetValue(), this._tChart1.Axes.Left.MaxYValue);
					this._markerSeries.Add(App.CurvesAirflowData.DayNumber.GetValue(), 0);

					this._markerSeries2.Clear();
					this._markerSeries2.Add(0, App.CurvesAirflowData.CurrentAirflow);
					this._markerSeries2.Add(this._tChart1.Axes.Bottom.MaxXValue, App.CurvesAirflowData.CurrentAirflow);

					invalidate = true;
					this._markerSeriesChanged = false;
				}

				if (this._seriesChanged == true)
				{
					// clear the current series data
					this._highSeries.Clear();
					this._highSeries.AssignValues(App.CurvesAirflowData.HighSeries);

					invalidate = true;
					this._seriesChanged = false;
				}
			}

			// With no change the chart is not redrawn, which keeps the one-second poll cheap.
			if (!invalidate) { return true; }

			try
			{
				// refresh the chart
				this._tChart1.Chart.Invalidate();
			}
			catch (Exception)
			{
			}

			invalidate = false;
			return true;
		}

		private void CurvesSeriesData_Changed(object sender, EventArgs e)
		{
			// Raised for any property change on the list, so any such change reloads the high
			// series on the next tick.
			this._seriesChanged = true;
		}

		private void CurvesMarkerData_Changed(object sender, EventArgs e)
		{
			// Shared by the day entry's property changes and the model's CurrentAirflowChanged
			// event. Both only move the markers.
			this._markerSeriesChanged = true;
		}

		private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
		{
		}
	}
}
