/*
 * Models a STUN/TURN message as a header, an attribute dictionary keyed by AttributeType, a
 * separately stored error code, and credentials. Parse checks the 20-byte header, then walks the
 * type-length-value attributes through ParseAttribute and the endpoint parsers, with
 * EnsureAvailable guarding the reads. ToByteData writes the header with a zero length and
 * serialises known attributes through the Store helpers. When a username, a realm and either a
 * password or a REST shared secret with timestamp are present, it appends a MESSAGE-INTEGRITY
 * HMAC-SHA1 and patches the length. ToByteData mutates the object: it may rewrite Username,
 * Password and the MessageIntegrity entry.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace turn.net
{
    public class TurnMessage
    {
        public MessageType Type { get; set; } = MessageType.BindingRequest;

        /// <summary>
        /// On the wire the class bits are OR-ed into the type. Parse separates them again with the
        /// 0x110 mask.
        /// </summary>
        public MessageClass Class { get; set; }

        /// <summary>
        /// Body length in bytes, excluding the 20-byte header. Parse reads it from the header, and
        /// ToByteData recomputes it from what it wrote.
        /// </summary>
        public int Length { get; set; }

        /// <summary>
        /// The 16 bytes from ToByteArray fill wire bytes 4 to 19, so the first four bytes of the
        /// Guid carry the magic cookie and the rest are the transaction id.
        /// </summary>
        public Guid TransactionID { get; private set; } = Guid.Empty;

        public const Int32 StunMagicCookie = 0x2112A442;

        public const Int32 HeaderLength = 20; // STUN header length in bytes

        public const Int32 ChannelHeaderLength = 4; // Channel header length in bytes

        public const int MaxUsernameSize = 512;

        public const int MaxRealmSize = 127;

        public const int MaxNonceSize = 127;

        public const int MaxServerNameSize = 1025;

        public const int MaxPwdSize = 256;

        public const int AuthSecretSize = 256;

        public const Int32 Sha1SizeBytes = 20;

        public const Int32 Sha256SizeBytes = 32;

        public const Int32 Sha384SizeBytes = 48;

        public const Int32 Sha512SizeBytes = 64;

        /// <summary>
        /// The value type depends on the key: IPEndPoint for address types, string for text
        /// attributes, boxed UInt32 for Lifetime, ConnectionId and RequestedTransport, and byte[]
        /// for MessageIntegrity. ToByteData unboxes the numeric values directly, so a boxed int
        /// there throws InvalidCastException.
        /// </summary>
        public Dictionary<AttributeType, Object> Attributes { get; set; } = new Dictionary<AttributeType, object>();

        /// <summary>
        /// Stun magic cookie.
        /// </summary>
        public static byte[] StunMagicCookieBytes = new byte[] {0x21, 0x12, 0xA4,0x42};

        public TurnMessage()
        {
            TransactionID = Guid.NewGuid();
            byte[] guidBytes = TransactionID.ToByteArray();
            {
                // Overwrites the first four Guid bytes with the cookie, so a serialised header
                // carries the cookie at bytes 4 to 7 followed by 12 random bytes.
                Array.Copy(StunMagicCookieBytes, guidBytes, 4);
                TransactionID = new Guid(guidBytes);
            }
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("Type: {0}: {1}, Length: {2}, ID: {3}", Class, Type, Length, TransactionID);
            sb.AppendLine();
            sb.AppendFormat("Attributes:");
            if (this.Attributes.Count > 0)
            {
                foreach (var attribute in this.Attributes)
                {
                    sb.AppendLine();
                    switch (attribute.Key)
                    {
                        case AttributeType.MessageIntegrity:
                        case AttributeType.Fingerprint:
                        {
                            // Byte arrays are shown as dash-separated hex pairs, for example
                            // 0A-1B-2C.
                            sb.AppendFormat("- Type: {0}, Value: {1}", attribute.Key, BitConverter.ToString(attribute.Value as byte[]));
                        } break;
                        default:
                        {
                            sb.AppendFormat("- Type: {0}, Value: {1}", attribute.Key, attribute.Value);
                        } break;
                    }
                }

                // The error code is kept outside Attributes, so it is printed separately, and only
                // when the dictionary holds at least one attribute.
                if (ErrorCode != 0)
                {
                    sb.AppendLine();
                    sb.AppendFormat("- Type: {0}, Value: {1}, Reason: {2}", AttributeType.ErrorCode, ErrorCode, string.IsNullOrEmpty(ErrorReason) ? "None" : ErrorReason);
                }
            }
            else
            {
                sb.AppendLine();
                sb.AppendFormat("- None");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Construct STUN message from bytes.
        /// </summary>
        /// <param name="data">Bytes.</param>
        public static TurnMessage Parse(byte[] data)
        {
            // The constructor's random id is replaced by the one read from the data further down.
            var msg = new TurnMessage();

            if (data.Length < HeaderLength)
                throw new ArgumentException("Invalid STUN message value !");

            var offset = 0;

            var messageType = data[offset++] << 8 | data[offset++];

            // Example: a type field of 0x0113 gives class 0x110 (Error) and type 0x003 (Allocate).
            var messageClass = messageType & 0x110;

            msg.Type = (MessageType)(messageType & ~0x110);
            msg.Class = (MessageClass)messageClass;
            msg.Length = data[offset++] << 8 | data[offset++];
            // The declared body must fit in the buffer. Bytes beyond HeaderLength plus Length are
            // ignored.
            if (msg.Length > data.Length - HeaderLength)
                throw new ArgumentException("Invalid STUN message value !");
            var transactionID = new byte[16];
            Array.Copy(data, offset, transactionID, 0, 16);
            msg.TransactionID = new Guid(transactionID);
            offset += 16;

            // Each ParseAttribute call advances offset by at least the 4-byte attribute header. An
            // attribute that begins inside the declared length is read in full even if it runs
            // past it.
            while (offset - HeaderLength < msg.Length)
            {
                ParseAttribute(msg, data, ref offset);
            }

            return msg;
        }

        /// <summary>
        /// Converts STUN message to bytes.
        /// </summary>
        public byte[] ToByteData()
        {
            // Fixed 512-byte scratch buffer. A message that needs more makes a write past its end
            // throw IndexOutOfRangeException.
            byte[] msg = new byte[MaxUsernameSize];
            int offset = 0;

            // Example: Allocate 0x003 OR Error 0x110 gives 0x113, written as 0x01 then 0x13.
            msg[offset++] = (byte)((((int)this.Type) | (int)this.Class) >> 8);
            msg[offset++] = (byte)((((int)this.Type) | (int)this.Class) & 255);
            // Length placeholder, patched once the attributes have been written.
            msg[offset++] = 0;
            msg[offset++] = 0;
            Array.Copy(this.TransactionID.ToByteArray(), 0, msg, offset, 16);
            offset += 16;

            // Prepend the REST timestamp before the username attribute is written
            if (this.UseRest == true && this.Attributes.ContainsKey(AttributeType.Username) && this.Attributes.ContainsKey(AttributeType.Realm)
                && (!string.IsNullOrEmpty(this.Password) || (!string.IsNullOrEmpty(this.SharedSecret) && !string.IsNullOrEmpty(this.Timestamp)))
                && !(this.Attributes[AttributeType.Username] as string).Contains(this.Timestamp + ":"))
            {
                // Example: Timestamp "123" and Username "user" give "123:user". The Contains check
                // prevents a second prefix if ToByteData runs again on the same object.
                this.Attributes[AttributeType.Username] = this.Timestamp + ":" + (this.Attributes[AttributeType.Username] as string);
            }

            // Attributes are written in dictionary enumeration order. Types without a case,
            // MessageIntegrity among them, are not written in this loop.
            foreach (var attribute in this.Attributes)
            {
                switch (attribute.Key)
                {
                    case AttributeType.MappedAddress:
                    case AttributeType.ReflectedFrom:
                        {
                            // StoreEndPoint writes an IPv4 layout only.
                            StoreEndPoint(attribute.Key, attribute.Value as IPEndPoint, msg, ref offset);
                        }
                        break;
                    case AttributeType.XorPeerAddress:
                    case AttributeType.XorRelayedAddress:
                    case AttributeType.XorMappedAddress:
                        {
                            StoreEndPoint(attribute.Key, XorEndPoint(attribute.Value as IPEndPoint), msg, ref offset);
                        }
                        break;
                    case AttributeType.Username:
                    case AttributeType.Realm:
                    case AttributeType.Nonce:
                    case AttributeType.Software:
                    case AttributeType.Fingerprint:
                        {
                            StoreString(attribute.Key, attribute.Value as string, msg, ref offset);
                        }
                        break;
                    case AttributeType.Lifetime:
                    case AttributeType.ConnectionId:
                        {
                            // The value must be a boxed UInt32.
                            StoreUint(attribute.Key, (UInt32)attribute.Value, msg, ref offset);
                        }
                        break;
                    case AttributeType.RequestedTransport:
                        {
                            // The value is the protocol number, for example 17 for Transport.Udp.
                            StoreRequestedTransport(attribute.Key, (UInt32)attribute.Value, msg, ref offset);
                        }
                        break;
                }
            }

            // Add username may use credentials
            if(this.Attributes.ContainsKey(AttributeType.Username))
            {
                if(!string.IsNullOrEmpty(this.Password) || (this.UseRest == true && !string.IsNullOrEmpty(this.SharedSecret) && !string.IsNullOrEmpty(this.Timestamp)))
                {
                    // Without a Realm no integrity attribute is added, even when credentials are
                    // set.
                    if (this.Attributes.ContainsKey(AttributeType.Realm))
                    {
                        // Reserve integrity field
                        this.Attributes[AttributeType.MessageIntegrity] = new byte[Sha1SizeBytes];
                        // Reserves 24 bytes (a 4-byte attribute header plus a 20-byte zero HMAC)
                        // so the length field can count the integrity attribute before the hash is
                        // computed.
                        this.StoreRawBytes(AttributeType.MessageIntegrity, new byte[Sha1SizeBytes], msg, ref offset);

                        // Generate password according to REST API
                        if (this.UseRest == true)
                        {
                            // Prepend timestamp to username, if not already present (not doing this allows stun-client to pass through correctly formatted usernames)
                            if (!(this.Attributes[AttributeType.Username] as string).Contains(this.Timestamp + ":"))
                            {
                                // The prefix is normally present already from the step before the
                                // attribute loop. The username bytes in msg were written earlier,
                                // so a change here would affect only the key and password.
                                this.Attributes[AttributeType.Username] = this.Timestamp + ":" + (this.Attributes[AttributeType.Username] as string);
                            }

                            // Create password from username and shared secret
                            var hmac = new HMACSHA1(Encoding.UTF8.GetBytes(this.SharedSecret));

                            // Apply HMACSHA1 on input data using shared secret and construct password by Base64 encoding the HMAC result
                            this.Password = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(this.Attributes[AttributeType.Username] as string)));
                        }

                        var md5 = MD5.Create();

                        // Create compound key
                        var key = this.Attributes[AttributeType.Username]?.ToString() + ":" + this.Attributes[AttributeType.Realm]?.ToString() + ":" + this.Password;

                        // MD5 input string
                        var hmacKey = new HMACSHA1(md5.ComputeHash(Encoding.UTF8.GetBytes(key)));

                        // The length is set before hashing because the HMAC covers the header,
                        // which must already count the integrity attribute.
                        this.Length = offset - HeaderLength; // Length not counting STUN header
                        msg[2] = (byte)(this.Length >> 8);
                        msg[3] = (byte)(this.Length & 255);

                        // Hash with MessageIntegrityAttribute attribute field set to 20 bytes long, all zeroes
                        offset -= 24; // Don't count MessageIntegrityAttribute attribute which is the last attribute (20 bytes HMAC plus 4 bytes attribute header)
                        // After rewinding 24 bytes, offset marks the start of the integrity
                        // attribute, so the hash covers everything before it. StoreRawBytes then
                        // overwrites the reserved zeros and moves offset back to the end.
                        var dataToHash = new byte[offset];
                        Array.Copy(msg, dataToHash, offset);
                        var hash = hmacKey.ComputeHash(dataToHash);
                        this.Attributes[AttributeType.MessageIntegrity] = hash;
                        // Store hashed field
                        this.StoreRawBytes(AttributeType.MessageIntegrity, hash, msg, ref offset);
                    }
                }
            }

            // Final body length. When an integrity attribute was added, this equals the value
            // written before hashing.
            this.Length = offset - HeaderLength; // Length not counting STUN header
            msg[2] = (byte)(this.Length >> 8);
            msg[3] = (byte)(this.Length & 255);

            // Trim any un-used bytes from message
            this.Length = offset - HeaderLength; // Length not counting STUN header
            msg[2] = (byte)(this.Length >> 8);
            msg[3] = (byte)(this.Length & 255);
            // Returns only the written bytes, so the buffer size never shows in the output.
            var trimmedMsg = new byte[offset];
            Array.Copy(msg, trimmedMsg, trimmedMsg.Length);
            return trimmedMsg;
        }

        void StoreRequestedTransport(AttributeType key, UInt32 v, byte[] msg, ref int offset)
        {
            this.StoreAttributeType(key, msg, ref offset);
            // Example: UDP is written as 00 19 00 04 11 00 00 00. The three reserved bytes stay
            // zero from the fresh buffer.
            msg[offset++] = 0;
            msg[offset++] = 4; // 4 bytes
            msg[offset++] = (byte)v; // 4 bytes, transport in 1 byte, rest is 3x 0
            offset += 3;
        }

        void StoreInt(AttributeType key, Int32 v, byte[] msg, ref int offset)
        {
            var bytes = BitConverter.GetBytes(v);
            this.StoreAttributeType(key, msg, ref offset);
            msg[offset++] = (byte)(bytes.Length >> 8);
            msg[offset++] = (byte)(bytes.Length & 255);
            // Reversing the BitConverter output yields big-endian order on a little-endian host.
            for (int i = 3; i >= 0; --i)
            {
                msg[offset++] = bytes[i];
            }
        }

        /// <summary>
        /// Writes UInt32 value to buffer. Bytes are written in reverse order when compared to default.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="v">Value.</param>
        /// <param name="msg">Message buffer.</param>
        /// <param name="offset">Buffer offset.</param>
        void StoreUint(AttributeType key, UInt32 v, byte[] msg, ref int offset)
        {
            // Example: Lifetime 600 (0x258) is written as 00 0D 00 04 00 00 02 58.
            var bytes = BitConverter.GetBytes(v);
            this.StoreAttributeType(key, msg, ref offset);
            msg[offset++] = (byte)(bytes.Length >> 8);
            msg[offset++] = (byte)(bytes.Length & 255);
            for (int i = 3; i >= 0; --i)
            {
                msg[offset++] = bytes[i];
            }
        }

        /// <summary>
        /// Stores string to buffer (UTF8 char set).
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="v">Value.</param>
        /// <param name="msg">Message buffer.</param>
        /// <param name="offset">Buffer offset.</param>
        void StoreString(AttributeType key, string v, byte[] msg, ref int offset)
        {
            var bytes = Encoding.UTF8.GetBytes(v);
            this.StoreAttributeType(key, msg, ref offset);
            // The length counts UTF-8 bytes, not characters, and excludes padding.
            msg[offset++] = (byte)(bytes.Length >> 8);
            msg[offset++] = (byte)(bytes.Length & 255);
            Array.Copy(bytes, 0, msg, offset, bytes.Length);
            offset += bytes.Length;
            // increase length to next 32bit word if string is not 32bit aligned
            offset += bytes.Length % 4 != 0 ? 4 - bytes.Length % 4 : 0;
        }

        void StoreRawBytes(AttributeType key, byte[] rawValue, byte[] msg, ref int offset)
        {
            this.StoreAttributeType(key, msg, ref offset);
            msg[offset++] = (byte)(rawValue.Length >> 8);
            msg[offset++] = (byte)(rawValue.Length & 255);
            Array.Copy(rawValue, 0, msg, offset, rawValue.Length);
            // No padding is added. A 20-byte HMAC is already 4-byte aligned.
            offset += rawValue.Length;
        }

        /// <summary>
        /// Stores attribute type to buffer.
        /// </summary>
        /// <param name="key">Key.</param>
        /// <param name="msg">Message buffer.</param>
        /// <param name="offset">Buffer offset.</param>
        void StoreAttributeType(AttributeType key, byte[] msg, ref int offset)
        {
            msg[offset++] = (byte)(((int)key) >> 8);
            msg[offset++] = (byte)(((int)key) & 255);
        }
        static void EnsureAvailable(byte[] data, int offset, int count)
        {
            // Comparing offset against data.Length - count avoids the overflow that offset + count
            // could cause.
            if (count < 0 || offset < 0 || offset > data.Length - count)
                throw new ArgumentException("Invalid STUN message value !");
        }

        static void ParseAttribute(TurnMessage message, byte[] data, ref int offset)
        {
            EnsureAvailable(data, offset, 4);
            var AttributeType = (AttributeType)(data[offset++] << 8 | data[offset++]);
            // The value length is big-endian and excludes padding. It is checked against the
            // buffer before any case reads the value.
            var dataLength = data[offset++] << 8 | data[offset++];
            EnsureAvailable(data, offset, dataLength);
            switch (AttributeType)
            {
                case AttributeType.MappedAddress:
                case AttributeType.ReflectedFrom:
                    {
                        EnsureAvailable(data, offset, 8);
                        // The family byte 2 means IPv6, which needs 20 bytes: 4 for reserved,
                        // family and port, plus 16 for the address.
                        if (data[offset + 1] == 2)
                        {
                            EnsureAvailable(data, offset, 20);
                            // Endpoint parsers advance offset by their fixed size, not by
                            // dataLength. Dictionary.Add throws ArgumentException if an attribute
                            // type appears twice.
                            message.Attributes.Add(AttributeType, ParseEndPointV6(data, ref offset, null));
                        }
                        else
                            message.Attributes.Add(AttributeType, ParseEndPoint(data, ref offset));
                    }
                    break;
                case AttributeType.XorPeerAddress:
                case AttributeType.XorRelayedAddress:
                case AttributeType.XorMappedAddress:
                    {
                        EnsureAvailable(data, offset, 8);
                        if (data[offset + 1] == 2)
                        {
                            EnsureAvailable(data, offset, 20);
                            // The XOR key is the 16 transaction-id bytes, which begin with the
                            // magic cookie.
                            message.Attributes.Add(AttributeType, ParseEndPointV6(data, ref offset, message.TransactionID.ToByteArray()));
                        }
                        else
                            message.Attributes.Add(AttributeType, ParseXorEndPoint(data, ref offset));
                    }
                    break;
                case AttributeType.Username:
                case AttributeType.Realm:
                case AttributeType.Nonce:
                case AttributeType.Software:
                    {
                        message.Attributes.Add(AttributeType, Encoding.UTF8.GetString(data, offset, dataLength));
                        // Padding is skipped before the value length is added. The sum is the same
                        // in either order.
                        offset += dataLength % 4 != 0 ? 4 - dataLength % 4 : 0;
                        offset += dataLength;
                    }
                    break;
                case AttributeType.Lifetime:
                case AttributeType.RequestedTransport:
                case AttributeType.ConnectionId:
                    {
                        EnsureAvailable(data, offset, 4);
                        // Big-endian read of the first four value bytes. For RequestedTransport
                        // the protocol sits in the top byte, so UDP reads back as 0x11000000.
                        message.Attributes.Add(AttributeType, (uint)data[offset + 0] << 24 | (uint)data[offset + 1] << 16 | (uint)data[offset + 2] << 8 | data[offset + 3]);
                        offset += dataLength;
                    }
                    break;
                case AttributeType.ErrorCode:
                    {
                        if (dataLength < 4)
                            throw new ArgumentException("Invalid STUN message value !");
                        // Example: bytes 04 01 give 4 * 100 + 1 = 401 (Unauthorized). The & 7
                        // keeps only the 3-bit class digit.
                        message.ErrorCode = (ErrorCode)((data[offset + 2] & 7) * 100 + (data[offset + 3] & 255));
                        // The reason phrase follows the 4-byte class and number header.
                        message.ErrorReason = Encoding.UTF8.GetString(data, offset + 4, dataLength - 4);
                        offset += dataLength % 4 != 0 ? 4 - dataLength % 4 : 0;
                        offset += dataLength;
                    }
                    break;
                case AttributeType.Fingerprint:
                case AttributeType.MessageIntegrity:
                    {
                        var value = new byte[dataLength];
                        Array.Copy(data, offset, value, 0, dataLength);
                        message.Attributes.Add(AttributeType, value);
                        offset += dataLength;
                    }
                    break;
                default:
                    {
                        // Attribute types not listed above are stepped over, padding included,
                        // without being added to Attributes.
                        var value = new byte[dataLength];
                        Array.Copy(data, offset, value, 0, dataLength);
                        offset += dataLength % 4 != 0 ? 4 - dataLength % 4 : 0;
                        offset += dataLength;
                    }
                    break;
            }
        }

        /// <summary>
        /// Parses endpoint information.
        /// </summary>
        static IPEndPoint ParseEndPoint(byte[] data, ref int offset)
        {
            // Skips the reserved and family bytes. Eight bytes are consumed in all: 2 + 2 for the
            // port + 4 for the address.
            offset++;
            offset++; // reserved
            var port = data[offset++] << 8 | data[offset++];
            return new IPEndPoint(new IPAddress(new byte[] { data[offset++], data[offset++], data[offset++], data[offset++] }), port);
        }

        /// <summary>
        /// Parses xored endpoint information.
        /// </summary>
        public static IPEndPoint ParseXorEndPoint(byte[] data, ref int offset)
        {
            offset++;
            offset++; // reserved
            var xoredPort = data[offset++] << 8 | data[offset++];
            // Example: a wire port of 0x1112 XOR 0x2112 gives 0x3000, which is 12288.
            var port = xoredPort ^ (StunMagicCookieBytes[0] << 8 | StunMagicCookieBytes[1]);
            return new IPEndPoint(new IPAddress(new byte[] { (byte)(data[offset++] ^ StunMagicCookieBytes[0]), (byte)(data[offset++] ^ StunMagicCookieBytes[1]), (byte)(data[offset++] ^ StunMagicCookieBytes[2]), (byte)(data[offset++] ^ StunMagicCookieBytes[3]) }), port);
        }

        /// <summary>
        /// Parses IPv6 endpoint information, XORed with the given 16-byte key when it is set.
        /// </summary>
        private static IPEndPoint ParseEndPointV6(byte[] data, ref int offset, byte[] xorKey)
        {
            offset += 2; // reserved and family
            var port = data[offset++] << 8 | data[offset++];
            if (xorKey != null)
                port ^= (xorKey[0] << 8 | xorKey[1]);
            var addr = new byte[16];
            for (int i = 0; i < 16; i++)
                addr[i] = (byte)(data[offset++] ^ (xorKey != null ? xorKey[i] : 0));
            return new IPEndPoint(new IPAddress(addr), port);
        }

        /// <summary>
        /// XOR endpoint port and ip with magic cookie.
        /// </summary>
        public static IPEndPoint XorEndPoint(IPEndPoint EndPoint)
        {
            // XOR is its own inverse, so the same transform serves for encoding and decoding. Only
            // the first four address bytes are used, and the result is always an IPv4 endpoint.
            var port = EndPoint.Port ^ (StunMagicCookieBytes[0] << 8 | StunMagicCookieBytes[1]);
            var addrBytes = EndPoint.Address.GetAddressBytes();
            return new IPEndPoint(new IPAddress(
            new byte[] { (byte)(addrBytes[0] ^ StunMagicCookieBytes[0]), 
            (byte)(addrBytes[1] ^ StunMagicCookieBytes[1]), 
            (byte)(addrBytes[2] ^ StunMagicCookieBytes[2]),
            (byte)(addrBytes[3] ^ StunMagicCookieBytes[3]) }), port);
        }

        void StoreEndPoint(AttributeType type, IPEndPoint endPoint, byte[] message, ref int offset)
        {
            StoreAttributeType(type, message, ref offset);
            message[offset++] = 0; // unused
            // The value is always 8 bytes with family 1. Example: port 3478 is written as 0D 96.
            message[offset++] = 8; // length
            message[offset++] = 0;
            message[offset++] = 1; // IPv4 indication
            message[offset++] = (byte)(endPoint.Port >> 8);
            message[offset++] = (byte)(endPoint.Port & 255);
            var ipBytes = endPoint.Address.GetAddressBytes();
            message[offset++] = ipBytes[0];
            message[offset++] = ipBytes[1];
            message[offset++] = ipBytes[2];
            message[offset++] = ipBytes[3];
        }


        #region Error

        /// <summary>
        /// Set by Parse from an ERROR-CODE attribute. It stays at the enum default 0 when there is
        /// none, which ToString treats as no error.
        /// </summary>
        public ErrorCode ErrorCode { get; set; }
        public string ErrorReason { get; set; }

        #endregion

        #region Security

        public bool UseFingerprint { get; set; } = false;

        #endregion

        public bool IsSuccess { get { return this.Class == MessageClass.Success; } }

        public bool IsError { get { return this.Class == MessageClass.Error; } }

        public bool IsIndication { get { return this.Class == MessageClass.Indication; } }

        public bool IsRequest { get { return this.Class == MessageClass.Request; } }

        /// <summary>
        /// Long-term password for the integrity key. When UseRest applies, ToByteData overwrites it
        /// with the derived REST password.
        /// </summary>
        public string Password { get; set; }

        public string SharedSecret { get; set; }

        public bool UseRest { get; set; }

        /// <summary>
        /// Prepended to the username with a ':' when UseRest applies. ToByteData requires it to be
        /// non-empty for the shared-secret path.
        /// </summary>
        public string Timestamp { get; set; }
    }
}
