/*
 * A reusable view that shows a collection view other code in the assembly can reach, and that
 * hides itself when its button is clicked.
 */
namespace API.Mobile.CT3.AppScreens.Controls
{
	using System;
	using Xamarin.Forms;
	using Xamarin.Forms.Xaml;
	using System.CodeDom.Compiler;

	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class RuntimeDetailsView: ContentView
    {
	    public RuntimeDetailsView()
	    {
		    InitializeComponent();
	    }

		internal CollectionView RuntimeView { get { return RuntimeCollectionView; } }

		private void Button_Clicked(object sender , EventArgs e)
		{
			// This hides the whole view, not just the button.
			IsVisible = false;
		}
    }
}
