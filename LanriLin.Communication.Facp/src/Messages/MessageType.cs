/*
 * Numbers every message kind as a uint, counting up from ConnectRequest = 0 in declaration order.
 * Each request is followed at once by its response, so a response always equals its request plus
 * one, for example GetDataElementsRequest = 9 and GetDataElementsResponse = 10. Events such as
 * HeartBeatEvent stand alone with no partner. Inserting or moving a member renumbers every member
 * after it.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal enum MessageType : uint
    {
        /// <summary>
        /// The only explicit value; each later member is the one before it plus one, so the list
        /// ends at EnableLoggingResponse = 55.
        /// </summary>
        ConnectRequest = 0,
        ConnectResponse,
        ChallengeRequest,
        ChallengeResponse,
        NotConnectedEvent,
        HeartBeatEvent,
        DisconnectEvent,

        ListChildrenRequest,
        ListChildrenResponse,

        GetDataElementsRequest,
        GetDataElementsResponse,

        GetDataElementRangeRequest,
        GetDataElementRangeResponse,

        SetDataElementsRequest,
        SetDataElementsResponse,

        GetDataElementsMetaDataRequest,
        GetDataElementsMetaDataResponse,

        SubscribeRequest,
        SubscribeResponse,
        SubscribeRangeRequest,
        SubscribeRangeResponse,

        UnsubscribeRequest,
        UnsubscribeResponse,
        UnsubscribeRangeRequest,
        UnsubscribeRangeResponse,

        /// <summary>
        /// Unpaired event at 25, between the unsubscribe range pair and the transaction subscribe
        /// pair.
        /// </summary>
        ValuesChangedEvent,

        SubscribeTransactionRequest,
        SubscribeTransactionResponse,

        UnsubscribeTransactionRequest,
        UnsubscribeTransactionResponse,

        TransactionChangedEvent,

        BeginTransactionRequest,
        BeginTransactionResponse,

        CommitTransactionRequest,
        CommitTransactionResponse,

        RollbackTransactionRequest,
        RollbackTransactionResponse,

        BackupRequest,
        BackupResponse,

        RestoreRequest,
        RestoreResponse,

        PopupMessageEvent,

        GetChildDataElementsRequest,
        GetChildDataElementsResponse,

        GetChildDataElementsRangeRequest,
        GetChildDataElementsRangeResponse,

        SubscribeChildrenRequest,
        SubscribeChildrenResponse,
        SubscribeChildrenRangeRequest,
        SubscribeChildrenRangeResponse,

        UnsubscribeChildrenRequest,
        UnsubscribeChildrenResponse,
        UnsubscribeChildrenRangeRequest,
        UnsubscribeChildrenRangeResponse,

        EnableLoggingRequest,
        EnableLoggingResponse
    }
}
