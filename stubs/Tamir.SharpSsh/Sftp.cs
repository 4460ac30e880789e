// Stand-in for Tamir.SharpSsh.Sftp: SFTP transfers handed on to SSH.NET's SftpClient.
using System;
using System.Collections;
using System.IO;
using Renci.SshNet;
using Renci.SshNet.Sftp;

namespace Tamir.SharpSsh
{
    public delegate void FileTransferEvent(string src, string dst, int transferredBytes, int totalBytes, string message);

    public abstract class SshTransferProtocolBase
    {
        public event FileTransferEvent OnTransferStart;
        /// <summary>
        /// This stub never raises OnTransferProgress. Each upload or download is a single SSH.NET
        /// call with only a start and an end message, whereas SharpSsh reports progress while the
        /// bytes are moving.
        /// </summary>
        public event FileTransferEvent OnTransferProgress;
        public event FileTransferEvent OnTransferEnd;

        protected void SendStartMessage(string src, string dst, int totalBytes, string msg) { OnTransferStart?.Invoke(src, dst, 0, totalBytes, msg); }
        protected void SendProgressMessage(string src, string dst, int transferredBytes, int totalBytes, string msg) { OnTransferProgress?.Invoke(src, dst, transferredBytes, totalBytes, msg); }
        protected void SendEndMessage(string src, string dst, int transferredBytes, int totalBytes, string msg) { OnTransferEnd?.Invoke(src, dst, transferredBytes, totalBytes, msg); }
    }

    public class Sftp : SshTransferProtocolBase
    {
        private readonly string host;
        private readonly string username;
        private string password;
        private SftpClient client;

        public Sftp(string sftpHost, string user) : this(sftpHost, user, null) { }

        public Sftp(string sftpHost, string user, string password)
        {
            host = sftpHost;
            username = user;
            this.password = password;
        }

        public string Password { get { return password; } set { password = value; } }
        public string Host { get { return host; } }
        public string Username { get { return username; } }
        public bool Connected { get { return client != null && client.IsConnected; } }

        public void Connect() { Connect(22); }

        private string identityFile;
        private string identityPassphrase;

        /// <summary>Logs in with this private key as well as the password.</summary>
        public void AddIdentityFile(string privateKeyFile) { AddIdentityFile(privateKeyFile, null); }

        /// <summary>
        /// Each call replaces the key kept before it, so only the last file added is offered at
        /// login. SharpSsh adds every identity file to its key list.
        /// </summary>
        public void AddIdentityFile(string privateKeyFile, string passphrase)
        {
            identityFile = privateKeyFile;
            identityPassphrase = passphrase;
        }

        public void Connect(int port)
        {
            if (identityFile == null)
                client = new SftpClient(host, port, username, password ?? "");
            else
                client = new SftpClient(new ConnectionInfo(host, port, username,
                    new PrivateKeyAuthenticationMethod(username, new PrivateKeyFile(identityFile, identityPassphrase)),
                    new PasswordAuthenticationMethod(username, password ?? "")));
            try
            {
                client.Connect();
            }
            catch (Exception e)
            {
                Close();
                throw new jsch.JSchException("Session.connect: " + e, e);
            }
        }

        public void Close()
        {
            SftpClient c = client;
            client = null;
            if (c == null)
                return;
            try { c.Disconnect(); } catch (Exception) { }
            c.Dispose();
        }

        private SftpClient Client
        {
            get
            {
                if (client == null || !client.IsConnected)
                    throw new jsch.JSchException("session is down");
                return client;
            }
        }

        public void ChangeDir(string path) { Client.ChangeDirectory(path); }

        public void Put(string fromFilePath) { Put(fromFilePath, "."); }

        /// <summary>Copies a local file to toFilePath; a remote folder receives the file under its own name.</summary>
        public void Put(string fromFilePath, string toFilePath)
        {
            string target = toFilePath;
            if (string.IsNullOrEmpty(target) || target == "." || (Client.Exists(target) && Client.GetAttributes(target).IsDirectory))
                target = (string.IsNullOrEmpty(target) ? "." : target.TrimEnd('/')) + "/" + Path.GetFileName(fromFilePath);
            long size = new FileInfo(fromFilePath).Length;
            SendStartMessage(fromFilePath, target, (int)size, "Uploading...");
            using (FileStream fs = File.OpenRead(fromFilePath))
                Client.UploadFile(fs, target, true);
            SendEndMessage(fromFilePath, target, (int)size, (int)size, "Transfer completed.");
        }

        public void Put(string[] fromFilePaths, string toDirPath)
        {
            foreach (string f in fromFilePaths)
                Put(f, (string.IsNullOrEmpty(toDirPath) ? "." : toDirPath.TrimEnd('/')) + "/" + Path.GetFileName(f));
        }

        /// <summary>Copies a remote file to toFilePath; a local folder receives the file under its own name.</summary>
        public void Get(string fromFilePath, string toFilePath)
        {
            string target = toFilePath;
            if (Directory.Exists(target))
                target = Path.Combine(target, Path.GetFileName(fromFilePath));
            SendStartMessage(fromFilePath, target, 0, "Downloading...");
            using (FileStream fs = File.Create(target))
                Client.DownloadFile(fromFilePath, fs);
            int size = (int)new FileInfo(target).Length;
            SendEndMessage(fromFilePath, target, size, size, "Transfer completed.");
        }

        public void Get(string[] fromFilePaths, string toDirPath)
        {
            foreach (string f in fromFilePaths)
                Get(f, toDirPath);
        }

        public void Mkdir(string directory) { Client.CreateDirectory(directory); }

        /// <summary>The names of the entries of a remote folder, without "." and "..".</summary>
        public ArrayList GetFileList(string path)
        {
            ArrayList list = new ArrayList();
            foreach (SftpFile f in Client.ListDirectory(path))
                if (f.Name != "." && f.Name != "..")
                    list.Add(f.Name);
            return list;
        }
    }
}
