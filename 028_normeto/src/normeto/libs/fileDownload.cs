/*
 * Downloads a queue of URLs one at a time into files beside the running assembly, showing progress
 * in a small form. All queue state is static. downloadFiles fills the parallel lists of sources
 * and target names, and startDownload always works on index 0. client_DownloadFileCompletedList
 * removes that head and either starts the next entry or, when the list is empty, resets the client
 * and form and shows the final message. When waiting is requested no form is created, and
 * startDownload downloads its entry synchronously instead.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.IO;
using VelteRix;
using normeto.opti.utilities;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace normeto.libs
{
    public class fileDownload : Form
    {
        public static string rootDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// Shared progress form; null in wait mode and after a queue finishes.
        /// </summary>
        private static fileDownload fd;
        private static WebClient client;
        private static bool waitForFilesToDownload;
        private static List<string> listDownloadFiles;
        private static List<string> listFileNames;

        public ProgressBar progressBar;
        private Label normetoLabel1;
        private Label normetoLabel2;
        public Label percentageLbl;
        public Label dataLbl;
        private IContainer components = null;

        public fileDownload()
        {
            InitializeComponent();

            Show();
        }

        /// <summary>
        /// Converts the bytes received into a whole percent for the form passed as UserState; 512
        /// of 2048 bytes gives 25, shown as 25% and 512/2048.
        /// </summary>
        public static void client_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double bytesIn = double.Parse(e.BytesReceived.ToString());
            double totalBytes = double.Parse(e.TotalBytesToReceive.ToString());
            double percentage = bytesIn / totalBytes * 100;

            fileDownload fd = (fileDownload)e.UserState;
            fd.progressBar.Value = int.Parse(Math.Truncate(percentage).ToString());
            fd.percentageLbl.Text = int.Parse(Math.Truncate(percentage).ToString()) + "%";
            fd.dataLbl.Text = bytesIn.ToString() + "/" + totalBytes.ToString();
        }


        /// <summary>
        /// Closes the form first, then reports the outcome; the queue handler calls this after
        /// clearing the static client and form.
        /// </summary>
        public static void client_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            fileDownload fd = (fileDownload)e.UserState;
            fd.Close();

            if (e.Error != null)
            {
                MessageBox.Show("There was an error while downloading the file.", "Error");
            }
            else
                CustomMessageBox.ShowBox("Download Complete", "Download Complete", new string[] { "OK" });
        }

        public static void downloadFiles(string[] files, string[] fileNames)
        {
            downloadFiles(files, fileNames, false, false);
        }

        public static void downloadFiles(string[] files, string[] fileNames, bool _waitForFilesToDownload, bool _replace)
        {
            if (listDownloadFiles == null)
                listDownloadFiles = new List<string>();

            if (listFileNames == null)
                listFileNames = new List<string>();

            // Both lists are refilled, so an earlier unfinished queue is replaced; sources and
            // names pair up by index.
            listDownloadFiles.Clear();
            listFileNames.Clear();
            listDownloadFiles.AddRange(files);
            listFileNames.AddRange(fileNames);

            string rootDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";
            fileDownload.waitForFilesToDownload = _waitForFilesToDownload;

            // If any target already exists and replacing is off, returns without downloading
            // anything; with replacing on, existing targets are deleted first.
            for (int i = 0; i < fileNames.Length; i++)
                if (Utilities.fileExists(rootDir + fileNames[i]))
                {
                    if (_replace)
                        File.Delete(rootDir + fileNames[i]);
                    else
                        return;
                }

            startDownload();
        }

        private static void startDownload()
        {
            // The form is created once per queue and reused across entries; in wait mode it stays
            // null, which selects the synchronous branch below.
            if (!waitForFilesToDownload && fd == null)
                fd = new fileDownload();

            // The client and its handlers are created once and kept until the queue completes, so
            // the handlers are not attached twice.
            if (client == null)
            {
                client = new WebClient();
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(client_DownloadProgressChanged);
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(client_DownloadFileCompletedList);
            }

            // The title shows what is left: three queued entries give "2 files remaining "
            // followed by the current URL.
            if (listDownloadFiles.Count > 1 && fd != null)
                fd.Text = (listDownloadFiles.Count - 1) + " files remaining " + listDownloadFiles[0];
            else if (listDownloadFiles.Count == 1 && fd != null)
                fd.Text = listDownloadFiles[0];

            string rootDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\";

            // A backslash in the source entry, as in data\a.bin, makes the part before the last
            // one (data) a folder under rootDir.
            if (listDownloadFiles[0].Contains("\\"))
            {
                string subDir = listDownloadFiles[0].Substring(0, listDownloadFiles[0].LastIndexOf("\\"));

                if (!Directory.Exists(rootDir + subDir))
                    Directory.CreateDirectory(rootDir + subDir);
            }

            Uri fileURI = new Uri(listDownloadFiles[0]);

            string FileName = rootDir + listFileNames[0];

            try
            {
                if (fd == null)
                {
                    Byte[] theBytes = client.DownloadData(fileURI);
                    File.WriteAllBytes(FileName, theBytes);
                }
                else
                {
                    // The form goes along as UserState so the handlers can update and close it.
                    client.DownloadFileAsync(fileURI, FileName, fd);
                }
            }
            catch (Exception)
            {
            }
        }

        private static void client_DownloadFileCompletedList(object sender, AsyncCompletedEventArgs e)
        {
            fileDownload fd = (fileDownload)e.UserState;

            // On error the form closes and the whole queue is dropped, so no further entries
            // start.
            if (e.Error != null)
            {
                fd.Close();
                CustomMessageBox.ShowBox("Error", "There was an error while downloading the file. " + listDownloadFiles[0], new string[] { "OK" });
                listDownloadFiles.Clear();
                listFileNames.Clear();
            }
            else
            {
                if (listDownloadFiles.Count > 0)
                    listDownloadFiles.RemoveAt(0);

                if (listFileNames.Count > 0)
                    listFileNames.RemoveAt(0);

                if (listDownloadFiles.Count == 0)
                {
                    // Clearing client and fd makes the next downloadFiles call build a fresh
                    // client and form.
                    client = null;
                    fileDownload.fd = null;

                    client_DownloadFileCompleted(sender, e);
                }
                else
                    startDownload();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(fileDownload));
            this.progressBar = new ProgressBar();
            this.normetoLabel1 = new Label();
            this.normetoLabel2 = new Label();
            this.percentageLbl = new Label();
            this.dataLbl = new Label();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.progressBar.Location = new Point(12, 63);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(297, 23);
            this.progressBar.TabIndex = 0;
            // 
            // normetoLabel1
            // 
            this.normetoLabel1.AutoSize = true;
            this.normetoLabel1.Location = new Point(12, 13);
            this.normetoLabel1.Name = "normetoLabel1";
            this.normetoLabel1.Size = new Size(65, 13);
            this.normetoLabel1.TabIndex = 1;
            this.normetoLabel1.Text = "Percentage:";
            // 
            // normetoLabel2
            // 
            this.normetoLabel2.AutoSize = true;
            this.normetoLabel2.Location = new Point(12, 35);
            this.normetoLabel2.Name = "normetoLabel2";
            this.normetoLabel2.Size = new Size(33, 13);
            this.normetoLabel2.TabIndex = 2;
            this.normetoLabel2.Text = "Data:";
            // 
            // percentageLbl
            // 
            this.percentageLbl.AutoSize = true;
            this.percentageLbl.Location = new Point(84, 13);
            this.percentageLbl.Name = "percentageLbl";
            this.percentageLbl.Size = new Size(21, 13);
            this.percentageLbl.TabIndex = 3;
            this.percentageLbl.Text = "0%";
            // 
            // dataLbl
            // 
            this.dataLbl.AutoSize = true;
            this.dataLbl.Location = new Point(84, 35);
            this.dataLbl.Name = "dataLbl";
            this.dataLbl.Size = new Size(24, 13);
            this.dataLbl.TabIndex = 4;
            this.dataLbl.Text = "0/0";
            // 
            // fileDownload
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(317, 97);
            this.Controls.Add(this.dataLbl);
            this.Controls.Add(this.percentageLbl);
            this.Controls.Add(this.normetoLabel2);
            this.Controls.Add(this.normetoLabel1);
            this.Controls.Add(this.progressBar);
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximumSize = new Size(736, 136);
            this.MinimumSize = new Size(296, 136);
            this.Name = "fileDownload";
            this.Text = "File Download";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
