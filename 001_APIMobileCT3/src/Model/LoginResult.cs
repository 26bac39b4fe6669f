using LanriLin.Communication.Core.ClientAsync;
using LanriLin.Communication.Facp;
using API.Mobile.CT3.Utils;
using Newtonsoft.Json.Linq;
using Valroza.CT3.UI.Application.Serialization;

namespace API.Mobile.CT3.Model
{
    /// <summary>
    /// Outcome of a login request, with the name the gateway reports.
    /// </summary>
    public class LoginResult
    {
        public Result Result { get; set; }

        public string GatewayName { get; set; }
    }
}
