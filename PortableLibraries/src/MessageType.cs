/*
 * Numbers each message kind carried in IMessage.Type, using explicit uint values so a member's
 * number stays fixed if members are reordered. Most kinds are Request/Response pairs on
 * consecutive values, with the response one above its request. Event kinds are one-way and stand
 * alone, which shifts the pairing after them.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace PortableLibraries
{
    public enum MessageType : uint
    {
        /// <summary>
        /// Values 0 to 6 cover session setup and liveness: the connect and challenge pairs, then
        /// three one-way events.
        /// </summary>
        ConnectRequest = 0,
        ConnectResponse = 1,
        ChallengeRequest = 2,
        ChallengeResponse = 3,
        NotConnectedEvent = 4,
        HeartBeatEvent = 5,
        DisconnectEvent = 6,
        ListChildrenRequest = 7,
        ListChildrenResponse = 8,
        GetDataElementsRequest = 9,
        GetDataElementsResponse = 10,
        GetDataElementRangeRequest = 11,
        GetDataElementRangeResponse = 12,
        SetDataElementsRequest = 13,
        SetDataElementsResponse = 14,
        GetDataElementsMetaDataRequest = 15,
        GetDataElementsMetaDataResponse = 16,
        SubscribeRequest = 17,
        SubscribeResponse = 18,
        SubscribeRangeRequest = 19,
        SubscribeRangeResponse = 20,
        UnsubscribeRequest = 21,
        UnsubscribeResponse = 22,
        UnsubscribeRangeRequest = 23,
        UnsubscribeRangeResponse = 24,
        /// <summary>
        /// One-way change notification; the transaction subscription pairs resume right after it at
        /// 26.
        /// </summary>
        ValuesChangedEvent = 25,
        SubscribeTransactionRequest = 26,
        SubscribeTransactionResponse = 27,
        UnsubscribeTransactionRequest = 28,
        UnsubscribeTransactionResponse = 29,
        /// <summary>
        /// Sits between the transaction subscription pairs and the Begin, Commit and Rollback
        /// pairs.
        /// </summary>
        TransactionChangedEvent = 30,
        BeginTransactionRequest = 31,
        BeginTransactionResponse = 32,
        CommitTransactionRequest = 33,
        CommitTransactionResponse = 34,
        RollbackTransactionRequest = 35,
        RollbackTransactionResponse = 36,
        BackupRequest = 37,
        BackupResponse = 38,
        RestoreRequest = 39,
        RestoreResponse = 40,

        /// <summary>
        /// Lone event between the backup/restore pairs and the child-element pairs, which start at
        /// 42.
        /// </summary>
        PopupMessageEvent = 41,

        GetChildDataElementsRequest = 42,
        GetChildDataElementsResponse = 43,
        GetChildDataElementsRangeRequest = 44,
        GetChildDataElementsRangeResponse = 45,
        SubscribeChildrenRequest = 46,
        SubscribeChildrenResponse = 47,
        SubscribeChildrenRangeRequest = 48,
        SubscribeChildrenRangeResponse = 49,
        UnsubscribeChildrenRequest = 50,
        UnsubscribeChildrenResponse = 51,
        UnsubscribeChildrenRangeRequest = 52,
        UnsubscribeChildrenRangeResponse = 53,
        EnableLoggingRequest = 54,
        EnableLoggingResponse = 55,
    };
}
