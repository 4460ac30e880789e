// Stand-in for Tamir.SharpSsh.jsch: a jsch-style session whose connection and local port forwards are handed on to SSH.NET.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using Renci.SshNet;

namespace Tamir.SharpSsh.jsch
{
    public class JSchException : Exception
    {
        public JSchException() { }
        public JSchException(string message) : base(message) { }
        public JSchException(string message, Exception inner) : base(message, inner) { }
    }

    public interface UserInfo
    {
        string getPassphrase();
        string getPassword();
        bool promptPassword(string message);
        bool promptPassphrase(string message);
        bool promptYesNo(string message);
        void showMessage(string message);
    }

    public class JSch
    {
        public Session getSession(string username, string host) { return getSession(username, host, 22); }

        public Session getSession(string username, string host, int port) { return new Session(username, host, port); }
    }

    public class Session
    {
        private readonly string username;
        private readonly string host;
        private readonly int port;
        private string password;
        private int timeout;
        private UserInfo userInfo;
        private SshClient client;
        private readonly List<ForwardedPortLocal> forwards = new List<ForwardedPortLocal>();

        internal Session(string username, string host, int port)
        {
            this.username = username;
            this.host = host;
            this.port = port;
        }

        public string getHost() { return host; }
        public int getPort() { return port; }
        public string getUserName() { return username; }
        public void setPassword(string password) { this.password = password; }
        public void setTimeout(int timeoutInMs) { timeout = timeoutInMs; }
        public int getTimeout() { return timeout; }
        public void setUserInfo(UserInfo userInfo) { this.userInfo = userInfo; }
        public UserInfo getUserInfo() { return userInfo; }

        /// <summary>Reserves 127.0.0.1:lport for a forward to host:rport; the forward starts with the session.</summary>
        public void setPortForwardingL(int lport, string rhost, int rport)
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, lport);
            try
            {
                probe.Start();
            }
            catch (SocketException e)
            {
                throw new JSchException("PortForwardingL: local port 127.0.0.1:" + lport + " cannot be bound.", e);
            }
            finally
            {
                try { probe.Stop(); } catch (Exception) { }
            }
            ForwardedPortLocal fwd = new ForwardedPortLocal("127.0.0.1", (uint)lport, rhost, (uint)rport);
            lock (forwards)
                forwards.Add(fwd);
            if (isConnected())
            {
                client.AddForwardedPort(fwd);
                fwd.Start();
            }
        }

        /// <summary>
        /// A port with no forward registered is passed over silently here, whereas JSch throws a
        /// JSchException saying the local port is not registered.
        /// </summary>
        public void delPortForwardingL(int lport)
        {
            lock (forwards)
            {
                foreach (ForwardedPortLocal fwd in forwards.ToArray())
                {
                    if (fwd.BoundPort != (uint)lport)
                        continue;
                    try { fwd.Stop(); } catch (Exception) { }
                    if (client != null)
                        client.RemoveForwardedPort(fwd);
                    forwards.Remove(fwd);
                }
            }
        }

        public void connect()
        {
            string pass = password;
            if (pass == null && userInfo != null && userInfo.promptPassword("Password for " + username + "@" + host))
                pass = userInfo.getPassword();
            ConnectionInfo info = new ConnectionInfo(host, port, username, new PasswordAuthenticationMethod(username, pass ?? ""));
            if (timeout > 0)
                info.Timeout = TimeSpan.FromMilliseconds(timeout);
            client = new SshClient(info);
            try
            {
                client.Connect();
                lock (forwards)
                {
                    foreach (ForwardedPortLocal fwd in forwards)
                    {
                        client.AddForwardedPort(fwd);
                        fwd.Start();
                    }
                }
            }
            catch (Exception e)
            {
                disconnect();
                throw new JSchException("Session.connect: " + e, e);
            }
        }

        public bool isConnected() { return client != null && client.IsConnected; }

        /// <summary>
        /// The forwards stay in the list after disconnect, so the next connect() adds and starts
        /// them again. JSch instead removes a session's port forwards when it disconnects.
        /// </summary>
        public void disconnect()
        {
            SshClient c = client;
            client = null;
            if (c == null)
                return;
            lock (forwards)
            {
                foreach (ForwardedPortLocal fwd in forwards)
                {
                    try { fwd.Stop(); } catch (Exception) { }
                }
            }
            try { c.Disconnect(); } catch (Exception) { }
            c.Dispose();
        }
    }
}
