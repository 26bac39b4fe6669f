/*
 * Describes a released update by id, version string and release date.
 */
using System;

namespace API.Mobile.CT3.Model
{
    public class Update
    {
        public int Id { get; set; }
        public string Version { get; set; }
        public DateTime DateOfRelease { get; set; }


    }
}
