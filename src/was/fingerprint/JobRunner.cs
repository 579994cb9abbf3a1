using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace was.fingerprint
{
    /// <summary>
    /// Checks on the thread pool whether the online lookups can run (a network is up) and reports
    /// it through Initialized, with this machine's address and the wait to keep between requests.
    /// </summary>
    public class JobRunner
    {
        /// <summary>
        /// The lookup service takes at most three requests a second.
        /// </summary>
        private const int RequestSpacing = 334;

        public event OnInitializeEventHandler Initialized;

        private DebugAndFailHandler dfail;

        public JobRunner(DebugAndFailHandler handler)
        {
            dfail = handler;
        }

        public void Start()
        {
            Task.Run(() =>
            {
                OnInitializeEventArgs result = new OnInitializeEventArgs { throttlingValue = RequestSpacing };
                try
                {
                    result.initializationSuccess = NetworkInterface.GetIsNetworkAvailable();
                    IPAddress address = Dns.GetHostAddresses(Dns.GetHostName())
                        .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(a));
                    result.initializationIP = address == null ? null : address.ToString();
                }
                catch (Exception ex)
                {
                    result.initializationSuccess = false;
                    dfail.ErrorHandler(null, "network check failed", ErrorTypes.ConnectionError, DebugInfo.Warning, ex, false, null);
                }

                dfail.DebugHandler(this, "network available: " + result.initializationSuccess, DebugInfo.Information, null);
                OnInitializeEventHandler handler = Initialized;
                if (handler != null)
                    handler(this, result);
            });
        }
    }
}
