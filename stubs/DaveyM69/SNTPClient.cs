// Stand-in for DaveyM69's SNTP client component: the members the code calls.
using System;
using System.Net;
using System.Net.Sockets;

namespace DaveyM69.Components.SNTP
{
    public enum VersionNumber
    {
        Version3 = 3,
        Version4 = 4
    }

    /// <summary>
    /// A time server's host name and UDP port.
    /// </summary>
    public class RemoteSNTPServer
    {
        public string HostNameOrAddress { get; set; }
        public int Port { get; set; }

        public RemoteSNTPServer(string hostNameOrAddress, int port)
        {
            HostNameOrAddress = hostNameOrAddress;
            Port = port;
        }
    }
}

namespace DaveyM69.Components
{
    using DaveyM69.Components.SNTP;

    /// <summary>
    /// Asks a time server for the current time (RFC 4330 client request).
    /// </summary>
    public class SNTPClient
    {
        public VersionNumber VersionNumber { get; set; } = VersionNumber.Version4;
        public int Timeout { get; set; } = 5000;
        public RemoteSNTPServer RemoteSNTPServer { get; set; }
        /// <summary>
        /// Kept for the settings; this client never changes the computer's clock.
        /// </summary>
        public bool UpdateLocalDateTime { get; set; }

        /// <summary>
        /// The server's time as local time; throws when the server does not answer in time.
        /// </summary>
        public static DateTime GetNow(RemoteSNTPServer server, int timeout)
        {
            byte[] data = new byte[48];
            data[0] = (byte)((int)VersionNumber.Version4 << 3 | 3);   // leap 0, version, client mode
            using (UdpClient udp = new UdpClient())
            {
                udp.Client.ReceiveTimeout = timeout;
                udp.Client.SendTimeout = timeout;
                udp.Connect(server.HostNameOrAddress, server.Port);
                udp.Send(data, data.Length);
                IPEndPoint remote = new IPEndPoint(IPAddress.Any, 0);
                byte[] reply = udp.Receive(ref remote);
                if (reply.Length < 48) throw new InvalidOperationException("Short SNTP reply");
                // Transmit timestamp: seconds and fraction since 1900-01-01 UTC, big-endian.
                ulong seconds = (ulong)reply[40] << 24 | (ulong)reply[41] << 16 | (ulong)reply[42] << 8 | reply[43];
                ulong fraction = (ulong)reply[44] << 24 | (ulong)reply[45] << 16 | (ulong)reply[46] << 8 | reply[47];
                double ms = seconds * 1000.0 + fraction * 1000.0 / 0x100000000L;
                return new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddMilliseconds(ms).ToLocalTime();
            }
        }
    }
}
