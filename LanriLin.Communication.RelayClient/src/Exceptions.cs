/*
 * Only UnexpectedMessageException carries data of its own, the offending message type, and
 * ConnectionSetupFailedException alone wraps a cause; the rest add nothing to their base.
 */
using System;

namespace LanriLin.Communication.RelayClient
{
    // The errors RelayClient and the messages throw; all derive from FacpBaseException, and the
    // connect-time ones from ConnectionSetupException, the ones Connect lets through unwrapped.

    public class InvalidMessageException : FacpBaseException
    {
    }

    public class UnexpectedMessageException : FacpBaseException
    {
        public UnexpectedMessageException(uint messageType) { MessageType = messageType; }
        /// <summary>
        /// Stores the enum as its uint value, so the public property can also hold type codes that
        /// the internal MessageType enum does not name.
        /// </summary>
        internal UnexpectedMessageException(LanriLin.Communication.RelayClient.MessageType messageType) : this((uint)messageType) { }
        public uint MessageType { get; }
    }

    public class AlreadyConnectedException : FacpBaseException
    {
    }

    public abstract class ConnectionSetupException : FacpBaseException
    {
        protected ConnectionSetupException() { }
        /// <summary>
        /// Only ConnectionSetupFailedException uses this constructor, passing a fixed message and
        /// the underlying exception; the other setup errors take the parameterless one.
        /// </summary>
        protected ConnectionSetupException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ConnectionSetupFailedException : ConnectionSetupException
    {
        public ConnectionSetupFailedException(Exception innerException) : base("Connection setup failed.", innerException) { }
    }

    public class ChallengeFailedException : ConnectionSetupException { }
    public class InvalidProtocolVersionException : ConnectionSetupException { }
    public class UnsupportedMessageSizeException : ConnectionSetupException { }
}
