using System;

namespace API.Mobile.CT3
{
    /// <summary>
    /// One row of the flyout menu: its text, its icon and the page it opens.
    /// </summary>
    public class MasterPageItem
    {
        public string Title { get; set; }

        public string IconSource { get; set; }

        public Type TargetType { get; set; }
    }
}
