/*
 * Forwards subscribe, unsubscribe and set requests to a FACP client after rewriting the Index of
 * the first segment of each address (address[0]) so that it names a house. The non-All methods
 * read the current gateway's mobile server version. When it is at least major 3 with a revision
 * above 316, they write the current house's index; otherwise they write 0. The All methods write 0
 * without checking the version. The index is written on the caller's address, range or element
 * objects before the request goes out, and every method catches all exceptions.
 */
using API.Mobile.CT3.Model;
using LanriLin.Communication.Facp;
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Net.Sockets;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    /// <summary>
    /// Has no fields of its own. The non-All methods read App.GatewayModel at call time, so the
    /// gateway and house selected when a call runs decide the index written.
    /// </summary>
    public class CommunicationManager
    {
        /// <summary>
        /// Subscribes one address. Unless useExactAddress is true, address[0].Index is first
        /// replaced by the house index or by 0, following the version rule. With useExactAddress
        /// the address is sent exactly as given.
        /// </summary>
        public async Task<bool> Subscribe(IDataElementAddress address, DataElementChangeCallback callback, bool useExactAddress = false, IFacpClient client = null)
        {
            try
            {
                // A missing current gateway or mobile server throws here, and the method returns
                // false. A null ParsedVersion is allowed and falls to the index-0 branch.
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (!useExactAddress)
                {
                    //Sent for all messages even if house is 0
                    if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                    {
                      var currentHouse = App.GatewayModel.CurrentHouse;
                      // A null CurrentHouse throws here and the method returns false. The house
                      // index is narrowed to ushort before being stored.
                      address[0].Index = (ushort)currentHouse.Index;
                    }
                    else
                    {
                        // Older versions and a null version give house 0 on the address.
                        address[0].Index = 0;
                    }
                }

                // The passed client takes precedence, and App.FACPClient is used only when none is
                // passed.
                if(client!=null)
                    await client.Subscribe(address, callback);
                else
                    await App.FACPClient.Subscribe(address, callback);

                // true means no step above threw.
                return true;
            }
            catch (Exception ex)
            {

            }
            // Reached only after an exception was caught; the exception itself is discarded.
            return false;
        }

        /// <summary>
        /// Uses the same index rewrite and client choice as the single-address Subscribe. An
        /// address subscribed and then unsubscribed under the same gateway and house therefore
        /// carries the same index both times.
        /// </summary>
        public async Task<bool> Unsubscribe(IDataElementAddress address, DataElementChangeCallback callback, bool useExactAddress = false, IFacpClient client = null)
        {
            try
            {
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (!useExactAddress)
                {
                    //Sent for all messages even if house is 0
                    if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                    {
                      var currentHouse = App.GatewayModel.CurrentHouse;
                      address[0].Index = (ushort)currentHouse.Index;
                    }
                    else
                    {
                        address[0].Index = 0;
                    }
                }

                if (client != null)
                    await client.Unsubscribe(address, callback);
                else
                    await App.FACPClient.Unsubscribe(address, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// List form of Subscribe: the same house index (or 0) is written into each address's first
        /// segment, then the whole list goes to the client in one call. An empty list passes
        /// through untouched, and a null list throws in the rewrite loop, giving false.
        /// </summary>
        public async Task<bool> Subscribe(List<IDataElementAddress> addresses, DataElementChangeCallback callback, bool useExactAddress = false, IFacpClient client = null)
        {
            try
            {
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (!useExactAddress)
                {
                    //Sent for all messages even if house is 0
                    if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                    {
                      var currentHouse = App.GatewayModel.CurrentHouse;
                      // CurrentHouse is read once before the loop, so every address in the list
                      // gets the same index.
                      foreach (var address in addresses)
                      {
                        address[0].Index = (ushort)currentHouse.Index;
                      }
                    }
                    else
                    {
                      foreach (var address in addresses)
                      {
                        address[0].Index = 0;
                      }
                    }
                }

                // The client is called only after every address has been rewritten, so a throw
                // during rewriting sends nothing.
                if (client != null)
                    await client.Subscribe(addresses, callback);
                else
                    await App.FACPClient.Subscribe(addresses, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// List form of Unsubscribe, with the same per-address rewrite as the list Subscribe.
        /// </summary>
        public async Task<bool> Unsubscribe(List<IDataElementAddress> addresses, DataElementChangeCallback callback, bool useExactAddress = false, IFacpClient client = null)
        {
            try
            {
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (!useExactAddress)
                {
                    //Sent for all messages even if house is 0
                    if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                    {
                      var currentHouse = App.GatewayModel.CurrentHouse;
                      foreach (var address in addresses)
                      {
                        address[0].Index = (ushort)currentHouse.Index;
                      }
                    }
                    else
                    {
                      foreach (var address in addresses)
                      {
                        address[0].Index = 0;
                      }
                    }
                }
              
                if (client != null)
                    await client.Unsubscribe(addresses, callback);
                else
                    await App.FACPClient.Unsubscribe(addresses, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Range subscription has no useExactAddress option, so both ends are always rewritten.
        /// Start and end get the same house index, and the range is wrapped in a one-item list for
        /// SubscribeRange.
        /// </summary>
        public async Task<bool> Subscribe(IDataElementRange range, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                {
                  var currentHouse = App.GatewayModel.CurrentHouse;
                  // Only the first segment of each end is changed; the other segments of
                  // StartAddress and EndAddress are left as given.
                  range.StartAddress[0].Index = (ushort)currentHouse.Index;
                  range.EndAddress[0].Index = (ushort)currentHouse.Index;
                }
                else
                {
                    range.StartAddress[0].Index = 0;
                    range.EndAddress[0].Index = 0;
                }

                if (client != null)
                    await client.SubscribeRange(new List<IDataElementRange> { range }, callback);
                else
                    await App.FACPClient.SubscribeRange(new List<IDataElementRange> { range }, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Unsubscribes one range after the same rewrite of both ends as the single-range
        /// Subscribe.
        /// </summary>
        public async Task<bool> Unsubscribe(IDataElementRange range, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                {
                  var currentHouse = App.GatewayModel.CurrentHouse;
                  range.StartAddress[0].Index = (ushort)currentHouse.Index;
                  range.EndAddress[0].Index = (ushort)currentHouse.Index;
                }
                else
                {
                    range.StartAddress[0].Index = 0;
                    range.EndAddress[0].Index = 0;
                }

                if (client != null)
                    await client.UnsubscribeRange(new List<IDataElementRange> { range }, callback);
                else
                    await App.FACPClient.UnsubscribeRange(new List<IDataElementRange> { range }, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// List-of-ranges form: each range's start and end get the same index, then the list is
        /// sent in one SubscribeRange call. A null list throws in the loop and returns false.
        /// </summary>
        public async Task<bool> Subscribe(List<IDataElementRange> ranges, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                {
                  var currentHouse = App.GatewayModel.CurrentHouse;
                  foreach (var range in ranges)
                  {
                    range.StartAddress[0].Index = (ushort)currentHouse.Index;
                    range.EndAddress[0].Index = (ushort)currentHouse.Index;
                  }
                }
                else
                {
                  foreach (var range in ranges)
                  {
                    range.StartAddress[0].Index = 0;
                    range.EndAddress[0].Index = 0;
                  }
                }

                if (client != null)
                    await client.SubscribeRange(ranges, callback);
                else
                    await App.FACPClient.SubscribeRange(ranges, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Unsubscribes a list of ranges with the same rewrite as the list-of-ranges Subscribe.
        /// </summary>
        public async Task<bool> Unsubscribe(List<IDataElementRange> ranges, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                {
                  var currentHouse = App.GatewayModel.CurrentHouse;
                  foreach (var range in ranges)
                  {                   
                    range.StartAddress[0].Index = (ushort)currentHouse.Index;
                    range.EndAddress[0].Index = (ushort)currentHouse.Index;
                  }
                }
                else
                {
                  foreach (var range in ranges)
                  {
                    range.StartAddress[0].Index = 0;
                    range.EndAddress[0].Index = 0;
                  }
                }

                if (client != null)
                    await client.UnsubscribeRange(ranges, callback);
                else
                    await App.FACPClient.UnsubscribeRange(ranges, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Writes one data element after rewriting the first segment of its address by the version
        /// rule. It returns no bool, and any exception is swallowed, so a failure leaves no trace
        /// for the caller.
        /// </summary>
        public async Task SetDataElement(IDataElement dataElement, IFacpClient client = null)
        {
            try
            {
                var gatewayVersion = App.GatewayModel.CurrentGateway.MobileServer.ParsedVersion;
                if (gatewayVersion != null && gatewayVersion.Major >= 3 && gatewayVersion.Revision > 316)
                {
                  var currentHouse = App.GatewayModel.CurrentHouse;
                  dataElement.Address[0].Index = (ushort)currentHouse.Index;
                }
                else
                {
                    dataElement.Address[0].Index = 0;
                }

                if (client != null)
                    await client.SetDataElement(dataElement);
                else
                    await App.FACPClient.SetDataElement(dataElement);
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Subscribes with house index 0 whatever the gateway version or current house, and sends
        /// through App.FACPClient.
        /// </summary>
        public async Task<bool> SubscribeAll(IDataElementAddress address, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                // Example: an address whose first Index is 5 is sent with 0, and the caller's
                // object keeps 0 afterwards.
                address[0].Index = 0;
                await App.FACPClient.Subscribe(address, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Counterpart of the single-address SubscribeAll: index 0, then Unsubscribe through
        /// App.FACPClient.
        /// </summary>
        public async Task<bool> UnsubscribeAll(IDataElementAddress address, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                address[0].Index = 0;
                await App.FACPClient.Unsubscribe(address, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Sets index 0 on every address in the list, then subscribes them all in one call. A null
        /// list throws in the loop and returns false.
        /// </summary>
        public async Task<bool> SubscribeAll(List<IDataElementAddress> addresses, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                foreach (var address in addresses)
                {
                    address[0].Index = 0;
                }
                await App.FACPClient.Subscribe(addresses, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Counterpart of the list SubscribeAll: every address gets index 0 before a single
        /// Unsubscribe call.
        /// </summary>
        public async Task<bool> UnsubscribeAll(List<IDataElementAddress> addresses, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                foreach (var address in addresses)
                {
                    address[0].Index = 0;
                }
                await App.FACPClient.Unsubscribe(addresses, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Both the start and end addresses are set to house 0.
        /// </summary>
        public async Task<bool> SubscribeAll(IDataElementRange range, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                range.StartAddress[0].Index = 0;
                range.EndAddress[0].Index = 0;
                // The range is wrapped in a one-item list because this SubscribeRange call takes a
                // list.
                await App.FACPClient.SubscribeRange(new List<IDataElementRange> { range }, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Unsubscribes one range with both ends forced to index 0.
        /// </summary>
        public async Task<bool> UnsubscribeAll(IDataElementRange range, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                range.StartAddress[0].Index = 0;
                range.EndAddress[0].Index = 0;
                await App.FACPClient.UnsubscribeRange(new List<IDataElementRange> { range }, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Both the start and end index of each range are reset to house 0.
        /// </summary>
        public async Task<bool> SubscribeAll(List<IDataElementRange> ranges, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                  foreach (var range in ranges)
                  {
                    range.StartAddress[0].Index = 0;
                    range.EndAddress[0].Index = 0;
                  }

                // All ranges go out in one call after the loop, so a throw while zeroing sends
                // none of them.
                await App.FACPClient.SubscribeRange(ranges, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Counterpart of the list-of-ranges SubscribeAll: both ends of each range are zeroed, then
        /// one UnsubscribeRange call is made.
        /// </summary>
        public async Task<bool> UnsubscribeAll(List<IDataElementRange> ranges, DataElementChangeCallback callback, IFacpClient client = null)
        {
            try
            {
                  foreach (var range in ranges)
                  {
                  range.StartAddress[0].Index = 0;
                  range.EndAddress[0].Index = 0;
                  }

                await App.FACPClient.UnsubscribeRange(ranges, callback);

                return true;
            }
            catch (Exception ex)
            {

            }
            return false;
        }

        /// <summary>
        /// Writes a data element with address index 0 through App.FACPClient, ignoring the version
        /// rule. Like SetDataElement, it returns nothing and swallows errors.
        /// </summary>
        public async Task SetDataElementForAll(IDataElement dataElement, IFacpClient client = null)
        {
            try
            {
                    dataElement.Address[0].Index = 0;

                await App.FACPClient.SetDataElement(dataElement);
            }
            catch (Exception ex)
            {

            }
        }
    }
}
