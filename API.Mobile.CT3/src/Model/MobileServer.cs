/*
 * Describes one mobile server as exchanged with the authentication server: its name, addresses and
 * port, credentials, GUID, update timestamps, version and event lists. Json.NET builds it through
 * the attributed constructor, which matches JSON properties to parameters by name, while the
 * parameterless constructor gives a fresh instance with empty event lists.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace API.Mobile.CT3.Model
{
    public class MobileServer
    {
        public int Id { get; set; }
        public string MobileServerName { get; set; }
        public string MobileServerSoftwareVersion { get; set; }
        public int Port { get; set; }
        public string IpAddress { get; set; }
        public string Ipv6Address { get; set; }
        public string IpSTUNAddress { get; set; }
        public string LocalIpAddress { get; set; }
        public string ExtraExtra { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public Guid Guid { get; set; }
        public DateTime IpLastUpdatedDate { get; set; }
        public DateTime Ipv6UpdatedDate { get; set; }
        public DateTime IpSTUNLastUpdatedDate { get; set; }
        public DateTime LocalIpLastUpdatedDate { get; set; }
        public DateTime LastHeartbeatTime { get; set; }
        public string Version { get; set; }
        /// <summary>
        /// Not sent as a constructor parameter; it is derived from Version when the JSON
        /// constructor runs.
        /// </summary>
        public System.Version ParsedVersion { get; set; }
        public bool UseLegacyConnection { get; set; }

        public List<MobileServerUpdateEvent> MobileServerUpdateEvents { get; set; }
        public List<MobileServerAccessedEvent> MobileServerAccessedEvents { get; set; }


        /// <summary>
        /// Both event lists start empty rather than null, so items can be added without checks.
        /// </summary>
        public MobileServer()
        {
            MobileServerAccessedEvents = new List<MobileServerAccessedEvent>();
            MobileServerUpdateEvents = new List<MobileServerUpdateEvent>();
            this.Guid = new Guid();
        }

        /// <summary>
        /// The event lists are not parameters, so they stay null unless the JSON also carries them.
        /// Date fields missing from the JSON get DateTime.MinValue.
        /// </summary>
        [JsonConstructorAttribute]
        public MobileServer(int id, string mobileServerName, string mobileServerSoftwareVersion, int port, string ipAddress, string ipv6Address, string ipSTUNAddress, string localIpAddress, string extraExtra, string username, string password, Guid guid, DateTime ipLastUpdatedDate, DateTime ipv6UpdatedDate, DateTime ipSTUNLastUpdatedDate, DateTime localIpLastUpdatedDate, DateTime lastHeartbeatTime, string version, bool useLegacyConnection)
        {
            Id = id;
            MobileServerName = mobileServerName;
            MobileServerSoftwareVersion = mobileServerSoftwareVersion;
            Port = port;
            IpAddress = ipAddress;
            Ipv6Address = ipv6Address;
            IpSTUNAddress = ipSTUNAddress;
            LocalIpAddress = localIpAddress;
            ExtraExtra = extraExtra;
            Username = username;
            Password = password;
            Guid = guid;
            IpLastUpdatedDate = ipLastUpdatedDate;
            Ipv6UpdatedDate = ipv6UpdatedDate;
            IpSTUNLastUpdatedDate = ipSTUNLastUpdatedDate;
            LocalIpLastUpdatedDate = localIpLastUpdatedDate;
            LastHeartbeatTime = lastHeartbeatTime;
            Version = version;
            // Left null if version is null or not a dotted number such as "1.2.3", so a reply with a
            // bad Version still deserializes.
            System.Version parsedVersion;
            // TryParse needs two to four numeric parts, so "1.2" parses while a lone "7" also
            // leaves ParsedVersion null.
            ParsedVersion = System.Version.TryParse(version, out parsedVersion) ? parsedVersion : null;
            UseLegacyConnection = useLegacyConnection;
        }
    }
}
