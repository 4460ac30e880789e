/*
 * A picture panel for one account's record images. The base's refresh hook runs Init, which loads
 * the account's files, logs a view audit, and passes decoded images with numbered names and
 * descriptions to setImages. The add hook opens a multi-select dialog and stores each readable
 * image for the account. It deletes the source file when the Delete_RecPic setting reads false,
 * then reloads.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DORSAREN;
using normeto.opti.utilities;

namespace normeto.libs
{
	public class NORMETOPicPanel:PicturePanel, IDisposable
	{
		private int acctid;
		/// <summary>
		/// Files from the last load; their positions give the numbers shown in image names.
		/// </summary>
		private File[] pbs;

		/// <summary>
		/// With the default acctid of 0, adding files does not reload the panel.
		/// </summary>
		public NORMETOPicPanel(int acctid = 0)
		{
			this.acctid = acctid;
			refreshData = Init;
			addButton = btnAddFile_Click;
		}

		private void btnAddFile_Click(object sender, EventArgs e)
		{
		    OpenFileDialog fd = new OpenFileDialog();
			fd.Filter = "All Images (*.jpg,*.jpeg,*.gif,*.bmp,*.png)|*.jpg;*.jpeg;*.gif;*.bmp;*.png" +
				"|JPEG Images (*.jpg,*.jpeg)|*.jpg;*.jpeg" +
				"|Gif Images (*.gif)|*.gif" +
				"|Bitmaps (*.bmp)|*.bmp" +
				"|PNG (*.png)|*.png" +
				"|All Files (*.*)|*.*";
			fd.FilterIndex = 1;
			fd.Multiselect = true;
			if (DialogResult.OK.Equals(fd.ShowDialog()))
			{
				String fileName = null;
				for (int i = 0; i < fd.FileNames.Length; i++)
				{
					fileName = fd.FileNames[i];
					try {
						// Opening and disposing the image checks that it decodes; a failing file
						// is reported and skipped, and the rest are still processed.
						using (Image img = Image.FromFile(fileName)) { }
					} catch (SystemException) {
						MessageBox.Show("This image is not a valid format. " + fileName, "Not a valid Image");
						continue;
					}
					FileInfo fi = new FileInfo(fileName);
					File f = new File(0, 0, acctid, 0, fi.Name, String.Empty, DateTime.Now, String.Empty, 0, null);
					f.data = File.getBytesFromFile(fileName, true);
					NORMETOAdmin.Admin.createMedRecImage(f);
					if (!IniSettings.GetIniValue<bool>(IniSettings.Settings.Delete_RecPic))
					{
						try {
							// Delete failures are ignored; the image is already stored.
							System.IO.File.Delete(fileName);
						} catch (Exception) { 
						}
					}
				}
				if (acctid != 0) Init(null, null);
			}
		}

		public void Init(int acctid)
        {
			this.acctid = acctid;
			Init(null, null);
        }

		public void Init(object sender, EventArgs e)
		{
			List<AuditLog_RecordAction.AddWrapper> wrappers = null;
			pbs = NORMETOAdmin.Admin.getMedRecImage(acctid, out wrappers);
			AuditLog_RecordAction.convertAndAdd2(wrappers, NORMETOAdmin.DataActionType.View, "Displaying", null);

			List<ImageNameDesc> inds = new List<ImageNameDesc>();
			for (int i = 0; i < pbs.Length; i++)
            {
				// Empty files are skipped, but i still advances, so numbering keeps gaps: if the
				// third file is empty, the next image is named "4) ".
				if (pbs[i].data == null || pbs[i].data.Length == 0)
                {
					continue;
                }
				ImageNameDesc ind = new ImageNameDesc();
				// The stream is not disposed, as Image.FromStream needs it open for the image's
				// lifetime.
				MemoryStream ms = new MemoryStream();
				ms.Write(pbs[i].data, 0, pbs[i].data.Length);
				ind.im = Image.FromStream(ms);
				ind.name = (i + 1).ToString() + ") " + pbs[i].filename;
				// The dated description is used when either description or filename is non-empty;
				// otherwise it is just the number.
				if (!string.IsNullOrEmpty(pbs[i].description) || !String.IsNullOrEmpty(pbs[i].filename))
				{
					ind.desc = Utilities.displayDate(pbs[i].date) + "  -  " + pbs[i].description + " [" + pbs[i].filename + "]";
				}
				else ind.desc = (i + 1).ToString();
				inds.Add(ind);
	        }
			setImages(inds.ToArray());
		}
	}
}
