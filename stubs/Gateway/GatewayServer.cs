// Stands in for the gateway ("mobile server") and its house controllers on the FACP side: 005's
// FacpServer with SubscriptionManager and TransactionManager joined, answering from the data file's
// state (GatewayFile) and changing it on writes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using API.Mobile.CT3;
using API.Mobile.CT3.Droid;
using LanriLin.Communication.Facp;
using LanriLin.Communication.Facp.Events;
using LanriLin.Communication.Facp.Managers;
using LanriLin.Communication.Facp.Messages;

namespace Gateway
{
    public sealed class GatewayServer : IDisposable
    {
        // The gateway's own elements (the app's Addresses.MobileApp), all under 700.0
        private const ushort MobileApp = 700;
        private const ushort House = 10;
        private const ushort AddHouse = 283;
        private const ushort RemoveHouse = 93;
        private const ushort LoginRequest = 701;
        private const ushort LoginResult = 702;
        private const ushort Messages = 30001;
        private const ushort DismissMessage = 30002;
        private const ushort DismissAllMessages = 30003;

        /// <summary>
        /// The login results the app knows (its Result enum, in that order)
        /// </summary>
        private enum Result
        {
            Authenticated,
            IncorrectUsername,
            IncorrectPassword
        }

        /// <summary>
        /// One client's range subscription: the range as asked, and as read (part 0 resolved to a house)
        /// </summary>
        private sealed class RangeSubscription
        {
            public IFacpServerClient Client;
            public IDataElementRange Asked;
            public IDataElementRange Read;
        }

        private readonly object _lock = new object();
        private readonly GatewayFile _file;
        private readonly Dictionary<string, IDataElement> _values = new Dictionary<string, IDataElement>();
        private readonly SortedDictionary<int, JsonObject> _houses = new SortedDictionary<int, JsonObject>();
        private readonly JsonArray _messages;
        private int _currentHouse;
        private readonly List<IDataElementAddress> _tree = new List<IDataElementAddress>();
        private readonly HashSet<string> _treeKeys = new HashSet<string>();
        private readonly List<RangeSubscription> _ranges = new List<RangeSubscription>();
        private readonly IFacpServer _server;
        private readonly ISubscriptionManager _subscriptions;
        private readonly ITransactionManager _transactions;

        public GatewayServer(GatewayFile file)
        {
            _file = file;
            foreach (var house in file.Houses)
                _houses[(int)house["Index"]] = house;
            _messages = file.Messages ?? new JsonArray();
            foreach (var entry in file.Values)
            {
                var element = new DataElement(GatewayFile.ParseAddress(entry.Key), GatewayFile.ParseValue(entry.Value));
                _values[GatewayFile.AddressText(element.Address)] = element;
            }

            _server = FacpServer.Create(new FacpSocket(), new AlgorithmProvider_Android());

            // The stand-in knows no element tree but the addresses clients ask for: each of them is
            // supported, and one the data file lacks has no data.
            _subscriptions = SubscriptionManager.Create(_server, _tree);
            _subscriptions.GetDataElements += (s, e) => e.Response.Values = Read(e.Addresses, true);
            _transactions = TransactionManager.Create(_server, file.TransactionTypes);
            _transactions.PerformTransaction += (s, e) =>
            {
                Write((IFacpServerClient)s, e.DataElements);
                e.Result = TransactionResult.Success;
            };

            _server.GetDataElements += (s, e) => e.Response.Values = Read(e.Addresses, false);
            _server.SetDataElements += (s, e) =>
            {
                if (e.TransactionId == 0)
                    e.Response.Values = Write((IFacpServerClient)s, e.Values);
            };
            _server.SubscribeRange += ServerSubscribeRange;
            _server.UnsubscribeRange += ServerUnsubscribeRange;
            _server.ClientDisconnected += (s, e) =>
            {
                lock (_lock)
                    _ranges.RemoveAll(r => r.Client == e.Client);
            };
        }

        public void Start(int port)
        {
            _server.Start(port);
        }

        /// <summary>
        /// Pushes a popup message to every connected client, as a controller raises one
        /// </summary>
        public void Popup(uint type, byte[] data)
        {
            _server.PopupMessage(type, data);
        }

        public void Dispose()
        {
            _subscriptions.Dispose();
            _transactions.Dispose();
            _server.Dispose();
        }

        #region Reading

