/*
 * Starts the app under the phone host with the gateway address passed in as an environment
 * variable. It checks the sign-in screen's fields and that Login becomes enabled once a username
 * and password are typed. It then checks that resuming after a short sleep keeps the typed
 * username, while resuming after a longer one shows a fresh sign-in screen.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Xunit;

namespace API.Mobile.CT3.Tests.Host
{
    public class StartTests
    {
        [Fact]
        public void TheAppStartsOnTheSignInScreenWithItsFieldsAndReturnsToItAfterALongSleep()
        {
            // The using block disposes the run at the end; the IpAddress1 assertion below expects
            // the address entry to be filled from CT3_GATEWAY_ADDRESS.
            using (var phone = new PhoneRun(new Dictionary<string, string> { ["CT3_GATEWAY_ADDRESS"] = "127.0.0.1" }))
            {
                var screen = phone.Screen;
                Assert.StartsWith("== Login ==", screen);
                Assert.Contains("Entry IpAddress1: \"127.0.0.1\"", screen);
                Assert.Contains("Entry AuthServerUsername: \"\" (Username)", screen);
                Assert.Contains("Entry AuthServerPassword: \"\" (Password)", screen);
                Assert.Contains("Switch PINNumberSwitch: off", screen);
                Assert.Contains("Button login: [Login] (disabled)", screen);
                Assert.Contains("Button Register: [Register]", screen);
                // With the PIN switch off, no PIN entry is on the screen.
                Assert.DoesNotContain("PINCodeEntry", screen);

                phone.Do("type AuthServerUsername farmer");
                // Carriage returns are removed so "\n" matches on any line ending; the "\n"
                // straight after "[Login]" means the "(disabled)" suffix is gone.
                Assert.Contains("Button login: [Login]\n", phone.Do("type AuthServerPassword secret").Replace("\r", ""));

                // Back within 20 s the app stays where it was; after more than 20 s (the app reads the clock) it
                // shows a new sign-in screen.
                phone.Do("sleep");
                Assert.Contains("Entry AuthServerUsername: \"farmer\"", phone.Do("resume"));
                phone.Do("sleep");
                // Twenty-one seconds passes the 20 s limit by one, so this test takes at least
                // that long in real time.
                Thread.Sleep(TimeSpan.FromSeconds(21));
                screen = phone.Do("resume");
                Assert.StartsWith("== Login ==", screen);
                Assert.Contains("Entry IpAddress1: \"127.0.0.1\"", screen);
                Assert.Contains("Entry AuthServerUsername: \"\" (Username)", screen);
            }
        }
    }
}
