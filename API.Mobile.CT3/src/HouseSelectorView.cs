/*
 * Builds a grid listing each gateway in App.GatewayModel, each followed by one row per house it
 * holds. A connected and a not-connected icon share a cell, and their visibility follows bound
 * flags. The grid is built once in the constructor and rebuilt on the main thread whenever the
 * shared model reports a house added or removed. Tapping a house asks the model to make it the
 * current house, and the view hides itself when that succeeds.
 */
using API.Mobile.CT3.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3
{
  [XamlCompilation(XamlCompilationOptions.Compile)]
  public partial class HouseSelectorView : ContentView
  {
    public const string ID = "HouseList";
    /// <summary>
    /// Handed unchanged to ChangeCurrentHouse on every house tap; it starts as an empty list.
    /// </summary>
    public IList<BaseModel> BaseDataModels { get; set; } = new List<BaseModel>();
    public HouseSelectorView()
    {
      InitializeComponent();

      SetHouseData();
      // The subscription comes after the first build, so only later add or remove events cause a
      // rebuild.
      App.GatewayModel.GatewayListChanged += GatewayModel_GatewayListChanged;
      BackgroundColor = Color.Transparent;
    }

    private void GatewayModel_GatewayListChanged(object sender, GatewayListChangedEventArgs e)
    {
      if (e.ChangeType == GatewayListChangeType.AddHouse || e.ChangeType == GatewayListChangeType.RemoveHouse)
      {
        Logging.LogMsg("GatewayModel_GatewayListChanged");
        // The rebuild changes Grid children, which must be done on the UI thread, so it is posted
        // there instead of running on the thread that raised the event.
        Device.BeginInvokeOnMainThread(() => { SetHouseData(); });
      }
    }


    public void SetHouseData()
    {
      Logging.LogMsg("SetHouseData Start");

      // Clearing both children and row definitions lets the method run repeatedly without stacking
      // duplicate rows.
      MainGrid.Children.Clear();
      MainGrid.RowDefinitions.Clear();

      // j counts grid rows across all gateways and houses, while i indexes only gateways; e.g. two
      // gateways with 3 and 1 houses fill rows 0-3 for the first and rows 4-5 for the second.
      int j = 0;
      for (int i = 0; i < App.GatewayModel.GatewayList.Count; i++)
      {
        Gateway gateway = App.GatewayModel.GatewayList[i];
        Logging.LogMsg("Gateway {0}: {1},{2}", i, gateway.GatewayName, gateway.Address);
        // Gateway rows are 60 high and house rows 40; buttons go in column 1 and status icons in
        // column 2.
        MainGrid.RowDefinitions.Add(new RowDefinition() { Height = 60 });
        Button button = new Button()
        {
          TextColor = Color.White,
          FontSize = 20,
          BackgroundColor = Color.Gray,
          CornerRadius = 10,
          BorderWidth = 5,
        };

        button.SetBinding(Button.TextProperty, "GatewayName");
        button.BindingContext = gateway;

        Image image1 = new Image()
        {
          Aspect = Aspect.AspectFit,
          Source = "Connected.png",
          IsVisible = true
        };
        image1.SetBinding(Image.IsVisibleProperty, "IsConnected");
        image1.BindingContext = gateway;

        Image image2 = new Image()
        {
          Aspect = Aspect.AspectFit,
          Source = "NotConnected.png",
          IsVisible = true
        };
        image2.SetBinding(Image.IsVisibleProperty, "IsNotConnected");
        image2.BindingContext = gateway;

        MainGrid.Children.Add(button, 1, j);
        MainGrid.Children.Add(image1, 2, j);
        // Both icons sit in the same cell, and the IsConnected and IsNotConnected bindings decide
        // which one shows.
        MainGrid.Children.Add(image2, 2, j);
        j++;

        foreach (House house in gateway.Houses.Values)
        {
          Logging.LogMsg("House {0}: {1},{2},{3}", house.Index, house.Name, house.IP, house.IsConnected);
          MainGrid.RowDefinitions.Add(new RowDefinition() { Height = 40 });
          Button button1 = new Button()
          {
            TextColor = Color.White,
            FontSize = 14,
            BackgroundColor = Color.Gray,
            CornerRadius = 10,
            BorderWidth = 5,
          };
          button1.BorderColor = Color.Transparent;
          // The house button's border colour is derived from IsCurrentHouse through
          // SelectedToColor, which marks the current house.
          button1.SetBinding(Button.BorderColorProperty, new Binding("IsCurrentHouse", BindingMode.Default, new SelectedToColor()));

          button1.SetBinding(Button.TextProperty, "FullHouseName");
          button1.BindingContext = house;

          Image image3 = new Image()
          {
            Aspect = Aspect.AspectFit,
            Source = "Connected.png",
            IsVisible = true
          };
          image3.SetBinding(Image.IsVisibleProperty, "IsConnected");
          image3.BindingContext = house;

          Image image4 = new Image()
          {
            Aspect = Aspect.AspectFit,
            Source = "NotConnected.png",
            IsVisible = true
          };
          image4.SetBinding(Image.IsVisibleProperty, "IsNotConnected");
          image4.BindingContext = house;

          MainGrid.Children.Add(button1, 1, j);
          MainGrid.Children.Add(image3, 2, j);
          MainGrid.Children.Add(image4, 2, j);
          j++;
          // Only house buttons get a click handler, so pressing a gateway button does nothing.
          button1.Clicked += Button_Clicked;
        }
      }
      Logging.LogMsg("SetHouseData End");
    }

    private async void Button_Clicked(object sender, EventArgs e)
    {
      // Any exception here is caught and dropped, which leaves the view visible and unchanged.
      try
      {
        Button button = sender as Button;
        House house = button.BindingContext as House;

        if (house != null)
        {
          // The view hides only when the model reports that the switch succeeded; a false result
          // keeps the list on screen.
          if (await App.GatewayModel.ChangeCurrentHouse(house, BaseDataModels))
          {
            IsVisible = false;
          }
        }
      }
      catch { }
    }
  }
}
