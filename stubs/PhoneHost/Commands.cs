// Part of the phone host (stands in for the phone and its renderer): the touches. Each typed command does what the
// phone does when a user touches the screen or its keys, on the main thread.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Xamarin.Forms;

namespace PhoneHost
{
    /// <summary>A command that cannot be carried out on the screen as it is; the screen is printed after it.</summary>
    public sealed class CommandException : Exception
    {
        public CommandException(string message) : base(message)
        {
        }
    }

    public sealed partial class Phone
    {
        bool asleep;
        List<Shown> touched;

        public const string Help =
            "Commands: show | tap WHAT | type WHAT TEXT | enter WHAT TEXT (type, then the return key) | toggle WHAT | " +
            "pick WHAT ITEM | menu ITEM | answer BUTTON | back | sleep | resume | quit. WHAT is an x:Name or the shown " +
            "text; quote words with spaces: type AuthServerUsername \"j doe\".";

        void Run(string command)
        {
            var words = Split(command);
            if (words.Count == 0)
                return;
            var verb = words[0].ToLowerInvariant();
            if (asleep && verb != "show" && verb != "resume")
                throw new CommandException("The app is in the background: resume it first.");
            switch (verb)
            {
                case "show":
                    return;
                case "tap":
                    Tap(Find(Arg(words, 1)));
                    return;
                case "type":
                case "enter":
                    Type(Find(Arg(words, 1)).Element, Arg(words, 2), verb == "enter");
                    return;
                case "toggle":
                    Toggle(Find(Arg(words, 1)).Element);
                    return;
                case "pick":
                    Pick(Find(Arg(words, 1)).Element, Arg(words, 2));
                    return;
                case "menu":
                    Menu(Arg(words, 1));
                    return;
                case "answer":
                    Answer(Arg(words, 1));
                    return;
                case "back":
                    Back();
                    return;
                case "sleep":
                    asleep = true;
                    app.SendSleep();
                    return;
                case "resume":
                    asleep = false;
                    app.SendResume();
                    return;
                default:
                    throw new CommandException(Help);
            }
        }

        static string Arg(List<string> words, int index) =>
            index < words.Count ? words[index] : throw new CommandException("'" + words[0] + "' needs more words. " + Help);

        static List<string> Split(string command)
        {
            var words = new List<string>();
            var word = new StringBuilder();
            var quoted = false;
            var any = false;
            foreach (var c in command.Trim())
            {
                if (c == '"')
                {
                    quoted = !quoted;
                    any = true;
                }
                else if (char.IsWhiteSpace(c) && !quoted)
                {
                    if (any)
                        words.Add(word.ToString());
                    word.Clear();
                    any = false;
                }
                else
                {
                    word.Append(c);
                    any = true;
                }
            }
            if (any)
                words.Add(word.ToString());
            return words;
        }

        static string Plain(string text) => text?.Trim('"', '[', ']');

        // The first thing on the screen with that x:Name, else the first that shows that text.
        Shown Find(string what)
        {
            var page = Current() ?? throw new CommandException("No page is shown.");
            var lines = touched = screen.Read(page);
            var toolbar = Chain().SelectMany(p => p.ToolbarItems).Select(t => new Shown { Element = t, Kind = "Toolbar", Text = t.Text });
            return lines.FirstOrDefault(l => l.Name == what)
                ?? lines.Concat(toolbar).FirstOrDefault(l => Plain(l.Text) == what)
                ?? throw new CommandException("Nothing named or showing \"" + what + "\" is on the screen.");
        }

        void Tap(Shown shown)
        {
            if (shown.Element is ToolbarItem toolbarItem)
            {
                ((IMenuItemController)toolbarItem).Activate();
                return;
            }
            if (shown.List != null)
            {
                TapRow(shown);
                return;
            }
            if (shown.Items != null)
            {
                Select(shown.Items, shown.Item);
                return;
            }
            // A touch goes to the innermost element that handles it.
            for (var e = shown.Element; e != null; e = e.Parent)
            {
                // On the phone a touch on a disabled element is simply lost; here it stops the
                // command with an error, which is printed above the screen.
                if (e is VisualElement visual && !visual.IsEnabled)
                    throw new CommandException((shown.Name ?? shown.Text) + " is disabled.");
                switch (e)
                {
                    case Button button:
                        ((IButtonController)button).SendPressed();
                        ((IButtonController)button).SendReleased();
                        ((IButtonController)button).SendClicked();
                        return;
                    case ImageButton imageButton:
                        imageButton.SendPressed();
                        imageButton.SendReleased();
                        imageButton.SendClicked();
                        return;
                }
                if (e is View view)
                {
                    var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().Where(t => t.NumberOfTapsRequired == 1).ToList();
                    if (taps.Count > 0)
                    {
                        foreach (var tap in taps)
                            tap.SendTapped(view);
                        return;
                    }
                    if (view.Parent is ItemsView items)
                    {
                        Select(items, view.BindingContext);
                        return;
                    }
                }
                if (e is Cell cell && cell.Parent is ListView)
                {
                    TapRow(touched.First(l => l.Element == cell));
                    return;
                }
                if (e is Cell tableCell && TableOf(tableCell) is ITableViewController table)
                {
                    // A TableView's cell: the renderer tells the table's model, which raises the cell's Tapped
                    table.Model.RowSelected(tableCell);
                    return;
                }
            }
            // On the phone a touch that nothing handles is silently ignored; here it is reported
            // as a command error instead.
            throw new CommandException("Tapping " + (shown.Name ?? shown.Text) + " does nothing.");
        }

