/*
 * Lists every gateway and its houses in a grid, one row per gateway followed by one row per house,
 * with each button and status image data-bound to its model object. The list is built once at
 * construction and rebuilt on the main thread whenever the shared App.GatewayModel reports a house
 * being added or removed. Tapping a gateway row hands that gateway to the FarmConditions page
 * shown in the OverviewMainPage detail area, switching to that page first when
 * OverviewHouseManagement is showing. Tapping a house asks the gateway model to make it current
 * and, only on success, hides the view and replaces the application's main page.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using API.Mobile.CT3.Model;

namespace API.Mobile.CT3
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OverviewHouseSelectorView : ContentView
    {
        public const string ID = "HouseList";

        /// <summary>
        /// Passed unchanged to ChangeCurrentHouse when a house is chosen; the constructor starts it
        /// as an empty list, and the public setter lets a caller replace it.
        /// </summary>
        public IList<BaseModel> BaseDataModels { get; set; }

        public OverviewHouseSelectorView()
        {
            BaseDataModels = new List<BaseModel>();
            InitializeComponent();
            // Fills the grid from the current gateway list; after this, only the list-changed
            // event below triggers a rebuild.
            SetHouseData();
            // The handler stays attached to the shared GatewayModel until a house selection
            // replaces the main page, where it is removed before the page is discarded.
            App.GatewayModel.GatewayListChanged += GatewayModel_GatewayListChanged;
            BackgroundColor = Color.Transparent;
        }

        private void GatewayModel_GatewayListChanged(object sender, GatewayListChangedEventArgs e)
        {
            // Only house additions and removals rebuild the grid; other change types are ignored
            // here, and name or connection changes reach the screen through the bindings instead.
            if (e.ChangeType == GatewayListChangeType.AddHouse || e.ChangeType == GatewayListChangeType.RemoveHouse)
            {
                Logging.LogMsg("GatewayModel_GatewayListChanged");
                // The rebuild is queued to the main thread because it clears and re-adds the
                // grid's children and row definitions.
                Device.BeginInvokeOnMainThread(() =>
                SetHouseData()
                );
            }
        }

        /// <summary>
        /// This adds the gateways and houses to gui
        /// </summary>
        public void SetHouseData()
        {
            Logging.LogMsg("SetHouseData Start");
            MainGrid.Children.Clear();
            // Row definitions are cleared along with the children so each rebuild starts again at
            // row 0; otherwise the old rows would pile up below the new ones.
            MainGrid.RowDefinitions.Clear();
            // Running grid row shared by gateway and house rows; with two gateways holding 3 and 1
            // houses, the rows are 0 for the first gateway, 1 to 3 for its houses, 4 for the
            // second gateway and 5 for its house.
            int index = 0;

            for (int x = 0; x < App.GatewayModel.GatewayList.Count; x++)
            {
                // Get Gateway object
                var g = App.GatewayModel.GatewayList[x];
                Logging.LogMsg("Gateway {0}: {1},{2}", x, g.GatewayName, g.Address);


                // Add gateway button
                MainGrid.RowDefinitions.Add(new RowDefinition { Height = 60 });

                // Buttons go in column 1 and status images in column 2 of the current row; gateway
                // rows are 60 high and house rows 40.
                Button b = new Button
                {
                    TextColor = Color.White,
                    FontSize = 20,
                    BackgroundColor = Color.Gray,
                    CornerRadius = 10,
                    BorderWidth = 5,
                };
                b.Clicked += GatewayButton_Clicked;

                b.SetBinding(Button.TextProperty, new Binding("GatewayName"));
                b.BindingContext = g;

                Image img = new Image
                {
                    Aspect = Aspect.AspectFit,
                    Source = "Connected.png",
                    IsVisible = true
                };
                // Both status images share one cell, and each is shown only while its bound flag
                // (IsConnected or IsNotConnected) is true.
                img.SetBinding(Image.IsVisibleProperty, new Binding("IsConnected"));
                img.BindingContext = g;

                Image img2 = new Image
                {
                    Aspect = Aspect.AspectFit,
                    Source = "NotConnected.png",
                    IsVisible = true
                };
                img2.SetBinding(Image.IsVisibleProperty, new Binding("IsNotConnected"));
                img2.BindingContext = g;

                MainGrid.Children.Add(b, 1, index);
                MainGrid.Children.Add(img, 2, index);
                MainGrid.Children.Add(img2, 2, index);

                index++;

                // Add houses to grid
                foreach (var h in g.Houses.Values)
                {
                    Logging.LogMsg("House {0}: {1},{2},{3}", h.Index, h.Name, h.IP, h.IsConnected);

                    // Add row definition
                    MainGrid.RowDefinitions.Add(new RowDefinition { Height = 40});

                    // Create button
                    Button b2 = new Button
                    {
                        TextColor = Color.White,
                        FontSize = 14,
                        BackgroundColor = Color.Gray,
                        CornerRadius = 10,
                        BorderWidth = 5,
                    };
                    b2.BorderColor = Color.Transparent;
                    // The Transparent value set above applies only until the binding takes over
                    // once the house becomes the context; SelectedToColor turns IsCurrentHouse
                    // into the border colour.
                    b2.SetBinding(Button.BorderColorProperty, new Binding("IsCurrentHouse", converter: new SelectedToColor()));
                    b2.SetBinding(Button.TextProperty, new Binding("FullHouseName"));
                    b2.BindingContext = h;

                    // Create images
                    Image img3 = new Image
                    {
                        Aspect = Aspect.AspectFit,
                        Source = "Connected.png",
                        IsVisible = true
                    };
                    img3.SetBinding(Image.IsVisibleProperty, new Binding("IsConnected"));
                    img3.BindingContext = h;

                    Image img4 = new Image
                    {
                        Aspect = Aspect.AspectFit,
                        Source = "NotConnected.png",
                        IsVisible = true
                    };
                    img4.SetBinding(Image.IsVisibleProperty, new Binding("IsNotConnected"));
                    img4.BindingContext = h;

                    MainGrid.Children.Add(b2, 1, index);
                    MainGrid.Children.Add(img3, 2, index);
                    MainGrid.Children.Add(img4, 2, index);

                    index++;

                    b2.Clicked += Button_Clicked;
                }
            }

            Logging.LogMsg("SetHouseData End");
        }

        /// <summary>
        /// Does something only when the main page is an OverviewMainPage whose detail shows
        /// FarmConditions or OverviewHouseManagement; with any other page the tap is ignored and
        /// the view stays visible.
        /// </summary>
        private void GatewayButton_Clicked(object sender, EventArgs e)
        {
            // Select the gateway to use
            var mp = Application.Current.MainPage;
            Button btn = (Button)sender;
            var g = btn.BindingContext as Gateway;

            // Load the page of data
            var m = mp as OverviewMainPage;

            if (m != null)
            {
                var p= m.Detail as NavigationPage;
                var c = p.CurrentPage;
                if (c is AppScreens.FarmConditions fc)
                {
                    fc.SetCurrentGateway(g);
                    this.IsVisible = false;
                }
                else if (c is Overview.OverviewHouseManagement)
                {
                    m.SetDetailPage(typeof(AppScreens.FarmConditions));
                    // SetDetailPage replaces Detail with a new NavigationPage, so Detail is read
                    // again here to reach the newly created FarmConditions page.
                    var page = ((NavigationPage)m.Detail).CurrentPage;

                    ((AppScreens.FarmConditions)page).SetCurrentGateway(g);
                    this.IsVisible = false;
                }
            }
        }

        /// <summary>
        /// Any exception from the cast or from ChangeCurrentHouse is caught and dropped, so a
        /// failed switch leaves this view visible and the page unchanged.
        /// </summary>
        private async void Button_Clicked(object sender, EventArgs e)
        {
            try
            {
                // Select the house to use
                var btn = sender as Button;
                var house = btn.BindingContext as House;

                // A null binding context skips the call, and the view is replaced only when
                // ChangeCurrentHouse returns true.
                if (house != null && await App.GatewayModel.ChangeCurrentHouse(house, this.BaseDataModels))               
                {
                    this.IsVisible = false;

                    App.GatewayModel.GatewayListChanged -= GatewayModel_GatewayListChanged;
                    Application.Current.MainPage = new MainPage();
                }
            }
            catch
            {
            }

        }

    }

}
