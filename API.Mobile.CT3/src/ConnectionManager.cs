/*
 * Keeps one RelayClient connected to a relay server at a static host and port, and uses it to
 * request a turn couple for a mobile server. StartRelayClient builds a client, wires its
 * Disconnected and TurnAddressRelayResponded events, and connects. It also starts a check task
 * with a one-second sleep time, whose callback rebuilds and reconnects the client when it is
 * missing or idle. CreateRelayCouple sends the request, and the reply reaches a handler that
 * stores the result in fields polled by WaitForRelayServer. StartRelayClient must therefore run
 * first, and CreateRelayCouple must run before WaitForRelayServer.
 */
using System;
using System.Threading.Tasks;
using LanriLin.Communication.RelayClient;
using PortableLibraries;
using System.Threading;
using System.Runtime.CompilerServices;
using System.Net.Sockets;
using API.Mobile.CT3.Model;
using System.Net.NetworkInformation;
using AppTask = LanriLin.Communication.RelayClient.NetworkTask;

namespace API.Mobile.CT3
{
    public class ConnectionManager
    {
        private CancellationTokenSource _tokenSource = new CancellationTokenSource();

        /// <summary>
        /// Created by StartRelayClient only while null, and cleared only by
        /// DisconnectFromRelayServer, so repeated starts never run a second check task.
        /// </summary>
        private AppTask ConnectionCheckTask;

        /// <summary>
        /// Replaced by StartRelayClient and by the check callback, and set to null by
        /// StopRelayClient and DisconnectFromRelayServer, so it can be null between those steps.
        /// </summary>
        public RelayClient RelayClient { get; set; }

        public bool UsingIpv6 { get; set; } = false;

        /// <summary>
        /// The relay server every RelayClient connects to.
        /// </summary>
        public static string RelayHost { get; set; } = "messaging-hub.example";

        /// <summary>
        /// Static like RelayHost, so a change affects every later ConnectToServer call in all
        /// instances.
        /// </summary>
        public static int RelayPort { get; set; } = 10037;

