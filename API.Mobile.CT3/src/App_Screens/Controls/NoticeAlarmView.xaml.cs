/*
 * Code-behind for an alarm notice view: Yes calls Notice on the bound view model's AlarmData, then
 * hides the view; No only hides it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NoticeAlarmView : ContentView
    {
        public NoticeAlarmView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// BindingContext must be a NoticeAlarmViewModel, or the cast below throws before the view
        /// hides.
        /// </summary>
        private void YesButton_Clicked(object sender, EventArgs e)
        {
            ((Model.Controls.NoticeAlarmViewModel)BindingContext).AlarmData.Notice();
            IsVisible = false;
        }

        private void NoButton_Clicked(object sender, EventArgs e)
        {
            IsVisible = false;
        }
    }
}
