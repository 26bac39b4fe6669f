/*
 * Builds a popover that lists 100 labelled switches, each in its own one-row grid. Each grid has a
 * fixed 80-unit column for the switch and a label column that takes the remaining width. The view
 * makes its background transparent, and Cancel hides it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
    public partial class ClocksRunEnabledEditorView : ContentView
    {
        public ClocksRunEnabledEditorView()
        {
            InitializeComponent();

            // ==================================================
            // Create Switches
            // ==================================================

            for (var i = 0; i < 100; i++)
            {
                var switch1 = new Switch();

                var field = new Grid();
                var row1 = new RowDefinition { Height = 40 };
                var col1 = new ColumnDefinition { Width = 80 };
                var col2 = new ColumnDefinition { Width = GridLength.Star };
                field.RowDefinitions.Add(row1);
                field.ColumnDefinitions.Add(col1);
                field.ColumnDefinitions.Add(col2);

                field.Children.Add(switch1, 0, 0);
                // Adding 1 makes the labels one-based, so loop index 0 is labelled "Switch 1" and
                // index 99 is labelled "Switch 100".
                field.Children.Add(new Label()
                {
                    Text = $"Switch {i + 1}"
                }, 1, 0);

                // Grids are appended in loop order, so each child's position in Switches matches
                // its zero-based loop index.
                Switches.Children.Add(field);
            }

            // ==========================
            // Finish the View components
            // ==========================

            // Force the background to transparent so we get a modal
            BackgroundColor = Color.Transparent;
        }

        private void SelectAll_Clicked(object sender, EventArgs e)
        {
        }

        private void SelectNone_Clicked(object sender, EventArgs e)
        {
        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            // Cancel only hides the view; the switches keep whatever states they had.
            IsVisible = false;
        }
    }
}
