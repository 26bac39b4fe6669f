/*
 * Shape of every JSON message: a magic word with a declared default, a message type and an untyped
 * payload.
 */
using Newtonsoft.Json;
using System;
using System.ComponentModel;

namespace PortableLibraries
{
    public interface IMessage
    {
        [DefaultValue(1179534157)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        UInt32 MagicWord { get; set; }
        MessageType Type { get; set; }
        object Data { get; set; }
    }
}
