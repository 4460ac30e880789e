using System;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace normeto.libs
{
    /// <summary>
    /// this class is responsible of the socket connection
    /// in this class many socket commands are implemented
    /// </summary>
    public class SocketHandler
    {
        private Socket senderSock;
        public string address;
        public int port;
        public string message;
        /// <summary>
        /// Receive buffer of 1024 bytes, reused for every chunk of every reply.
        /// </summary>
        private byte[] bytes = new byte[1024];

        public SocketHandler()
        {
        }

        public SocketHandler(string address, int port)
        {
            this.address = address;
            this.port = port;
        }
        /// <summary>
        /// Runs connect, send, receive and disconnect in order, stopping at the first failure. Each
        /// step overwrites logMsg, so it holds only the last step's text. Success is decided by
        /// receive; the disconnect result is not used.
        /// </summary>
        public bool start(string message, out string logMsg, out string receivedMsg)
        {
            this.message = message;
            bool retVal = false;
            logMsg = null;
            receivedMsg = null;
            retVal = connect(out logMsg);
            if (retVal)
                retVal = send(this.message, out logMsg);
            else
                return false;
            if (retVal)
                retVal = receive(out logMsg, out receivedMsg);
            else
                return false;
            if (retVal)
            {
                retVal = disconnect(out logMsg);
                return true;
            }
            else
                return false;
        }
        public bool connect(out string logMsg)
        {

            logMsg = "";

            try
            {
                // Connect to a Remote server 
                // Get Host IP Address that is used to establish a connection 
                // If a host has multiple addresses, you will get a list of addresses 
                SocketPermission permission = new SocketPermission(
                   NetworkAccess.Connect,    // Connection permission 
                   TransportType.Tcp,       // Defines transport types 
                   address,                 // gets the IP address
                   port              // Specify the port number 
                );

                // Ensures the code to have permission to access a Socket 
                permission.Demand();

                // Only the first resolved address is tried. The host's other addresses are never
                // attempted.
                IPHostEntry host = Dns.GetHostEntry(address);

                // Get the first IP addres from the list 
                IPAddress ipAddress = host.AddressList[0];
                IPEndPoint remoteEP = new IPEndPoint(ipAddress, port);
                // Create a TCP/IP  socket. 
                senderSock = new Socket(ipAddress.AddressFamily,
                                        SocketType.Stream,
                                        ProtocolType.Tcp);

                senderSock.NoDelay = false;   // Using the Nagle algorithm 

                // Connect to Remote EndPoint 
                senderSock.Connect(remoteEP);

                logMsg += "Socket connected to " + senderSock.RemoteEndPoint.ToString() + Environment.NewLine;

                return true;
            }
            catch (Exception exc)
            {
                logMsg += exc.ToString() + Environment.NewLine;
                return false;
            }
        }

        public bool send(string sendingMsg, out string logMsg)
        {
            logMsg = "";
            message = sendingMsg;
            try
            {
                string tempstring = message;

                // The text is sent as UTF-16 little-endian with "<Client Quit>" appended. The
                // server must decode UTF-16 and treat that marker as the end of the message. The
                // count returned by Send is not checked.
                byte[] msg = Encoding.Unicode.GetBytes(tempstring + "<Client Quit>");

                // Sends data to the server    
                int bytesSent = senderSock.Send(msg);
                return true;
            }
            catch (Exception exc)
            {
                logMsg += exc.ToString() + Environment.NewLine;
                return false;
            }
        }

        public bool receive(out string logMsg, out string receivedMsg)
        {
            logMsg = "";
            receivedMsg = null;
            try
            {
                int bytesRec = 0;
                string response;
                while (true)
                {
                    // Blocks until the first data arrives, then takes only what is already
                    // waiting. Reading stops as soon as Available is 0, so data arriving later is
                    // not read. A peer that closes without sending yields an empty string.
                    bytesRec = senderSock.Receive(bytes);
                    response = Encoding.Unicode.GetString(bytes, 0, bytesRec);
                    while (senderSock.Available > 0)
                    {
                        bytesRec = senderSock.Receive(bytes);
                        response += Encoding.Unicode.GetString(bytes, 0, bytesRec);
                    }
                    // The loop body runs exactly once.
                    break;
                }
                receivedMsg = response;
                return true;
            }
            catch (Exception exc)
            {
                logMsg += exc.ToString() + Environment.NewLine;
                return false;
            }
        }
        /// <summary>
        /// Always returns true and leaves logMsg empty, even when Shutdown or Close throws.
        /// </summary>
        public bool disconnect(out string logMsg)
        {
            logMsg = "";
            try
            {
                // Disables sends and receives on a socket. 
                senderSock.Shutdown(SocketShutdown.Both);

                //Closes the Socket connection and releases all resources 
                senderSock.Close();
                return true;
            }
            catch (Exception)
            {
                return true;
            }
        }
    }
}
