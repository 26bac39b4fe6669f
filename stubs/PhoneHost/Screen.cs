// Part of the phone host (stands in for the phone and its renderer): what the phone's screen shows of a page, as text
// lines — each visible element in order, with its x:Name where it has one and its text or value. The same lines are
// what a typed command can touch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace PhoneHost
{
    /// <summary>One thing shown on the screen: a line of text, and what a tap on it reaches.</summary>
    public sealed class Shown
    {
        public Element Element;
        public string Kind;
        public string Name;
        public string Text;
        public string Value;
        public int Depth;
        public ListView List;
        public int Group = -1;
        public int Index = -1;
        public ItemsView Items;
        public object Item;

        public override string ToString()
        {
            var line = new string(' ', 2 * Depth) + Kind;
            if (Name != null)
                line += " " + Name;
            if (Text != null)
                line += ": " + Text;
            if (Value != null)
                line += " " + Value;
            return line;
        }
    }

    public sealed class Screen
    {
        static readonly FieldInfo NamesOf = typeof(NameScope).GetField("_values", BindingFlags.Instance | BindingFlags.NonPublic);

        // Views made from an item template, kept per item as a renderer keeps its cells.
        readonly ConditionalWeakTable<ItemsView, Dictionary<object, View>> realized =
            new ConditionalWeakTable<ItemsView, Dictionary<object, View>>();
        readonly ConditionalWeakTable<CarouselView, object> followed = new ConditionalWeakTable<CarouselView, object>();
        readonly Dictionary<object, string> names = new Dictionary<object, string>(ReferenceEqualityComparer.Instance);
        List<Shown> lines;

        /// <summary>The lines of a page's content.</summary>
        public List<Shown> Read(Element root)
        {
            lines = new List<Shown>();
            names.Clear();
            Walk(root, 0);
            return lines;
        }

        Shown Add(Element e, string kind, string text, int depth, string value = null)
        {
            var shown = new Shown { Element = e, Kind = kind, Name = NameOf(e), Text = text, Value = value, Depth = depth };
            lines.Add(shown);
            return shown;
        }

        string NameOf(object e)
        {
            if (e is BindableObject b && NameScope.GetNameScope(b) is NameScope scope)
                foreach (DictionaryEntry entry in (IDictionary)NamesOf.GetValue(scope))
                    names[entry.Key] = (string)entry.Value;
            return e != null && names.TryGetValue(e, out var name) ? name : null;
        }

        // One line per element: a line break in a text shows as \n.
        static string Quote(string text) => "\"" + (text ?? "").Replace("\r\n", "\\n").Replace("\n", "\\n") + "\"";

        void Walk(Element e, int depth)
        {
            if (e == null)
                return;
            NameOf(e);
            if (e is VisualElement visual && !visual.IsVisible)
                return;
            var disabled = e is VisualElement v && !v.IsEnabled ? "(disabled)" : null;
            switch (e)
            {
                case Label label:
                    var text = label.FormattedText != null ? label.FormattedText.ToString() : label.Text;
                    if (!string.IsNullOrEmpty(text) || NameOf(label) != null)
                        Add(label, "Label", Quote(text), depth);
                    break;
                case Entry entry:
                    Add(entry, "Entry", Quote(entry.IsPassword ? new string('•', (entry.Text ?? "").Length) : entry.Text), depth,
                        string.IsNullOrEmpty(entry.Text) && !string.IsNullOrEmpty(entry.Placeholder) ? "(" + entry.Placeholder + ")" : disabled);
                    break;
                case Editor editor:
                    Add(editor, "Editor", Quote(editor.Text), depth, disabled);
                    break;
                case SearchBar search:
                    Add(search, "SearchBar", Quote(search.Text), depth, disabled);
                    break;
                case Button button:
                    Add(button, "Button", "[" + button.Text + "]", depth, disabled);
                    break;
                case ImageButton imageButton:
                    Add(imageButton, "ImageButton", null, depth, SourceOf(imageButton.Source) + disabled);
                    break;
                case Switch toggle:
                    Add(toggle, "Switch", toggle.IsToggled ? "on" : "off", depth, disabled);
                    break;
                case CheckBox check:
                    Add(check, "CheckBox", check.IsChecked ? "checked" : "unchecked", depth, disabled);
                    break;
                case Picker picker:
                    // On the phone a picker shows only its selected item until it is tapped; here
                    // the line also lists every choice in order, joined by " | ", after the
                    // selected one.
                    var choices = Enumerable.Range(0, picker.Items.Count).Select(i => picker.Items[i]);
                    Add(picker, "Picker", Quote(picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : ""),
                        depth, "(" + string.Join(" | ", choices) + ")" + (disabled == null ? "" : " " + disabled));
                    break;
                case DatePicker date:
                    Add(date, "DatePicker", date.Date.ToString(date.Format), depth, disabled);
                    break;
                case TimePicker time:
                    Add(time, "TimePicker", DateTime.Today.Add(time.Time).ToString(time.Format), depth, disabled);
                    break;
                case Slider slider:
                    Add(slider, "Slider", slider.Value.ToString(), depth, disabled);
                    break;
                case Stepper stepper:
                    Add(stepper, "Stepper", stepper.Value.ToString(), depth, disabled);
                    break;
                // The chart is not drawn: its line lists each series that has points, as its title
                // followed by that series' x,y pairs.
                case Steema.TeeChart.ChartView chart:
                    Add(chart, "Chart", null, depth, string.Join(" | ", (chart.Chart?.Series ?? Enumerable.Empty<Steema.TeeChart.Styles.Series>()).Where(c => c.Count > 0).Select(c => c.Title + ": " + string.Join(" ", Enumerable.Range(0, c.Count).Select(i => c[i].X + "," + c[i].Y)))));
                    break;
                case ActivityIndicator busy:
                    if (busy.IsRunning)
                        Add(busy, "Busy", null, depth);
                    break;
                // Unlike the phone, which draws every visible image, an image gives a line here
                // only when it has an x:Name or a gesture recognizer.
                case Image image:
                    if (NameOf(image) != null || image.GestureRecognizers.Count > 0)
                        Add(image, "Image", null, depth, SourceOf(image.Source));
                    break;
                case ListView list:
                    WalkList(list, depth);
                    break;
                case ItemsView items:
                    WalkItems(items, depth);
                    break;
                case TableView table:
                    Add(table, "Table", null, depth);
                    foreach (var section in table.Root)
                    {
                        Add(table, "Section", Quote(section.Title), depth + 1);
                        foreach (var cell in section)
                            WalkCell(cell, depth + 2);
                    }
                    break;
                // A BoxView or IndicatorView gives no line, though on the phone the first draws a
                // coloured box and the second its indicator dots.
                case BoxView _:
                case IndicatorView _:
                    break;
                default:
                    var children = ((IElementController)e).LogicalChildren.ToList();
                    // A grid reads row by row, left to right.
                    if (e is Grid)
                        children = children.OrderBy(c => Grid.GetRow(c)).ThenBy(c => Grid.GetColumn(c)).ToList();
                    foreach (var child in children)
                        Walk(child, depth);
                    break;
            }
        }

        /// <summary>
        /// Only a file source is named; an image from a URI, a stream or another kind of source
        /// shows no source here.
        /// </summary>
        static string SourceOf(ImageSource source) => source is FileImageSource file ? "(" + file.File + ")" : null;

        void WalkList(ListView list, int depth)
        {
            Add(list, "List", null, depth);
            Walk(list.HeaderElement, depth + 1);
            var templated = (ITemplatedItemsList<Cell>)list.TemplatedItems;
            if (list.IsGroupingEnabled)
            {
                // Every row of every group is read, not only those a phone would have on screen,
                // so a long list shows in full without scrolling.
                for (var g = 0; g < templated.Count; g++)
                {
                    var group = templated.GetGroup(g);
                    if (group.HeaderContent != null)
                        WalkCell(group.HeaderContent, depth + 1);
                    for (var i = 0; i < group.Count; i++)
                        Row(WalkCell(group[i], depth + 1), list, g, i);
                }
            }
            else
            {
                for (var i = 0; i < templated.Count; i++)
                    Row(WalkCell(templated[i], depth + 1), list, -1, i);
            }
            Walk(list.FooterElement, depth + 1);
        }

        static void Row(Shown row, ListView list, int group, int index)
        {
            row.List = list;
            row.Group = group;
            row.Index = index;
        }

        Shown WalkCell(Cell cell, int depth)
        {
            switch (cell)
            {
                case TextCell text:
                    return Add(cell, "Row", Quote(text.Text), depth, string.IsNullOrEmpty(text.Detail) ? null : Quote(text.Detail));
                case SwitchCell toggle:
                    return Add(cell, "Row", Quote(toggle.Text), depth, toggle.On ? "on" : "off");
                case EntryCell entry:
                    return Add(cell, "Row", Quote(entry.Label), depth, Quote(entry.Text));
                default:
                    var row = Add(cell, "Row", null, depth);
                    var start = lines.Count;
                    if (cell is ViewCell view)
                        Walk(view.View, depth + 1);
                    row.Text = Quote(string.Join(" | ", lines.Skip(start).Where(l => l.Text != null).Select(l => l.Text.Trim('"'))));
                    return row;
            }
        }

        void WalkItems(ItemsView items, int depth)
        {
            var carousel = items as CarouselView;
            var structured = items as StructuredItemsView;
            Add(items, carousel != null ? "Carousel" : "List", null, depth);
            if (structured != null)
                WalkHeader(items, structured.Header, structured.HeaderTemplate, depth + 1);
            var list = items.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            // As a renderer does once a carousel has its items: the item at its position becomes the current one.
            if (carousel != null && carousel.CurrentItem == null && carousel.Position >= 0 && carousel.Position < list.Count)
                carousel.CurrentItem = list[carousel.Position];
            // As a renderer does when the app moves a carousel: it scrolls there, and that item becomes the current one
            // before the carousel reports the new position.
            if (carousel != null && !followed.TryGetValue(carousel, out _))
            {
                followed.Add(carousel, null);
                carousel.PropertyChanged += (s, e) =>
                {
                    var now = carousel.ItemsSource?.Cast<object>().ToList();
                    if (e.PropertyName == CarouselView.PositionProperty.PropertyName && now != null && carousel.Position >= 0 && carousel.Position < now.Count)
                        carousel.CurrentItem = now[carousel.Position];
                };
            }
            if (list.Count == 0)
                WalkHeader(items, items.EmptyView, items.EmptyViewTemplate, depth + 1);
            // Each item gives a row, whereas the phone realizes views only for the items in view
            // and a carousel shows one item at a time; here the carousel's item at its position is
            // marked "(current)" instead.
            for (var i = 0; i < list.Count; i++)
            {
                var row = Add(items, "Row", null, depth + 1, carousel != null && carousel.Position == i ? "(current)" : null);
                row.Items = items;
                row.Item = list[i];
                row.Index = i;
                var start = lines.Count;
                var view = Realize(items, list[i]);
                if (view != null)
                    Walk(view, depth + 2);
                else
                    Add(items, "Label", Quote(list[i]?.ToString()), depth + 2);
                row.Element = (Element)view ?? items;
                row.Text = Quote(string.Join(" | ", lines.Skip(start).Where(l => l.Text != null).Select(l => l.Text.Trim('"'))));
            }
            if (structured != null)
                WalkHeader(items, structured.Footer, structured.FooterTemplate, depth + 1);
            // The views of items that left the list go, as a renderer recycles them.
            var keep = new List<object>(list) { items.EmptyView, structured?.Header, structured?.Footer };
            if (realized.TryGetValue(items, out var views))
                foreach (var gone in views.Keys.Where(k => !keep.Contains(k)).ToList())
                {
                    items.RemoveLogicalChild(views[gone]);
                    views.Remove(gone);
                }
        }

        void WalkHeader(ItemsView items, object content, DataTemplate template, int depth)
        {
            if (content is View view)
                Walk(view, depth);
            else if (template != null && content != null)
                Walk(Realize(items, content, template), depth);
            else if (content != null)
                Add(items, "Label", Quote(content.ToString()), depth);
        }

        View Realize(ItemsView items, object item, DataTemplate template = null)
        {
            template = template ?? items.ItemTemplate;
            if (template == null || item == null)
                return null;
            var views = realized.GetOrCreateValue(items);
            if (!views.TryGetValue(item, out var view))
            {
                if (template is DataTemplateSelector selector)
                    template = selector.SelectTemplate(item, items);
                view = template.CreateContent() as View;
                if (view == null)
                    return null;
                view.BindingContext = item;
                items.AddLogicalChild(view);
                views[item] = view;
            }
            return view;
        }
    }
}
