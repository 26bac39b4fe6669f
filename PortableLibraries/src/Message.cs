using System;
using System.Buffers.Binary;
using System.ComponentModel;
using Newtonsoft.Json;

namespace PortableLibraries
{
    /// <summary>
    /// This message is sent between peers and the relay (like Server/Client to Relay).
    /// Note that the message itself might be serialized in order to be sent over as a network packet
    /// </summary>
    public class Message
    {
        /// <summary>
        /// If the JSON omits MagicWord, Json.NET fills in this default, so it must match the
        /// constructor defaults below.
        /// </summary>
        [DefaultValue(1179534157)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public uint MagicWord { get; set; }
        public MessageType Type { get; set; }
        public object Data { get; set; }

        /// <summary>
        /// Json.NET deserializes through this constructor.
        /// </summary>
        [JsonConstructor]
        public Message(MessageType type, object data, uint magicWord = 1179534157u)
        {
            Type = type;
            Data = data;
            MagicWord = magicWord;
        }

        /// <summary>
        /// Data is left null here.
        /// </summary>
        public Message(MessageType type)
        {
            Type = type;
            MagicWord = 1179534157u;
        }
    }
}
