/*
 * Curves menu page that subscribes to App.CurvesMainData only while visible and opens the page
 * type named by the tapped list cell. For the run-for clock cell, a CT2 model opens the CT2
 * variant page instead.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using API.Mobile.CT3.Model.Curves;

namespace API.Mobile.CT3
{
  public partial class CurvesMain : BasePage
  {
    public CurvesMain()
    {
      this.InitializeComponent();

      this.HouseSelector.BaseDataModels.Add(App.CurvesMainData);
      this.HouseSelectorView = this.HouseSelector;
      this.DisconnectedView = this.DisconnectView;
      this.CurvesMainListView.ItemSelected += this.OnItemSelected;

      App.CurvesMainData.HeadingText = Resx.AppResources.Curves_MainScreen_Title;
    }

    protected override void OnAppearing()
    {
      // Subscribes on every appearance and unsubscribes on every disappearance, so returning from
      // a pushed page resumes live data.
      App.CurvesMainData.Subscribe().ConfigureAwait(false);
      this.BindingContext = App.CurvesMainData;
      base.OnAppearing();
    }

    protected override void OnDisappearing()
    {
      App.CurvesMainData.Unsubscribe().ConfigureAwait(false);
      base.OnDisappearing();
    }

    private async void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
    {
      // Resetting SelectedItem at the end raises this event again with null, and this check skips
      // that second call.
      if (this.CurvesMainListView.SelectedItem != null)
      {
        CurvesCellItem curvesCellItem = e.SelectedItem as CurvesCellItem;
        if (curvesCellItem.TargetType == typeof(CurvesRunForClock))
        {
          // Figure out which page we'll need
          if (App.CurvesMainData.IsCT2)
          {
            await Navigation.PushAsync((Page)Activator.CreateInstance(typeof(CurvesCT2RunForClock)));
          }
          else
          {
            await Navigation.PushAsync((Page)Activator.CreateInstance(curvesCellItem.TargetType));
          }
        }
        else
        {
          await Navigation.PushAsync((Page)Activator.CreateInstance(curvesCellItem.TargetType));
        }
      }

      // Clearing the selection lets the same cell open its page again on the next tap.
      this.CurvesMainListView.SelectedItem = null;
    }
  }
}
