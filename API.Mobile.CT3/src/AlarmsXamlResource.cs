// Alarms.xaml.cs keeps its own generated part, whose InitializeComponent loads the XAML with LoadFromXaml(this, typeof(Alarms)).
// Alarms.xaml has no x:Class (so XamlG generates no second part); this attribute tells LoadFromXaml which resource is Alarms'.
[assembly: Xamarin.Forms.Xaml.XamlResourceId("API.Mobile.CT3.src.Alarms.xaml", "src/Alarms.xaml", typeof(API.Mobile.CT3.Alarms))]
