/*
 * Holds the registration fields that RegisterUser serializes as JSON; MobileServerGuid is a plain
 * string, so it is sent exactly as given.
 */
namespace API.Mobile.CT3.Model
{
    public class RegisterViewModel
    {
        public RegisterViewModel()
        {

        }
        public string Email { get; set; }

        public string Username { get; set; }
        public string Name { get; set; }

        public string Password { get; set; }

        public string ConfirmPassword { get; set; }

        public string MobileServerGuid { get; set; }

        public string Role { get; set; }

    }
}
