// Stands in for what the gateway and its house controllers hold: the data file the gateway stand-in
// loads at start (its name and login, its houses, its messages and the controllers' element values).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using LanriLin.Communication.Facp;

namespace Gateway
{
    /// <summary>
    /// The data file. Houses and Messages are the JSON the app reads on 700.0/10.N and 700.0/30001.0.
    /// Values maps an address written "id.index/id.index/..." (part 0's index is the house index) to
    /// "type:text", type one of uint, int, bool, string (UTF-16, as CT3 texts), ascii (as CT2 texts),
    /// json (UTF-8) or hex (raw bytes).
    /// </summary>
    public class GatewayFile
    {
        public string Name { get; set; }

        public GatewayLogin Login { get; set; }

        public List<JsonObject> Houses { get; set; } = new List<JsonObject>();

        public JsonArray Messages { get; set; }

        /// <summary>
        /// Transaction types the gateway accepts (BeginTransaction of another type is refused)
        /// </summary>
        public List<uint> TransactionTypes { get; set; } = new List<uint>();

        public Dictionary<string, string> Values { get; set; } = new Dictionary<string, string>();

        public static GatewayFile Load(string path)
        {
            var options = new JsonSerializerOptions { ReadCommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true };
            return JsonSerializer.Deserialize<GatewayFile>(File.ReadAllText(path), options);
        }

        public static DataElementAddress ParseAddress(string text)
        {
            var parts = text.Split('/').SelectMany(part => part.Split('.')).Select(number => ushort.Parse(number, CultureInfo.InvariantCulture));
            return new DataElementAddress(parts.ToArray());
        }

        public static string AddressText(IDataElementAddress address)
        {
            return string.Join("/", Enumerable.Range(0, address.Count).Select(i => address[i].Identifier + "." + address[i].Index));
        }

        public static byte[] ParseValue(string text)
        {
            int colon = text.IndexOf(':');
            string type = colon < 0 ? text : text.Substring(0, colon);
            string value = colon < 0 ? "" : text.Substring(colon + 1);
            switch (type)
            {
                case "uint":
                    return BitConverter.GetBytes(uint.Parse(value, CultureInfo.InvariantCulture));
                case "int":
                    return BitConverter.GetBytes(int.Parse(value, CultureInfo.InvariantCulture));
                case "bool":
                    return BitConverter.GetBytes(bool.Parse(value));
                case "string":
                    return Encoding.Unicode.GetBytes(value);
                case "ascii":
                    return Encoding.ASCII.GetBytes(value);
                case "json":
                    return Encoding.UTF8.GetBytes(value);
                case "hex":
                    return Convert.FromHexString(value);
                default:
                    throw new FormatException("Unknown value type '" + type + "' in '" + text + "'");
            }
        }
    }

    public class GatewayLogin
    {
        public string Login { get; set; }

        public string Password { get; set; }
    }
}
