/*
 * Tracks two flags, device network and server reachability, which both start true. A connection is
 * reported only when both hold. SetConnectionStatus updates the flag named by the source and
 * starts or stops the application's ping timer as the server goes down or comes back. It
 * broadcasts NetworkStatusChanged only when the combined state flips.
 */
using Android.Content;
using Presentation.Activities.Base;

namespace Presentation.Utils
{
    public class NetworkManager
    {
        private readonly object locker = new object();
        private bool networkConnected = true;
        private bool serverConnected = true;
        private bool pinging;

        public bool IsConnected
        {
            get
            {
                lock (locker)
                {
                    return networkConnected && serverConnected;
                }
            }
        }

        public void SetConnectionStatus(bool isConnected, NetworkChangeSource source)
        {
            bool wasConnected;
            bool nowConnected;
            lock (locker)
            {
                wasConnected = networkConnected && serverConnected;
                if (source == NetworkChangeSource.NetworkConnection)
                {
                    // For example, with both flags false, the network returning sets both true.
                    // IsConnected then turns true, and the next server call tests the server
                    // again.
                    if (isConnected && !networkConnected)
                    {
                        // back on the network: try the server again
                        serverConnected = true;
                    }
                    networkConnected = isConnected;
                }
                else
                {
                    serverConnected = isConnected;
                }
                nowConnected = networkConnected && serverConnected;
            }

            var application = Android.App.Application.Context as PosApplication;
            lock (locker)
            {
                // The pinging flag keeps to one StartPingTimer per outage, however often the
                // server is reported down. Network changes leave the timer alone.
                if (source == NetworkChangeSource.ServerConnection && !isConnected && !pinging)
                {
                    pinging = true;
                    application?.StartPingTimer();
                }
                else if (source == NetworkChangeSource.ServerConnection && isConnected && pinging)
                {
                    pinging = false;
                    application?.StopPingTimer();
                }
            }

            if (wasConnected != nowConnected)
            {
                Utils.BroadcastUtils.SendBroadcast(Android.App.Application.Context, Utils.BroadcastUtils.NetworkStatusChanged);
            }
        }
    }
}