        static TableView TableOf(Element element)
        {
            while (element != null && !(element is TableView))
                element = element.Parent;
            return (TableView)element;
        }

        static void TapRow(Shown row)
        {
            if (!row.List.IsEnabled)
                throw new CommandException("The list is disabled.");
            if (row.Group >= 0)
                row.List.NotifyRowTapped(row.Group, row.Index, (Cell)row.Element);
            else
                row.List.NotifyRowTapped(row.Index, (Cell)row.Element);
        }

        static void Select(ItemsView view, object item)
        {
            // A carousel's item is reached by swiping to it.
            if (view is CarouselView carousel)
            {
                carousel.CurrentItem = item;
                carousel.Position = view.ItemsSource.Cast<object>().ToList().IndexOf(item);
                return;
            }
            var items = view as SelectableItemsView ?? throw new CommandException("Tapping that row does nothing.");
            switch (items.SelectionMode)
            {
                case SelectionMode.Single:
                    items.SelectedItem = item;
                    break;
                case SelectionMode.Multiple:
                    if (items.SelectedItems.Contains(item))
                        items.SelectedItems.Remove(item);
                    else
                        items.SelectedItems.Add(item);
                    break;
                default:
                    throw new CommandException("Tapping that row does nothing.");
            }
        }

        static void Focus(VisualElement element, bool focused) =>
            ((IVisualElementController)element).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, focused);

        // As a keyboard does: focus, the old text selected and replaced, one TextChanged per key, the return key
        // (Completed) when asked, then the field left (Unfocused).
        static void Type(Element element, string text, bool enter)
        {
            if (element is EntryCell cell)
            {
                // The cell's text is set in one step, with no focus and no per-key text change,
                // unlike a field typed into on the phone, whose renderer updates the text on each
                // key.
                cell.Text = text;
                if (enter)
                    cell.SendCompleted();
                return;
            }
            if (!(element is InputView input))
                throw new CommandException("That is not a text field.");
            if (!input.IsEnabled || input.IsReadOnly)
                throw new CommandException("That field cannot be typed into.");
            Focus(input, true);
            if (!string.IsNullOrEmpty(input.Text))
                input.Text = "";
            var max = input.MaxLength >= 0 ? Math.Min(input.MaxLength, text.Length) : text.Length;
            for (var i = 1; i <= max; i++)
                input.Text = text.Substring(0, i);
            if (enter)
            {
                switch (input)
                {
                    case Entry entry:
                        entry.SendCompleted();
                        break;
                    // On Android the return key puts a new line into an Editor, and its Completed
                    // comes only when it loses focus; here "enter" raises Completed at once and
                    // types no new line.
                    case Editor editor:
                        editor.SendCompleted();
                        break;
                    case SearchBar search:
                        search.OnSearchButtonPressed();
                        break;
                }
            }
            Focus(input, false);
        }

        static void Toggle(Element element)
        {
            if (element is VisualElement visual && !visual.IsEnabled)
                throw new CommandException("That switch is disabled.");
            switch (element)
            {
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case CheckBox check:
                    check.IsChecked = !check.IsChecked;
                    break;
                case SwitchCell cell:
                    cell.On = !cell.On;
                    break;
                default:
                    throw new CommandException("That is not a switch.");
            }
        }

        static void Pick(Element element, string item)
        {
            if (!(element is Picker picker) || !picker.IsEnabled)
                throw new CommandException("That is not a picker that can be used.");
            var index = picker.Items.IndexOf(item);
            if (index < 0)
                throw new CommandException("The picker has no item \"" + item + "\".");
            Focus(picker, true);
            picker.SelectedIndex = index;
            Focus(picker, false);
        }

        void Menu(string item)
        {
            var flyout = Flyout() ?? throw new CommandException("This page has no menu.");
            flyout.IsPresented = true;
            touched = screen.Read(flyout.Flyout);
            Tap(touched.FirstOrDefault(l => Plain(l.Text) == item) ?? throw new CommandException("The menu has no \"" + item + "\"."));
        }

        void Answer(string button)
        {
            var dialog = dialogs.LastOrDefault() ?? throw new CommandException("No alert is open.");
            if (!dialog.Buttons.Contains(button))
                throw new CommandException("The alert has no button \"" + button + "\".");
            dialogs.Remove(dialog);
            dialog.Answer(button);
        }

        // The phone's back key: it closes an open alert, else goes back a page (a modal page first).
        void Back()
        {
            var dialog = dialogs.LastOrDefault();
            if (dialog != null)
            {
                dialogs.Remove(dialog);
                dialog.Answer(dialog.Cancel);
                return;
            }
            var modal = app.MainPage.Navigation.ModalStack;
            if (modal.Count > 0)
            {
                if (!modal[modal.Count - 1].SendBackButtonPressed())
                    app.MainPage.Navigation.PopModalAsync();
                return;
            }
            // On Android, a back key that the root page does not handle sends the app to the
            // background; here it only reports that there is nowhere to go back to.
            if (!app.MainPage.SendBackButtonPressed())
                throw new CommandException("There is no page to go back to.");
        }
    }
}
