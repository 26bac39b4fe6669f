/*
 * Builds a grid of numbered on/off switches, one for each output the bound view model reports,
 * four to a row, and writes each switch's state back into the model by its position. The switch
 * list and the model share one index order, which lets a toggle find its model slot. OK hands the
 * model's values to its SetValue call and hides the view. Cancel only hides it, so values already
 * changed by toggles stay in the model.
 */
using LanriLin.Communication.RelayClient;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace API.Mobile.CT3.App_Screens.Controls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class OutputSelectionView : ContentView
    {
        private OutputSelectionViewModel _model;

        /// <summary>
        /// Switches in the same order as the model's indexes, so IndexOf on a switch gives its
        /// model index.
        /// </summary>
        private List<Switch> _outputs;

        public OutputSelectionView()
        {
            this._outputs = new List<Switch>();
            InitializeComponent();
            this.BackgroundColor = Color.Transparent;
        }

        protected override void OnBindingContextChanged()
        {
            OutputSelectionViewModel model = this.BindingContext as OutputSelectionViewModel;

            // Any context that is not this view model is ignored, and the previous layout stays.
            if (model == null) return;

            this._model = model;
            // Clearing first keeps a rebind from stacking new switches and rows on top of the old
            // ones.
            this._outputs.Clear();
            this.OutputsGrid.Children.Clear();
            this.OutputsGrid.RowDefinitions.Clear();

            uint totalOutputs = model.TotalOutputs;
            // Integer division, for example 8 outputs give 2 rows of 45 units.
            uint totalRows = totalOutputs / 4;

            for (int i = 0; i < totalRows; i++) this.OutputsGrid.RowDefinitions.Add(new RowDefinition() { Height = 45 });

            for (int i = 0; i < totalOutputs; i++)
            {
                Label outputLbl = new Label()
                {
                    FontSize = Device.GetNamedSize(NamedSize.Large, typeof(Label)),
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    Text = (i + 1).ToString(),
                    TextColor = Color.White,
                    VerticalTextAlignment = TextAlignment.Center
                };

                Switch outputBtn = new Switch()
                {
                    HorizontalOptions = LayoutOptions.End,
                    IsToggled = this._model[i],
                    VerticalOptions = LayoutOptions.Center
                };

                outputBtn.Toggled += OutputSwitch_Toggled;

                this._outputs.Add(outputBtn);

                StackLayout layout = new StackLayout() { Orientation = StackOrientation.Horizontal };

                layout.Children.Add(outputLbl);
                layout.Children.Add(outputBtn);

                // Column is i % 4 and row is i / 4, so output 6 (i = 5) lands in column 1, row 1.
                this.OutputsGrid.Children.Add(layout, i % 4, i / 4);
            }

            base.OnBindingContextChanged();
        }

        private void OutputSwitch_Toggled(object sender, ToggledEventArgs e)
        {
            Switch changedSwith = sender as Switch;

            if (changedSwith == null) return;

            int index = this._outputs.IndexOf(changedSwith);

            // An index of -1 means the switch is not in the current list, so the model is left
            // unchanged.
            if (index != -1) this._model[index] = changedSwith.IsToggled;
        }

        private void OkButton_Clicked(object sender, EventArgs e)
        {
            this._model.SetValue();
            this.IsVisible = false;
        }

        private void CancelButton_Clicked(object sender, EventArgs e)
        {
            this.IsVisible = false;
        }

        private void SelectAllButton_Clicked(object sender, EventArgs e)
        {
            // Setting IsToggled raises Toggled whenever the value changes, so the handler above
            // copies each new value into the model.
            foreach (Switch outputSwitch in this._outputs) outputSwitch.IsToggled = true;
        }

        private void SelectNoneButton_Clicked(object sender, EventArgs e)
        {
            foreach (Switch outputSwitch in this._outputs) outputSwitch.IsToggled = false;
        }
    }
}
