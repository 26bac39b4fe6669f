using System;
using System.Net;

namespace LanriLin.Communication.RelayClient
{
  /// <summary>
  /// The endpoint the relay answered for a couple request: where the app connects to reach the
  /// server of ServerId.
  /// </summary>
  public class TurnCoupleEventArgs : EventArgs
  {
    internal TurnCoupleEventArgs(IClient client, CreateTurnCoupleResponse response)
    {
      Client = client;
      ServerId = response.ServerId;
      Address = response.Address;
      Port = response.Port;
    }

    public IClient Client { get; }
    public int ServerId { get; }
    public IPAddress Address { get; }
    public int Port { get; }
  }
}