        /// <summary>
        /// Wraps StartRelayClient so that any exception becomes false. true means the relay client
        /// reported itself connected.
        /// </summary>
        public async Task<bool> ConnectToRelayServer()
        {
            try
            {
                var socketResult = await StartRelayClient();
                if (!socketResult)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The check task is stopped first, because while it runs its callback replaces a null
        /// RelayClient with a new one. The finally clears both references even if a step throws.
        /// </summary>
        public void DisconnectFromRelayServer()
        {
            try
            {
                ConnectionCheckTask?.Stop();
                ConnectionCheckTask?.Dispose();
                StopRelayClient();
            }
            catch (Exception ex)
            {

            }
            finally
            {
                RelayClient = null;
                ConnectionCheckTask = null;
            }
        }

        public async Task<bool> StartRelayClient()
        {
            // A new client is made only when none exists or the current one is idle. If the client
            // is connecting or connected, the method just returns IsConnected, which can be false
            // while a connection is still in progress.
            if (RelayClient == null || (!RelayClient.IsConnecting && !RelayClient.IsConnected))
            {
                RelayClient = new RelayClient(App.AuthServerData.ClientId);

                RelayClient.Disconnected += RelayClient_Disconnected;
                RelayClient.TurnAddressRelayResponded += RelayClient_TurnAddressRelayResponded;

                try
                {
                    App.GatewayModel.UpdateStatus(null, Model.ConnectionStatus.ConnectingToServer);
                    // The two fixed 500 ms pauses add about one second to every start before
                    // IsConnected is read.
                    await Task.Delay(500);

                    await ConnectToServer();
                    await Task.Delay(500);

                    //Start connection check task every retry...
                    if (ConnectionCheckTask == null)
                    {
                        // Created once and kept across later StartRelayClient calls until
                        // DisconnectFromRelayServer disposes it.
                        ConnectionCheckTask = new AppTask(ConnectionCheckCallback);
                        ConnectionCheckTask.TaskSleepTime = TimeSpan.FromSeconds(1);

                        ConnectionCheckTask.Start();
                    }
                }
                catch
                {
                    // A failed status update or connect returns false, but the new client and its
                    // handlers stay assigned.
                    return false;
                }
            }
            return RelayClient?.IsConnected ?? false;
        }

        /// <summary>
        /// Rebuilds the client when RelayClient is null, for example after StopRelayClient, or when
        /// it exists but is neither connecting nor connected. A connecting or connected client is
        /// left alone, and connect errors are swallowed.
        /// </summary>
        private async Task ConnectionCheckCallback(CancellationToken arg)
        {
            if (RelayClient == null)
            {
                RelayClient = new RelayClient(App.AuthServerData.ClientId);
                //Event Handlers
                RelayClient.Disconnected += RelayClient_Disconnected;
                RelayClient.TurnAddressRelayResponded += RelayClient_TurnAddressRelayResponded;

                try
                {
                    await ConnectToServer();
                }
                catch { }
            }
            else
            {
                if (!RelayClient.IsConnecting && !RelayClient.IsConnected)
                {
                    try
                    {
                        // Handlers are detached from the old client before it is replaced, so its
                        // later events no longer reach this manager.
                        RelayClient.Disconnected -= RelayClient_Disconnected;
                        RelayClient.TurnAddressRelayResponded -= RelayClient_TurnAddressRelayResponded;
                    }
                    catch { }

                    RelayClient = new RelayClient(App.AuthServerData.ClientId);
                    //Event Handlers
                    RelayClient.Disconnected += RelayClient_Disconnected;
                    RelayClient.TurnAddressRelayResponded += RelayClient_TurnAddressRelayResponded;

                    try
                    {
                        await ConnectToServer();
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Uses the static RelayHost and RelayPort, and throws if RelayClient is null.
        /// </summary>
        private async Task ConnectToServer()
        {
            await RelayClient.Connect(RelayHost, RelayPort);
        }

        /// <summary>
        /// Detaches the handlers before Disconnect, so this manager stops handling the client's
        /// events. The finally nulls RelayClient even when Disconnect throws.
        /// </summary>
        public void StopRelayClient()
        {
            try
            {
                if (RelayClient != null)
                {
                    //Event Handlers
                    RelayClient.Disconnected -= RelayClient_Disconnected;
                    RelayClient.TurnAddressRelayResponded -= RelayClient_TurnAddressRelayResponded;
                    RelayClient.Disconnect();
                }
            }
            catch { }
            finally
            {
                this.RelayClient = null;
            }
        }

        /// <summary>
        /// Adds the caller's handler to CreateTurnCoupleResponded and then sends the request. true
        /// only means the send completed; the reply comes through that handler. Requires a non-null
        /// RelayClient.
        /// </summary>
        internal async Task<bool> CreateRelayCouple(MobileServer mobileServer, IClient.TurnCoupleEventHandler relayClient_CreateTurnCoupleResponded)
        {
            RelayClient.CreateTurnCoupleResponded += relayClient_CreateTurnCoupleResponded;

            System.Version version = null;
            var defaultConnection = true;
            if (mobileServer.Version != null)
            {
                version = System.Version.Parse(mobileServer.Version);
            }
            if (version != null && version.Major >= 3 && version.Revision > 316 && !mobileServer.UseLegacyConnection)
                defaultConnection = false;

            await RelayClient.SendMessage(new CreateTurnCoupleRequest(defaultConnection, mobileServer.Id, RelayClient.ClientId));

            return true;
        }
        
        /// <summary>
        /// Polls every 500 ms, up to 20 times (about 10 seconds), for the flag set by the
        /// TurnAddressRelayResponded handler, then clears the flag for the next request. On timeout
        /// it returns the last stored result, which is the enum default if no reply ever arrived.
        /// </summary>
        public async Task<TurnServerRelayResult> WaitForRelayServer()
        {
            var waitCount = 0;
            while (!_responseReceived && waitCount < 20)
            {
                await Task.Delay(500);
                waitCount++;
            }

            _responseReceived = false;

            return _relayResult;
        }

        TurnServerRelayResult _relayResult;
        bool _responseReceived = false;
        private void RelayClient_TurnAddressRelayResponded(object sender, TurnServerRelayEventArgs args)
        {
            // The response arrives as sender, not in args; a sender of another type throws
            // InvalidCastException.
            var response = (TurnServerRelayResponse)sender;
            _relayResult = response.Result;
            _responseReceived = true;

            if (response.Result != TurnServerRelayResult.Fail)
            {
                _tokenSource.Cancel();
            }
        }

        private void RelayClient_Disconnected(object sender, ClientDisconnectedEventArgs args)
        {
        }
    }
}
