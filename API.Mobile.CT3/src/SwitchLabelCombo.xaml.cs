/*
 * Pairs a Switch with a white 20-point Label and lays both out in a one-row Grid on request. The
 * controls are created once in the constructor, so the grid, SetSwitch, GetSwitchState and
 * SetLabel all act on the same two instances.
 */
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public class SwitchLabelCombo
    {
        private readonly string labelText;
        private readonly Label switchLabel;
        private readonly Switch toggleSwitch;

        public SwitchLabelCombo(string _labelText)
        {
            labelText = _labelText;
            switchLabel = new Label();
            toggleSwitch = new Switch();
        }

        public Grid AddSwitchGrid()
        {
            // Grid to put all of this stuff in.
            Grid currentGrid = new Grid();
            // One 40-unit row: the switch sits in a fixed 80-unit first column, and the label
            // fills the remaining width in the second.
            currentGrid.RowDefinitions.Add(new RowDefinition { Height = 40 });
            currentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = 80 });
            currentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            currentGrid.Children.Add(toggleSwitch, 0, 0);
            switchLabel.FontSize = 20;
            // Resets the text to the constructor value, so text set earlier by SetLabel is
            // replaced when the grid is built.
            switchLabel.Text = labelText;
            switchLabel.TextColor = Color.White;
            currentGrid.Children.Add(switchLabel, 1, 0);

            return currentGrid;
        }

        public void SetSwitch(bool bToggled)
        {
            toggleSwitch.IsToggled = bToggled;
        }

        public bool GetSwitchState()
        {
            return toggleSwitch.IsToggled;
        }

        public void SetLabel(string labelText)
        {
            switchLabel.Text = labelText;
        }
    }
}
