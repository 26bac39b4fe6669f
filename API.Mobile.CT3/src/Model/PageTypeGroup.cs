/*
 * Groups list-view rows under a title, short name and subtitle; the static All property holds a
 * shared list of groups.
 */
using Valroza.CT3.UI.Application.Model;
using System.Collections.Generic;

namespace API.Mobile.CT3.Model
{
    public class PageTypeGroup : List<ListViewDataItemBase>
    {
        public string Title { get; set; }
        public string ShortName { get; set; }
        public string Subtitle { get; set; }

        public static IList<PageTypeGroup> All { get; set; }

        public PageTypeGroup(string title, string shortName) {
            Title = title;
            ShortName = shortName;
        }
    }
}
