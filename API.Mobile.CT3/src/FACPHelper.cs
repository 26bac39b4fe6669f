/*
 * Extension methods on IFacpClient that wrap a single address, range or element in a one-item
 * list. Where the caller gives no interval they pass 0, and then forward to the client's own
 * list-based methods. Each returns null instead of a Task when the client is null, and awaiting
 * that null throws NullReferenceException.
 */
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    public static class FACPHelper
    {
        static List<IDataElement> _elementsToSet = new List<IDataElement>();
        /// <summary>
        /// Sends the element through the batch SetDataElements call as a list of one.
        /// </summary>
        public static Task SetDataElement(this IFacpClient client, IDataElement element)
        {
            if (client == null)
            {
                return null;
            }
            return client.SetDataElements(new List<IDataElement>() { element });
        }

        static List<IDataElementAddress> _addressesToSubscribe = new List<IDataElementAddress>();
        /// <summary>
        /// Passes the addresses on as given, with interval 0.
        /// </summary>
        public static Task Subscribe(this IFacpClient client, IEnumerable<IDataElementAddress> addresses, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.Subscribe(addresses, 0, callback);
        }

        static List<IDataElementRange> _rangesToSubscribe = new List<IDataElementRange>();
        /// <summary>
        /// Passes the ranges on as given, with interval 0.
        /// </summary>
        public static Task SubscribeRange(this IFacpClient client, IEnumerable<IDataElementRange> ranges, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.SubscribeRange(ranges, 0, callback);
        }

        /// <summary>
        /// Start and end addresses are passed separately rather than as a range object, again with
        /// interval 0.
        /// </summary>
        public static Task SubscribeRange(this IFacpClient client, IDataElementAddress startAddress, IDataElementAddress endAddress, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.SubscribeRange(startAddress, endAddress, 0, callback);
        }

        /// <summary>
        /// Wraps one address in a list and subscribes it with interval 0.
        /// </summary>
        public static Task Subscribe(this IFacpClient client, IDataElementAddress address, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.Subscribe(new List<IDataElementAddress>() { address }, 0, callback);
        }

        /// <summary>
        /// Same as the one-address Subscribe, but with the caller's interval instead of 0.
        /// </summary>
        public static Task Subscribe(this IFacpClient client, IDataElementAddress address, uint interval, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.Subscribe(new List<IDataElementAddress>() { address }, interval, callback);
        }

        /// <summary>
        /// Wraps one range in a list and subscribes it with interval 0.
        /// </summary>
        public static Task SubscribeRange(this IFacpClient client, IDataElementRange range, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.SubscribeRange(new List<IDataElementRange>() { range }, 0, callback);
        }

        /// <summary>
        /// Same as the one-range SubscribeRange, but passes the caller's interval.
        /// </summary>
        public static Task SubscribeRange(this IFacpClient client, IDataElementRange range, uint interval, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.SubscribeRange(new List<IDataElementRange>() { range }, interval, callback);
        }

        /// <summary>
        /// Unsubscribe takes no interval; the address is wrapped in a list of one.
        /// </summary>
        public static Task Unsubscribe(this IFacpClient client, IDataElementAddress address, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.Unsubscribe(new List<IDataElementAddress>() { address }, callback);
        }

        /// <summary>
        /// Range counterpart of Unsubscribe, wrapping the range in a list of one.
        /// </summary>
        public static Task UnsubscribeRange(this IFacpClient client, IDataElementRange range, DataElementChangeCallback callback)
        {
            if (client == null)
            {
                return null;
            }
            return client.UnsubscribeRange(new List<IDataElementRange>() { range }, callback);
        }
    }
}
