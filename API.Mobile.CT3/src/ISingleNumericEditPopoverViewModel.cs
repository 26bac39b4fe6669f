using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    /// <summary>
    /// What SingleNumericEditorView needs from its view model, whatever the edited number's type.
    /// </summary>
    public interface ISingleNumericEditPopoverViewModel
    {
        string HeaderText { get; }

        string CurrentValueText { get; }

        /// <summary>
        /// The limits, boxed; the editor compares them with Convert.ToDouble.
        /// </summary>
        object MinValue { get; }

        object MaxValue { get; }

        bool AllowNegatives { get; }

        /// <summary>
        /// Parses the typed text into the value and sends it, to all controllers when sendToAll.
        /// </summary>
        Task SetValue(string value, bool sendToAll);
    }
}
