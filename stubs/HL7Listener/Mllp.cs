// Stand-in for HL7Listener: HL7 v2 messages over TCP with MLLP framing (0x0B message 0x1C 0x0D).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace HL7Listener
{
    internal static class Mllp
    {
        internal const byte StartBlock = 0x0B;
        internal const byte EndBlock = 0x1C;
        internal const byte CarriageReturn = 0x0D;

        internal static byte[] Frame(byte[] message)
        {
            byte[] framed = new byte[message.Length + 3];
            framed[0] = StartBlock;
            Buffer.BlockCopy(message, 0, framed, 1, message.Length);
            framed[framed.Length - 2] = EndBlock;
            framed[framed.Length - 1] = CarriageReturn;
            return framed;
        }

        /// <summary>Reads one framed message; null when the stream ends before a frame starts.</summary>
        internal static byte[] ReadFrame(Stream stream)
        {
            int b;
            do
            {
                b = stream.ReadByte();
                if (b < 0) return null;
            } while (b != StartBlock);

            MemoryStream body = new MemoryStream();
            while (true)
            {
                b = stream.ReadByte();
                if (b < 0) throw new IOException("connection closed inside an MLLP frame");
                if (b == EndBlock)
                {
                    int next = stream.ReadByte();
                    if (next == CarriageReturn || next < 0) return body.ToArray();
                    body.WriteByte(EndBlock);
                    body.WriteByte((byte)next);
                    continue;
                }
                body.WriteByte((byte)b);
            }
        }
    }

    /// <summary>Sends a message to an MLLP endpoint and hands the reply to a callback.</summary>
    public class Publisher
    {
        public delegate void HandleResult(string message, Exception ex, object arg, out bool success);

        private readonly IPAddress address;
        private readonly int port;
        private readonly HandleResult handleResult;

        public int TimeoutMilliseconds { get; set; }

        public Publisher(byte[] ipAddress, int port, HandleResult handleResult)
        {
            this.address = new IPAddress(ipAddress);
            this.port = port;
            this.handleResult = handleResult;
            this.TimeoutMilliseconds = 30000;
        }

        /// <summary>
        /// Sends the message and waits for the reply; success is what the callback sets, or false
        /// when there is no callback. A failure is handed to the callback as ex, else thrown.
        /// </summary>
        public void Send(byte[] message, object arg, ref bool success)
        {
            string reply = null;
            try
            {
                using (TcpClient client = new TcpClient())
                {
                    client.SendTimeout = TimeoutMilliseconds;
                    client.ReceiveTimeout = TimeoutMilliseconds;
                    client.Connect(address, port);
                    using (NetworkStream stream = client.GetStream())
                    {
                        byte[] framed = Mllp.Frame(message);
                        stream.Write(framed, 0, framed.Length);
                        stream.Flush();
                        byte[] response = Mllp.ReadFrame(stream);
                        if (response != null) reply = Encoding.UTF8.GetString(response);
                    }
                }
            }
            catch (Exception ex)
            {
                if (handleResult == null) throw;
                handleResult(null, ex, arg, out success);
                return;
            }
            if (handleResult != null) handleResult(reply, null, arg, out success);
            else success = false;
        }
    }

    /// <summary>Listens on an endpoint; each framed message goes to the handler and its response is sent back.</summary>
    public class Subscriber2
    {
        public delegate void HandleMessage(string message, object arg, out string response);

        private readonly IPEndPoint endPoint;
        private readonly HandleMessage handleMessage;
        private readonly object arg;
        private TcpListener listener;
        private Thread acceptThread;
        private volatile bool running;

        public Subscriber2(IPEndPoint endPoint, HandleMessage handleMessage, object arg)
        {
            if (endPoint == null) throw new ArgumentNullException("endPoint");
            if (handleMessage == null) throw new ArgumentNullException("handleMessage");
            this.endPoint = endPoint;
            this.handleMessage = handleMessage;
            this.arg = arg;
        }

        public bool isRunning { get { return running; } }

        public void start()
        {
            if (running) return;
            listener = new TcpListener(endPoint);
            listener.Start();
            running = true;
            acceptThread = new Thread(acceptLoop) { IsBackground = true, Name = "HL7Listener " + endPoint };
            acceptThread.Start();
        }

        public void stop()
        {
            running = false;
            try { if (listener != null) listener.Stop(); } catch (Exception) { }
        }

        private void acceptLoop()
        {
            while (running)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (Exception) { if (!running) return; continue; }
                Thread t = new Thread(() => serve(client)) { IsBackground = true };
                t.Start();
            }
        }

        private void serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                try
                {
                    byte[] frame;
                    while ((frame = Mllp.ReadFrame(stream)) != null)
                    {
                        string response;
                        handleMessage(Encoding.UTF8.GetString(frame), arg, out response);
                        if (response != null)
                        {
                            byte[] framed = Mllp.Frame(Encoding.UTF8.GetBytes(response));
                            stream.Write(framed, 0, framed.Length);
                            stream.Flush();
                        }
                    }
                }
                catch (IOException) { }
                catch (ObjectDisposedException) { }
            }
        }
    }
}
