/*
 * Records one access of a mobile server by an application user.
 */
using System;

namespace API.Mobile.CT3.Model
{
    public class MobileServerAccessedEvent
    {
        public int Id { get; set; }
        public DateTime DateAccessed { get; set; }
        public string ApplicationUserId { get; set; }

        public int MobileServerId { get; set; }
    }
}
