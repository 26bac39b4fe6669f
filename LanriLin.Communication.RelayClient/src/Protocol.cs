/*
 * Declares the relay client contract: connection state, two identifiers, task-based connect, send
 * and disconnect, and delegate signatures for disconnect and TURN events. It also holds the
 * protocol's numeric codes, namely message kinds and the results of reservation, TURN address
 * relay and TURN couple creation.
 */
using System;
using System.Buffers.Binary;
using System.Threading.Tasks;

namespace LanriLin.Communication.RelayClient
{
    public interface IClient
    {
        bool IsConnected { get; }

        int Id { get; set; }

        Guid ClientId { get; }

        bool IsConnecting { get; }

        Task Connect(string address, int port);

        Task SendMessage(Message message);

        Task Disconnect();

        /// <summary>
        /// These delegates are nested in the interface, so outside code names them as
        /// IClient.DisconnectedEventHandler and so on.
        /// </summary>
        public delegate void DisconnectedEventHandler(object sender, ClientDisconnectedEventArgs args);

        public delegate void TurnAddressRelayEventHandler(object sender, TurnServerRelayEventArgs args);

        public delegate void TurnCoupleEventHandler(object sender, TurnCoupleEventArgs args);
    }

    /// <summary>
    /// Backed by UInt32; each request kind is followed by its response, e.g.
    /// TurnAddressRelayRequest 7 and TurnAddressRelayResponse 8.
    /// </summary>
    enum MessageType : UInt32
    {
        ConnectRequest = 0,
        ConnectResponse = 1,
        ChallengeRequest = 2,
        ChallengeResponse = 3,
        NotConnectedEvent = 4,
        HeartBeatEvent = 5,
        DisconnectEvent = 6,
        TurnAddressRelayRequest = 7,
        TurnAddressRelayResponse = 8,
        ReservationRequest = 9,
        ReservationResponse = 10,
        CreateTurnCoupleRequest = 11,
        CreateTurnCoupleResponse = 12
    };

    /// <summary>
    /// Values are implicit, so Success is 0 and Failed is 1.
    /// </summary>
    enum ReservationResult
    {
        Success,
        Failed
    }

    /// <summary>
    /// Implicit numbering runs from Success 0 to Fail 8.
    /// </summary>
    public enum TurnServerRelayResult
    {
        Success,
        ServerDoesNotExist,
        ServerNotConnected,
        ServerTimedOut,
        ServerError,
        ClientDoesNotExist,
        ClientNotConnected,
        ClientTimedOut,
        Fail
    }

    /// <summary>
    /// Lacking ServerDoesNotExist, later codes shift: ClientDoesNotExist is 4 here but 5 in
    /// TurnServerRelayResult, so numbers don't carry between them.
    /// </summary>
    public enum CreateTurnCoupleResult
    {
        Success,
        ServerNotConnected,
        ServerTimedOut,
        ServerError,
        ClientDoesNotExist,
        ClientNotConnected,
        ClientTimedOut
    }
        
}
