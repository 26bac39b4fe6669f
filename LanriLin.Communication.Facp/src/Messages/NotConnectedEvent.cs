/*
 * Defines an event message that carries only a header and an empty payload, reported as type
 * NotConnectedEvent.
 */
using System;


namespace LanriLin.Communication.Facp.Messages
{
    internal class NotConnectedEvent : BaseMessage
    {
        private const Int32 PayloadLength = 0;

        internal NotConnectedEvent() : base(PayloadLength) { }

        internal override MessageType MessageType 
        { 
            get { return MessageType.NotConnectedEvent; }
        }
    }
}
