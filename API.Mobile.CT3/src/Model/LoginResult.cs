/*
 * Holds the result and gateway name taken from a login reply.
 */
using LanriLin.Communication.Facp;
using Newtonsoft.Json.Linq;

namespace API.Mobile.CT3.Model
{
    public class LoginResult
    {
        public Result Result { get; set; }

        public string GatewayName { get; set; }
    }
}
