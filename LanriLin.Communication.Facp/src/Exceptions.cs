/*
 * Exception types for the FACP client and its messages, each carrying only what its constructor is
 * given: an address, a start and end address, a raw message type number, or an inner cause under a
 * fixed message. Most declare no constructor, so they are built empty with the compiler's
 * parameterless one.
 */
using System;

namespace LanriLin.Communication.Facp
{
    // The errors FacpClient and the messages throw; all derive from FacpBaseException, and the
    // connect-time ones from ConnectionSetupException, the ones Connect lets through unwrapped.

    public class InvalidMessageException : FacpBaseException
    {
        /// <summary>
        /// Gives no message or inner exception of its own, unlike the overload below.
        /// </summary>
        public InvalidMessageException() { }
        /// <summary>
        /// The message text is fixed and only the cause varies.
        /// </summary>
        public InvalidMessageException(Exception innerException) : base("Invalid message.", innerException) { }
    }

    public class UnexpectedMessageException : FacpBaseException
    {
        public UnexpectedMessageException(uint messageType) { MessageType = messageType; }
        /// <summary>
        /// Internal, so code outside the assembly only sees the uint form; the enum is stored as
        /// its numeric value in MessageType.
        /// </summary>
        internal UnexpectedMessageException(LanriLin.Communication.Facp.Messages.MessageType messageType) : this((uint)messageType) { }
        public uint MessageType { get; }
    }

    /// <summary>
    /// Abstract with protected constructors, so only its subclasses are thrown, and one catch of
    /// this type covers each of the setup errors below.
    /// </summary>
    public abstract class ConnectionSetupException : FacpBaseException
    {
        protected ConnectionSetupException() { }
        protected ConnectionSetupException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ConnectionSetupFailedException : ConnectionSetupException
    {
        /// <summary>
        /// The only constructor here, so this error always wraps a cause.
        /// </summary>
        public ConnectionSetupFailedException(Exception innerException) : base("Connection setup failed.", innerException) { }
    }

    /// <summary>
    /// Without declared constructors these three get the implicit parameterless one, which calls
    /// the protected parameterless base constructor.
    /// </summary>
    public class ChallengeFailedException : ConnectionSetupException { }
    public class InvalidProtocolVersionException : ConnectionSetupException { }
    public class UnsupportedMessageSizeException : ConnectionSetupException { }

    public class InvalidDataElementException : FacpBaseException
    {
        /// <summary>
        /// The address is stored as passed, with no null check.
        /// </summary>
        public InvalidDataElementException(IDataElementAddress address) { Address = address; }
        public IDataElementAddress Address { get; }
    }

    public class InvalidContainerException : FacpBaseException
    {
        public InvalidContainerException(IDataElementAddress address) { Address = address; }
        public IDataElementAddress Address { get; }
    }

    public class HasNoDataException : FacpBaseException
    {
        public HasNoDataException(IDataElementAddress address) { Address = address; }
        public IDataElementAddress Address { get; }
    }

    public class InvalidDataElementRangeException : FacpBaseException
    {
        public InvalidDataElementRangeException(IDataElementAddress startAddress, IDataElementAddress endAddress) { StartAddress = startAddress; EndAddress = endAddress; }
        /// <summary>
        /// Unpacks the range into its two ends, so a null range fails with NullReferenceException
        /// before any base constructor runs.
        /// </summary>
        public InvalidDataElementRangeException(IDataElementRange range) : this(range.StartAddress, range.EndAddress) { }
        public IDataElementAddress StartAddress { get; }
        public IDataElementAddress EndAddress { get; }
    }

    public class ResponseTimeoutException : FacpBaseException { }
    public class NotConnectedException : FacpBaseException { }
    public class AlreadyConnectedException : FacpBaseException { }
    public class FeatureNotSupportedException : FacpBaseException { }
    public class UnknownTransactionException : FacpBaseException { }
    public class UnknownTransactionTypeException : FacpBaseException { }
    public class DuplicateTransactionIdException : FacpBaseException { }
    public class TransactionConflictException : FacpBaseException { }
    public class TransactionsInProgressException : FacpBaseException { }
    public class InvalidBackupDataException : FacpBaseException { }
    public class InvalidLogDirectoryException : FacpBaseException { }
    public class InvalidLog4NetConfigurationException : FacpBaseException { }
}
