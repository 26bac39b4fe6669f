/*
 * Ties a mobile server to an Update and its date, holding each reference both as an id and as an
 * object.
 */
using System;

namespace API.Mobile.CT3.Model
{
    public class MobileServerUpdateEvent
    {
        public int Id { get; set; }
        public DateTime DateMobileServerUpdated { get; set; }

        public int MobileServerId { get; set; }
        public MobileServer MobileServer { get; set; }

        public int UpdateId { get; set; }
        public Update Update { get; set; }
    }
}
