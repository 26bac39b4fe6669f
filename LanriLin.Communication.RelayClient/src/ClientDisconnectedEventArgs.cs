using System;

namespace LanriLin.Communication.RelayClient
{
  /// <summary>
  /// Raised once the link of a client has closed.
  /// </summary>
  public class ClientDisconnectedEventArgs : EventArgs
  {
    internal ClientDisconnectedEventArgs(IClient client)
    {
      Client = client;
    }

    public IClient Client { get; }
  }
}
