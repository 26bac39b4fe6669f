/*
 * Event arguments carrying a LoginResult in a settable Result property.
 */
using System;

namespace API.Mobile.CT3
{
    public class LoginEventArgs : EventArgs
    {
        public LoginResult Result { get; set; }
    }
}