        private List<DataElementResponse> Read(IEnumerable<IDataElementAddress> addresses, bool subscribing)
        {
            var responses = new List<DataElementResponse>();
            lock (_lock)
                foreach (var address in addresses)
                {
                    if (subscribing && _treeKeys.Add(GatewayFile.AddressText(address)))
                        _tree.Add(address);

                    byte[] value = Value(address);
                    responses.Add(new DataElementResponse(value == null ? DataRetrievalResult.HasNoData : DataRetrievalResult.Success, new DataElement(address, value)));
                }
            return responses;
        }

        /// <summary>
        /// The value of an element, null if it has none. Called under the lock.
        /// </summary>
        private byte[] Value(IDataElementAddress address)
        {
            if (address[0].Identifier == MobileApp && address.Count == 2)
            {
                if (address[1].Identifier == House && _houses.TryGetValue(address[1].Index, out var house))
                    return Encoding.UTF8.GetBytes(house.ToJsonString());
                if (address[1].Identifier == Messages)
                    return Encoding.UTF8.GetBytes(_messages.ToJsonString());
            }

            return _values.TryGetValue(GatewayFile.AddressText(Resolve(address)), out var element) ? element.Value : null;
        }

        /// <summary>
        /// Every element the gateway holds, as stored. Called under the lock.
        /// </summary>
        private IEnumerable<IDataElement> Elements()
        {
            foreach (int index in _houses.Keys)
                yield return HouseElement(index);
            yield return MessagesElement();
            foreach (var element in _values.Values)
                yield return element;
        }

        private IDataElement HouseElement(int index)
        {
            return new DataElement(new DataElementAddress(MobileApp, 0, House, (ushort)index), Encoding.UTF8.GetBytes(_houses[index].ToJsonString()));
        }

        private IDataElement MessagesElement()
        {
            return new DataElement(new DataElementAddress(MobileApp, 0, Messages, 0), Encoding.UTF8.GetBytes(_messages.ToJsonString()));
        }

        /// <summary>
        /// A controller address with house index 0 (the app addresses older gateways so) names the
        /// current house: the one a client picked last on 700.0/10.0, else the first.
        /// </summary>
        private IDataElementAddress Resolve(IDataElementAddress address)
        {
            if (address[0].Identifier == MobileApp || address[0].Index != 0)
                return address;

            return WithHouse(address, _houses.ContainsKey(_currentHouse) ? _currentHouse : _houses.Keys.FirstOrDefault());
        }

        private static IDataElementAddress WithHouse(IDataElementAddress address, int house)
        {
            var copy = new DataElementAddress(address);
            copy[0].Index = (ushort)house;
            return copy;
        }

        private void ServerSubscribeRange(object sender, SubscribeRangeEventArgs e)
        {
            var responses = new List<RangeSubscriptionResponse>();
            lock (_lock)
                foreach (var range in e.Ranges)
                {
                    var subscription = new RangeSubscription
                    {
                        Client = (IFacpServerClient)sender,
                        Asked = range,
                        Read = new DataElementRange(Resolve(range.StartAddress), Resolve(range.EndAddress))
                    };
                    _ranges.Add(subscription);
                    responses.Add(new RangeSubscriptionResponse(SubscriptionResult.Success, range, InRange(subscription, Elements())));
                }
            e.Response.Responses = responses;
        }

        private void ServerUnsubscribeRange(object sender, UnsubscribeRangeEventArgs e)
        {
            lock (_lock)
                foreach (var range in e.Ranges)
                    _ranges.RemoveAll(r => r.Client == (IFacpServerClient)sender && DataElementAddress.AreEqual(r.Asked.StartAddress, range.StartAddress, true) && DataElementAddress.AreEqual(r.Asked.EndAddress, range.EndAddress, true));
            e.Response.Responses = e.Ranges.Select(range => new RangeUnsubscriptionResponse(UnsubscriptionResult.Success, range)).ToList();
        }

        /// <summary>
        /// The elements inside the subscription's range, addressed to the house the client asked for
        /// </summary>
        private static List<IDataElement> InRange(RangeSubscription subscription, IEnumerable<IDataElement> elements)
        {
            return elements
                .Where(element => DataElementRange.Contains(subscription.Read.StartAddress, subscription.Read.EndAddress, element.Address))
                .Select(element => (IDataElement)new DataElement(WithHouse(element.Address, subscription.Asked.StartAddress[0].Index), element.Value))
                .ToList();
        }

        #endregion

        #region Writing

