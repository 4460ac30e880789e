// Stand-in for the webcam capture dialogs: a camera needs a device driver that is not here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.webcam
{
    /// <summary>
    /// The capture dialog: with no camera attached it says so; the picture box keeps its image
    /// and the save handler is not called.
    /// </summary>
    public class WebCam : Form
    {
        protected readonly PictureBox target;
        protected readonly EventHandler saveEvent;

        public WebCam(PictureBox pb, EventHandler saveEvent)
        {
            target = pb;
            this.saveEvent = saveEvent;
            Text = "Camera";
            Size = new Size(360, 140);
            Label l = new Label();
            l.Text = "No camera is attached to this computer.";
            l.Dock = DockStyle.Fill;
            l.TextAlign = ContentAlignment.MiddleCenter;
            Controls.Add(l);
        }
    }
}

namespace normeto.webcam2
{
    /// <summary>
    /// The second capture dialog (the other camera driver); the same as normeto.webcam.WebCam.
    /// </summary>
    public class WebCam : normeto.webcam.WebCam
    {
        public WebCam(PictureBox pb, EventHandler saveEvent) : base(pb, saveEvent) { }
    }
}
