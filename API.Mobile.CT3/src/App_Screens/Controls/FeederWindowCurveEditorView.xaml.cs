/*
 * Pop-up editor for a feeder window entry's day and position. Assigning Data fills the entry
 * placeholders with the current values and decides whether the send-to-all button is shown. The OK
 * and send-to-all handlers share the same validation, write the accepted values into Data and send
 * them, then clear and hide the view. Bad input keeps the view open with the error label shown.
 */
using System;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Curves;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FeederWindowCurveEditorView : ContentView
	{
		public CurvesFeederWindowEntry Data
        {
			get
            {
				return _data;
            }
			set
            {
				_data = value;
				// The current values appear as placeholders, so a field left blank reads as "keep
				// this value" in the click handlers.
				DayEntry.Placeholder = _data.BPDay.ToString();
				PositionEntry.Placeholder = _data.BPPosition.ToString();

				Version current = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
				if (App.GatewayModel?.CurrentHouse?.Type == HouseType.CT2)
				{
					SendToAllButton.IsVisible = false;
				}
				else if(current != null && current.Major >= 3 && current.Revision > 316)
                {
					SendToAllButton.IsVisible = true;
				}
				else
                {
					SendToAllButton.IsVisible = false;
				}
			}
        }

		/// <summary>
		/// Starts with an empty entry, so Data is not null before the setter first runs.
		/// </summary>
		private CurvesFeederWindowEntry _data = new CurvesFeederWindowEntry();
		public FeederWindowCurveEditorView()
		{

			InitializeComponent();
			this.BindingContext = Data;
		}

		private void OkButton_Clicked(object sender, System.EventArgs e)
		{
			// Each field ends up in one of three states: valid, blank, or filled but rejected.
			bool dayPass = false;
			bool postionPass = false;
			bool dayIsNullOrEmpty = false;
			bool positionIsNullOrEmpty = false;
			int day_int = 0;
			uint position_uint = 0;
			bool CloseScreen = true;
			try
            {
				if(!string.IsNullOrWhiteSpace(DayEntry.Text))
                {
					// Non-numeric or too-large text throws here and lands in the catch. Accepted
					// days run from -7 to 999.
					day_int = System.Convert.ToInt32(DayEntry.Text);
					if(-7 <= day_int && day_int <= 999)
                    {
						dayPass = true;
                    }
                }
                else
                {
					dayIsNullOrEmpty = true;
                }

				if(!string.IsNullOrWhiteSpace(PositionEntry.Text))
                {
					// Negative text such as "-1" also throws here, because the target is unsigned.
					// Accepted positions run from 1 to 10.
					position_uint = System.Convert.ToUInt32(PositionEntry.Text);
					if(position_uint >= 1 && position_uint <= 10)
					{
						postionPass = true;
					}
				}
                else
                {
					positionIsNullOrEmpty = true;
                }

				// If both fields are valid, both are sent. If one is blank and the other valid,
				// only that one is sent. For example, day "5" with position "" sends only the day,
				// while day "1000" with position "3" sends nothing and shows the error. Two blank
				// fields also count as an error.
				if(postionPass && dayPass)
                {
					Data.BPDay.SetValue(day_int);
					Data.BPDay.SendData(false);
					Data.BPPosition.SetValue(position_uint);
					Data.BPPosition.SendData(false);
				}
				else if(positionIsNullOrEmpty && dayPass)
                {
					Data.BPDay.SetValue(day_int);
					Data.BPDay.SendData(false);
				}
				else if(postionPass && dayIsNullOrEmpty)
                {
					Data.BPPosition.SetValue(position_uint);
					Data.BPPosition.SendData(false);
				}
                else
                {
					CloseScreen = false;
                }
				
			}
            catch
            {
				CloseScreen = false;
			}
            finally
            {
                // Runs after success or an exception. Closing clears the text so the next opening
                // shows the placeholders again.
                if (CloseScreen)
                {
					DayEntry.Text = "";
					PositionEntry.Text = "";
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
		/// Same validation and outcomes as OkButton_Clicked; the only difference is that SendData
		/// receives true instead of false.
		/// </summary>
		private void SendToAllButton_Clicked(object sender, System.EventArgs e)
		{
			bool dayPass = false;
			bool postionPass = false;
			bool dayIsNullOrEmpty = false;
			bool positionIsNullOrEmpty = false;
			int day_int = 0;
			uint position_uint = 0;
			bool CloseScreen = true;
			try
			{
				if (!string.IsNullOrWhiteSpace(DayEntry.Text))
				{
					day_int = System.Convert.ToInt32(DayEntry.Text);
					if (-7 <= day_int && day_int <= 999)
					{
						dayPass = true;
					}
				}
				else
				{
					dayIsNullOrEmpty = true;
				}

				if (!string.IsNullOrWhiteSpace(PositionEntry.Text))
				{
					position_uint = System.Convert.ToUInt32(PositionEntry.Text);
					if (position_uint >= 1 && position_uint <= 10)
					{
						postionPass = true;
					}
				}
				else
				{
					positionIsNullOrEmpty = true;
				}

				if (postionPass && dayPass)
				{
					Data.BPDay.SetValue(day_int);
					Data.BPDay.SendData(true);
					Data.BPPosition.SetValue(position_uint);
					Data.BPPosition.SendData(true);
				}
				else if (positionIsNullOrEmpty && dayPass)
				{
					Data.BPDay.SetValue(day_int);
					Data.BPDay.SendData(true);
				}
				else if (postionPass && dayIsNullOrEmpty)
				{
					Data.BPPosition.SetValue(position_uint);
					Data.BPPosition.SendData(true);
				}
				else
				{
					CloseScreen = false;
				}

			}
			catch
			{
				CloseScreen = false;
			}
			finally
			{
				if (CloseScreen)
				{
					DayEntry.Text = "";
					PositionEntry.Text = "";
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
		/// Discards the typed input without sending anything.
		/// </summary>
		private void CancelButton_Clicked(object sender, System.EventArgs e)
		{
			DayEntry.Text = "";
			PositionEntry.Text = "";
			ErrorLabel.IsVisible = false;
			this.IsVisible = false;
		}

		private void DayEntry_TextChanged(object sender, TextChangedEventArgs e)
		{

		}

		private void PositionEntry_TextChanged(object sender, TextChangedEventArgs e)
		{

		}
	}
}
