/*
 * Holds the credentials, two IP addresses and the connection and display flags as plain settable
 * properties, with no validation or logic.
 */
namespace API.Mobile.CT3
{
    public class LoginData
    {
        public string Username { get; set; }

        public string Password { get; set; }

        public string IPAddress1 { get; set; }

        public string IPAddress2 { get; set; }

        public bool DirectConnection { get; set; }

        public bool ShowMode { get; set; }

        public bool ShowIP { get; set; }
    }
}
