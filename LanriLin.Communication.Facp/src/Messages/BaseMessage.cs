/*
 * Holds one protocol message as a single byte array whose first 12 bytes are a header: magic word,
 * total length and message type. A payload follows, which derived classes read and write through
 * Data starting at PayloadOffset. Outgoing messages are allocated at their final size and filled
 * by the derived constructor, and their header is stamped only when ToBinary or ToMemory is
 * called. Incoming messages go through Parse, which checks the header in a RingBuffer and, once
 * the full length is present, selects the derived class whose buffer constructor copies the bytes
 * out.
 */
using System;

namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// A base class for all Messages
    /// </summary>
    internal abstract class BaseMessage
    {
        /// <summary>
        /// The length of the message header
        /// </summary>
        protected const int HeaderLength = 12;

        /// <summary>
        /// The leading four bytes of the message. Also doubles as a protocol version identifier
        /// </summary>
        private const uint MagicWord = 0x464E434D;

        /// <summary>
        /// The data buffer containing the message
        /// </summary>
        private byte[] _data;

        /// <summary>
        /// The length of the message in the data buffer
        /// </summary>
        private int _dataLength;

        /// <summary>
        /// The location of the payload within the Data
        /// </summary>
        private int _payloadOffset = HeaderLength;

        /// <summary>
        /// Gets the message type described by this message
        /// </summary>
        internal abstract MessageType MessageType
        {
            // Each derived class returns a fixed value. ToBinary and ToMemory write it into the
            // header at offset 8, and Parse switches on the same value to choose the class.
            get;
        }

        /// <summary>
        /// Initializes a new instance of the BaseMessage class with the given payload size
        /// </summary>
        protected BaseMessage(
            int payloadSize)
        {
            // Header and payload share one array, so an 8-byte payload gives a 20-byte message;
            // the header bytes stay zero until ToBinary or ToMemory runs.
            _dataLength = payloadSize + HeaderLength;
            _data = new byte[_dataLength];
        }

        /// <summary>
        /// Initializes a new instance of the BaseMessage class from an existing buffer
        /// </summary>
        protected BaseMessage(
            RingBuffer buffer)
        {
            // The length field at offset 4 counts the whole message including the header. When
            // reached through Parse, that many bytes are already known to be in the buffer.
            _dataLength = (int)buffer.PeekUInt32(4);

            _data = new byte[_dataLength];
            // The header is copied too, so Data has the same layout as an outgoing message and
            // PayloadOffset 12 points at the payload.
            buffer.ReadBytes(_data, 0, _dataLength);
        }

        /// <summary>
        /// Send this Message to a byte buffer
        /// </summary>
        /// <param name="buffer">The byte buffer the message is converted into.</param>
        /// <param name="bufferOffset">An offset into the buffer</param>
        /// <returns>The length of the new binary message.</returns>
        internal int ToBinary(
            byte[] buffer,
            int bufferOffset)
        {
            // The header is rewritten on every call from the current length and MessageType, so
            // derived constructors never fill it in themselves.
            int headerOffset = 0;

            // Magic
            Helpers.WriteBytes(MagicWord, _data, ref headerOffset);

            // Length
            Helpers.WriteBytes((uint)_dataLength, _data, ref headerOffset);

            // MessageType
            Helpers.WriteBytes((uint)MessageType, _data, ref headerOffset);

            // The destination must have room for MessageSize bytes from bufferOffset; Array.Copy
            // throws ArgumentException if it is too short.
            Array.Copy(_data, 0, buffer, bufferOffset, _dataLength);

            // Returned so the caller can advance its write position by the message length.
            return _dataLength;
        }

        /// <summary>
        /// Writes the header of this Message and returns the message as memory
        /// </summary>
        /// <returns>The memory holding the binary message.</returns>
        internal System.Memory<byte> ToMemory()
        {
            // Writes the same header as ToBinary but uses WriteMem, and copies nothing.
            int headerOffset = 0;

            // Magic
            Helpers.WriteMem(MagicWord, _data, ref headerOffset);

            // Length
            Helpers.WriteMem((uint)_dataLength, _data, ref headerOffset);

            // MessageType
            Helpers.WriteMem((uint)MessageType, _data, ref headerOffset);

            // AsMemory wraps the message array itself, so the returned memory covers MessageSize
            // bytes and reflects any later change to the message bytes.
            return _data.AsMemory();
        }


        /// <summary>
        /// The Data contained within the message
        /// </summary>
        protected byte[] Data
        {
            // This is the live array, so derived classes write their payload into it in place.
            get
            {
                return _data;
            }
        }

        /// <summary>
        /// The size of the underlying message in bytes.
        /// </summary>
        public int MessageSize
        {
            get
            {
                // Equals the length in the header, because both constructors size the array to
                // exactly that length.
                return _data.Length;
            }
        }

        /// <summary>
        /// The location of the payload within the Data.
        /// </summary>
        protected int PayloadOffset
        {
            // Starts at 12 and is moved forward by derived classes that add their own fixed
            // prefix; for example, BaseFragmentMessage adds 4 for its fragment word.
            get
            {
                return _payloadOffset;
            }
            set
            {
                // No range check is made here, so a derived class must keep the offset inside the
                // array.
                _payloadOffset = value;
            }
        }

        /// <summary>
        /// Parses an incoming message in binary form
        /// </summary>
        internal static BaseMessage Parse(
            RingBuffer buffer)
        {
            // Stays null when the header or the rest of the message has not fully arrived, which
            // tells the caller to retry after more bytes are buffered.
            BaseMessage message = null;

            // With fewer than 12 bytes the header cannot be read, so nothing is checked and null
            // is returned.
            if (buffer.DataSize >= BaseMessage.HeaderLength)
            {
                uint magicWord = buffer.PeekUInt32(0);
                int length = (int)buffer.PeekUInt32(4);
                uint messageType = buffer.PeekUInt32(8);

                // A wrong magic word is rejected as soon as the header is present, without waiting
                // for the rest of the message.
                if (magicWord != MagicWord)
                {
                    throw new InvalidMessageException();
                }

                // A length smaller than the header is rejected, because the header fields alone
                // take 12 bytes; this also keeps a negative length away from the array allocation.
                if (length < BaseMessage.HeaderLength)
                {
                    throw new InvalidMessageException();
                }

                // Errors raised while building a message are normalised: FacpBaseException types
                // pass through unchanged, and anything else is wrapped in InvalidMessageException.
                try
                {
                    // Only the header is inspected until the whole message counted by the length
                    // field is buffered; for example, a 20-byte message with 16 bytes buffered
                    // returns null.
                    if (buffer.DataSize >= length)
                    {
                        // Each case calls one message class's buffer constructor, which reads the
                        // message bytes from the ring buffer through BaseMessage(RingBuffer); the
                        // header checks above only use PeekUInt32.
                        switch ((MessageType)messageType)
                        {
                            default:
                                // An unknown type code is reported with its raw value instead of
                                // being returned as null.
                                throw new UnexpectedMessageException(messageType);

                            case MessageType.ChallengeRequest:
                                message = new ChallengeRequest(buffer);
                                break;
                            case MessageType.ChallengeResponse:
                                message = new ChallengeResponse(buffer);
                                break;
                            case MessageType.ConnectResponse:
                                message = new ConnectResponse(buffer);
                                break;
                            case MessageType.ConnectRequest:
                                message = new ConnectRequest(buffer);
                                break;
                            case MessageType.HeartBeatEvent:
                                message = new HeartbeatEvent(buffer);
                                break;
                            case MessageType.DisconnectEvent:
                                message = new DisconnectEvent(buffer);
                                break;
                            case MessageType.ListChildrenResponse:
                                message = new ListChildrenResponse(buffer);
                                break;
                            case MessageType.ListChildrenRequest:
                                message = new ListChildrenRequest(buffer);
                                break;
                            case MessageType.GetDataElementsRequest:
                                message = new GetDataElementsRequest(buffer);
                                break;
                            case MessageType.GetDataElementsResponse:
                                message = new GetDataElementsResponse(buffer);
                                break;
                            case MessageType.GetDataElementRangeRequest:
                                message = new GetDataElementRangeRequest(buffer);
                                break;
                            case MessageType.GetDataElementRangeResponse:
                                message = new GetDataElementRangeResponse(buffer);
                                break;
                            case MessageType.SetDataElementsRequest:
                                message = new SetDataElementsRequest(buffer);
                                break;
                            case MessageType.SetDataElementsResponse:
                                message = new SetDataElementsResponse(buffer);
                                break;
                            case MessageType.GetDataElementsMetaDataRequest:
                                message = new GetDataElementsMetaDataRequest(buffer);
                                break;
                            case MessageType.GetDataElementsMetaDataResponse:
                                message = new GetDataElementsMetaDataResponse(buffer);
                                break;
                            case MessageType.SubscribeResponse:
                                message = new SubscribeResponse(buffer);
                                break;
                            case MessageType.SubscribeRequest:
                                message = new SubscribeRequest(buffer);
                                break;
                            case MessageType.SubscribeRangeRequest:
                                message = new SubscribeRangeRequest(buffer);
                                break;
                            case MessageType.SubscribeRangeResponse:
                                message = new SubscribeRangeResponse(buffer);
                                break;
                            case MessageType.UnsubscribeResponse:
                                message = new UnsubscribeResponse(buffer);
                                break;
                            case MessageType.UnsubscribeRequest:
                                message = new UnsubscribeRequest(buffer);
                                break;
                            case MessageType.UnsubscribeRangeResponse:
                                message = new UnsubscribeRangeResponse(buffer);
                                break;
                            case MessageType.UnsubscribeRangeRequest:
                                message = new UnsubscribeRangeRequest(buffer);
                                break;
                            case MessageType.ValuesChangedEvent:
                                message = new ValuesChangedEvent(buffer);
                                break;
                            case MessageType.BeginTransactionRequest:
                                message = new BeginTransactionRequest(buffer);
                                break;
                            case MessageType.BeginTransactionResponse:
                                message = new BeginTransactionResponse(buffer);
                                break;
                            case MessageType.CommitTransactionRequest:
                                message = new CommitTransactionRequest(buffer);
                                break;
                            case MessageType.CommitTransactionResponse:
                                message = new CommitTransactionResponse(buffer);
                                break;
                            case MessageType.RollbackTransactionRequest:
                                message = new RollbackTransactionRequest(buffer);
                                break;
                            case MessageType.RollbackTransactionResponse:
                                message = new RollbackTransactionResponse(buffer);
                                break;
                            case MessageType.SubscribeTransactionRequest:
                                message = new SubscribeTransactionRequest(buffer);
                                break;
                            case MessageType.SubscribeTransactionResponse:
                                message = new SubscribeTransactionResponse(buffer);
                                break;
                            case MessageType.UnsubscribeTransactionRequest:
                                message = new UnsubscribeTransactionRequest(buffer);
                                break;
                            case MessageType.UnsubscribeTransactionResponse:
                                message = new UnsubscribeTransactionResponse(buffer);
                                break;
                            case MessageType.TransactionChangedEvent:
                                message = new TransactionChangedEvent(buffer);
                                break;
                            case MessageType.BackupRequest:
                                message = new BackupRequest(buffer);
                                break;
                            case MessageType.BackupResponse:
                                message = new BackupResponse(buffer);
                                break;
                            case MessageType.RestoreRequest:
                                message = new RestoreRequest(buffer);
                                break;
                            case MessageType.RestoreResponse:
                                message = new RestoreResponse(buffer);
                                break;
                            case MessageType.PopupMessageEvent:
                                message = new PopupMessageEvent(buffer);
                                break;
                            case MessageType.GetChildDataElementsRequest:
                                message = new GetChildDataElementsRequest(buffer);
                                break;
                            case MessageType.GetChildDataElementsResponse:
                                message = new GetChildDataElementsResponse(buffer);
                                break;
                            case MessageType.GetChildDataElementsRangeRequest:
                                message = new GetChildDataElementsRangeRequest(buffer);
                                break;
                            case MessageType.GetChildDataElementsRangeResponse:
                                message = new GetChildDataElementsRangeResponse(buffer);
                                break;
                            case MessageType.SubscribeChildrenRequest:
                                message = new SubscribeChildrenRequest(buffer);
                                break;
                            case MessageType.SubscribeChildrenResponse:
                                message = new SubscribeChildrenResponse(buffer);
                                break;
                            case MessageType.SubscribeChildrenRangeRequest:
                                message = new SubscribeChildrenRangeRequest(buffer);
                                break;
                            case MessageType.SubscribeChildrenRangeResponse:
                                message = new SubscribeChildrenRangeResponse(buffer);
                                break;
                            case MessageType.UnsubscribeChildrenRequest:
                                message = new UnsubscribeChildrenRequest(buffer);
                                break;
                            case MessageType.UnsubscribeChildrenResponse:
                                message = new UnsubscribeChildrenResponse(buffer);
                                break;
                            case MessageType.UnsubscribeChildrenRangeRequest:
                                message = new UnsubscribeChildrenRangeRequest(buffer);
                                break;
                            case MessageType.UnsubscribeChildrenRangeResponse:
                                message = new UnsubscribeChildrenRangeResponse(buffer);
                                break;
                            case MessageType.EnableLoggingRequest:
                                message = new EnableLoggingRequest(buffer);
                                break;
                            case MessageType.EnableLoggingResponse:
                                message = new EnableLoggingResponse(buffer);
                                break;
                        }
                    }
                }
                catch (FacpBaseException)
                {
                    // A bare throw keeps the original stack trace.
                    throw;
                }
                catch (Exception e)
                {
                    // The original exception is kept as the inner exception.
                    throw new InvalidMessageException(e);
                }
            }

            // Either null or a fully constructed message, because message is assigned only after
            // its constructor returns.
            return message;
        }

        /// <summary>
        /// Get an info string naming the type of the current message.
        /// </summary>
        /// <returns></returns>
        public virtual string GetInfoMessage()
        {
            // Returns the runtime class name, for example BackupResponse, not the MessageType
            // value.
            return this.GetType().Name;
        }

        /// <summary>
        /// Get a debug string representing the current message in binary format.
        /// </summary>
        /// <returns></returns>
        public virtual string GetDebugMessage()
        {
            // Hex dump of the whole array with the dashes from BitConverter removed; a 2-byte
            // array holding 0x0A and 0xFF gives "[2 bytes] 0AFF". The header bytes are only
            // current if the message was parsed or ToBinary or ToMemory has run.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0} bytes] {1}", _data.Length, BitConverter.ToString(_data)).Replace("-",string.Empty);

        }
    }
}
