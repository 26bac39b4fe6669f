/*
 * Holds the login fields that LoginAsync serializes as its JSON request body.
 */
namespace API.Mobile.CT3.Model
{
    public class ApiLoginModel
    {
        public string Username { get; set; }
        public string Password { get; set; }

        public bool RememberMe { get; set; }
    }
}
