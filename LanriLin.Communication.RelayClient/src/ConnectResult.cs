/*
 * Result codes for a connection attempt, with zero meaning success and the others naming why it
 * was refused.
 */
using LanriLin.Communication.RelayClient;

namespace LanriLin.Communication.RelayClient
{
  internal enum ConnectResult
  {
    Success = 0x00,
    InvalidProtocolVersion = 0x01,
    ChallengeFailed = 0x02,
    UnsupportedMessageSize = 0x03
  }
}
