/*
 * Names the kind of peer a relay client is: server, app or unknown.
 */
using LanriLin.Communication.RelayClient;

namespace LanriLin.Communication.RelayClient
{
  public enum ClientType
  {
    Unknown,
    Server,
    App,
  }
}
