/*
 * Tracks a gateway's message list from the controller and lets the app dismiss one message or all
 * of them. Subscribe registers Callback on the Messages address. Each update replaces Messages
 * from UTF-8 JSON and raises MessageListChanged with a snapshot of the old list alongside the new
 * one. Subscribe or Unsubscribe must run before dismissing, since both store the client that the
 * dismiss writes go through.
 */
using Valroza.CT3.UI.Application.Model;
using System;
using System.Collections.Generic;
using System.Text;
using Newtonsoft.Json;
using LanriLin.Communication.Facp;
using System.Threading.Tasks;
using API.Mobile.CT3.Model.Messages;

namespace API.Mobile.CT3.Model {
    public class MessagesData : BaseModel {
        IDataElement _dismissAllMessagesDataElement;
        IDataElement _dismissMessageDataElement;
        IDataElement _messagesDataElement;
        IFacpClient _facpClient;
        Gateway _gateway;

        public List<Message> Messages { get; set; }

        public MessagesData(Gateway gateway) {
            _dismissMessageDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.DismissMessage);
            // The dismiss-all value is fixed as BitConverter's one-byte true, so
            // DismissAllMessages sends the same element every time.
            _dismissAllMessagesDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.DismissAllMessages, BitConverter.GetBytes(true));
            _messagesDataElement = new DataElement(Valroza.CT3.UI.Application.Model.Addresses.MobileApp.Messages);
            SubscriptionAddresses = new List<IDataElementAddress>()
            {
                Valroza.CT3.UI.Application.Model.Addresses.MobileApp.Messages
            };
            _gateway = gateway;
            Messages = new List<Message>();
        }

        public override async Task Subscribe(IFacpClient client) {
            _facpClient = client;
            await FACPHelper.Subscribe(client, Valroza.CT3.UI.Application.Model.Addresses.MobileApp.Messages, Callback);
        }

        public override async Task Unsubscribe(IFacpClient client) {
            _facpClient = client;
            await FACPHelper.Unsubscribe(client, Valroza.CT3.UI.Application.Model.Addresses.MobileApp.Messages, Callback);
        }

        public delegate void MessageListChangedHandler(object sender, MessageListEventArgs e);
        public event MessageListChangedHandler MessageListChanged;

        protected override void Callback(IDataElement dataElement, bool first, bool last) {
            // Updates for other addresses and empty payloads are ignored.
            if (DataElementAddress.AreEqual(dataElement.Address, Valroza.CT3.UI.Application.Model.Addresses.MobileApp.Messages) && dataElement.Value.Length != 0) {
                var newMessages = JsonConvert.DeserializeObject<List<Message>>(Encoding.UTF8.GetString(dataElement.Value));
                // OldList is copied before Messages changes, since the null branch clears the
                // existing list in place.
                var args = new MessageListEventArgs { Gateway = this._gateway, NewList = newMessages, OldList = new List<Message>(this.Messages) };
                // JSON null deserializes to null; in that case Messages is emptied and the event's
                // NewList is null.
                if (newMessages != null) {
                    this.Messages = newMessages;
                } else {
                    this.Messages.Clear();
                }

                MessageListChanged?.Invoke(this, args);
            }
        }

        public async Task DismissAllMessages() {
            if (_facpClient != null) {
                await FACPHelper.SetDataElement(_facpClient, _dismissAllMessagesDataElement);
            }
        }

        public async Task DismissMessage(UInt32 messageNumber) {
            // The number is sent as 4 bytes in machine byte order; the element is updated even
            // when no client is stored and nothing is sent.
            _dismissMessageDataElement.Value = BitConverter.GetBytes(messageNumber);
            if (_facpClient != null) {
                await FACPHelper.SetDataElement(_facpClient, _dismissMessageDataElement);
            }
        }
    }

    /// <summary>
    /// Event data for MessageListChanged: the lists before and after an update, and the gateway
    /// they belong to.
    /// </summary>
    public class MessageListEventArgs : EventArgs {
        public List<Message> OldList { get; set; }
        public List<Message> NewList { get; set; }
        public Gateway Gateway { get; set; }
    }
}