        /// <summary>
        /// Applies the writes of one client and pushes what changed to every subscriber; the login
        /// result goes to the writing client only.
        /// </summary>
        private List<DataStorageResponse> Write(IFacpServerClient client, IEnumerable<IDataElement> values)
        {
            var responses = new List<DataStorageResponse>();
            var changed = new List<IDataElement>();
            IDataElement loginResult = null;
            lock (_lock)
                foreach (var value in values)
                {
                    var result = DataStorageResult.Success;
                    try
                    {
                        if (value.Address[0].Identifier == MobileApp && value.Address.Count == 2 && value.Address[1].Identifier != House)
                            loginResult = WriteGatewayElement(value, changed) ?? loginResult;
                        else if (value.Address[0].Identifier == MobileApp && value.Address.Count == 2 && value.Address[1].Index == 0)
                            _currentHouse = (int)ParseJson(value.Value)["Index"];
                        // A controller write with house index 0 is the app's "send to all houses"
                        else if (value.Address[0].Identifier != MobileApp && value.Address[0].Index == 0)
                            foreach (int house in _houses.Keys)
                            {
                                var element = new DataElement(WithHouse(value.Address, house), value.Value);
                                _values[GatewayFile.AddressText(element.Address)] = element;
                                changed.Add(element);
                            }
                        else
                        {
                            var element = new DataElement(Resolve(value.Address), value.Value);
                            _values[GatewayFile.AddressText(element.Address)] = element;
                            changed.Add(element);
                        }
                    }
                    catch (Exception ex) when (ex is JsonException || ex is InvalidOperationException || ex is FormatException || ex is ArgumentException || ex is NullReferenceException)
                    {
                        result = DataStorageResult.NotProcessed;
                    }
                    responses.Add(new DataStorageResponse(result, value.Address));
                }

            if (loginResult != null)
                client.ValuesChanged(new List<IDataElement> { loginResult });
            Push(changed);
            return responses;
        }

        /// <summary>
        /// Login, house add/remove, message dismissal; other elements under 700.0 are stored. Returns
        /// the login result for a login. Called under the lock.
        /// </summary>
        private IDataElement WriteGatewayElement(IDataElement value, List<IDataElement> changed)
        {
            switch (value.Address[1].Identifier)
            {
                case LoginRequest:
                    var login = ParseJson(value.Value);
                    var result = (string)login["Login"] != _file.Login.Login ? Result.IncorrectUsername
                        : (string)login["Password"] != _file.Login.Password ? Result.IncorrectPassword
                        : Result.Authenticated;
                    var answer = new JsonObject { ["Result"] = (int)result, ["GatewayName"] = _file.Name };
                    return new DataElement(new DataElementAddress(MobileApp, 0, LoginResult, 0), Encoding.UTF8.GetBytes(answer.ToJsonString()));

                case AddHouse:
                    var house = ParseJson(value.Value);
                    int index = _houses.Count == 0 ? 1 : _houses.Keys.Max() + 1;
                    house["Index"] = index;
                    _houses[index] = house;
                    changed.Add(HouseElement(index));
                    return null;

                case RemoveHouse:
                    int removed = (int)ParseJson(value.Value)["Index"];
                    // The house element of a removed house is pushed empty: it has no data any more.
                    if (_houses.Remove(removed))
                        changed.Add(new DataElement(new DataElementAddress(MobileApp, 0, House, (ushort)removed), new byte[0]));
                    return null;

                case DismissMessage:
                    uint number = BitConverter.ToUInt32(value.Value, 0);
                    foreach (var message in _messages.Where(m => (uint)m["MessageNumber"] == number).ToList())
                        _messages.Remove(message);
                    changed.Add(MessagesElement());
                    return null;

                case DismissAllMessages:
                    _messages.Clear();
                    changed.Add(MessagesElement());
                    return null;

                default:
                    var element = new DataElement(value.Address, value.Value);
                    _values[GatewayFile.AddressText(element.Address)] = element;
                    changed.Add(element);
                    return null;
            }
        }

        private static JsonObject ParseJson(byte[] value)
        {
            return JsonNode.Parse(Encoding.UTF8.GetString(value)).AsObject();
        }

        /// <summary>
        /// Sends changed elements to the clients that subscribed to them, singly or by range
        /// </summary>
        private void Push(List<IDataElement> changed)
        {
            if (changed.Count == 0)
                return;

            _subscriptions.ValuesChanged(changed);

            var sends = new List<(IFacpServerClient Client, List<IDataElement> Values)>();
            lock (_lock)
                foreach (var subscription in _ranges)
                {
                    var values = InRange(subscription, changed);
                    if (values.Count > 0)
                        sends.Add((subscription.Client, values));
                }
            foreach (var send in sends)
                send.Client.ValuesChanged(send.Values);
        }

        #endregion
    }
}
