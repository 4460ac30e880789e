using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace normeto.libs
{
	public class NORMETOPictureBox:PictureBox
	{
		private List<Image> imglist;
		private EventHandler changeListener;
		/// <summary>
		/// The box's tooltip; created by whoever first shows one on it.
		/// </summary>
		public ToolTip toolTip;

		public NORMETOPictureBox():base() 
		{
		}
		
		public void moveLeft() {
			// Stays on the first image. An image not in the list (index -1) also leads to the
			// first.
			if(imglist==null || imglist.Count==0) return;
			int index = imglist.IndexOf(Image);
			if(index<1) index = 1;
			base.Image = imglist.ToArray()[index-1];
		}

		public void moveRight(){
			if(imglist==null || imglist.Count==0) return;
			int index = imglist.IndexOf(Image);
			// Stays on the last image. An image not in the list leads to the first.
			if(index+2>imglist.Count) index -= 1;
			base.Image = imglist.ToArray()[index+1];
		}

		public List<Image> Images{
			get { return imglist; }
			set {
				imglist = value;
				// An empty list keeps the current picture, but listeners are still notified.
				if(imglist.Count > 0) base.Image = imglist.ToArray()[0];
				sendChangeEvent();
			}
		}

		/// <summary>
		/// In the case that there is a listener to OnImageListChange, it will send an event telling
		/// that the list has changed.
		/// </summary>
		public new Image Image{
			get { return base.Image; }
			set {
				if(imglist == null) Images = new List<Image>(new Image[]{value});
				else {
					bool add = true;
					foreach(Image img in imglist) {
						try {
							// An image whose File tag has the same fid is not added again. A
							// non-File tag throws and is ignored, so the image is added. Either
							// way it is displayed.
							if(img.Tag !=null && (File)value.Tag !=null) if(((File)img.Tag).fid.Equals(((File)value.Tag).fid)) add = false;
						} catch (Exception) {
						}
					}
					if (add) {
						imglist.Add(value);
					}
					base.Image = value;
					sendChangeEvent();
				}
			}
		}
		/// <summary>
		/// This listener will send an event every time the image list changes -- the coder must handle
		/// what the ensuing events do.
		/// </summary>
		public EventHandler OnImageListChange{
			get { return changeListener; }
			set { changeListener = value; }
		}
		private void sendChangeEvent() {
			EventHandler e = changeListener;
			if(e != null) {
				// Listeners always receive a null sender and null arguments.
				e(null, null);
			}
		}
	}
}
