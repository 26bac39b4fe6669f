using System;

namespace LanriLin.Communication.RelayClient
{
  /// <summary>
  /// Carries a relayed TURN address request or its response; the message is also the sender.
  /// </summary>
  public class TurnServerRelayEventArgs : EventArgs
  {
    internal TurnServerRelayEventArgs(IClient client, TurnServerRelayRequest request)
    {
      Client = client;
      Request = request;
    }

    internal TurnServerRelayEventArgs(IClient client, TurnServerRelayResponse response)
    {
      Client = client;
      Response = response;
    }

    public IClient Client { get; }
    public TurnServerRelayRequest Request { get; }
    public TurnServerRelayResponse Response { get; }
  }
}
