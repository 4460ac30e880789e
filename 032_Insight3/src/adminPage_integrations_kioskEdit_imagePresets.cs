/*
 * Lets the user pick an image, first from the stored-image dialog and, if that returns nothing,
 * from a file. With pdfing set, the file filter also offers PDF files. A chosen PDF is queued
 * through admin.DrugRX() instead of being opened, so null is returned for it.
 */
using Microsoft.Ink;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations_kioskEdit_imagePresets : Form
    {

        public static Image findImage(normeto.libs.NORMETOAdmin admin)
        {
            // PDF files are not offered in this overload.
            return findImage(admin, false);
        }

        public static Image findImage(normeto.libs.NORMETOAdmin admin, bool pdfing)
        {
            invPage_kioskEdit_imageStorage iks = new invPage_kioskEdit_imageStorage(admin, pdfing);
            iks.ShowDialog();
            // A stored image ends the search, and the file dialog is never shown.
            if (iks.returnThis != null)
            {
                iks.Dispose();
                return iks.returnThis;
            }
            DialogResult dr = new DialogResult();
            Image returnThis = null;

            OpenFileDialog ofd = new OpenFileDialog();
            ofd.AutoUpgradeEnabled = true;
            ofd.CheckPathExists = true;
            ofd.Filter = pdfing ? "Images (*.jpg, *.png, *.bmp, *.gif)|*.jpg;*.png;*.bmp;*.gif|PDF Files (*.pdf)|*.pdf" : "Images (*.jpg, *.png, *.bmp, *.gif)|*.jpg;*.png;*.bmp;*.gif";
            ofd.FilterIndex = 1;
            // FileOk runs before the dialog closes. Any exception while queuing a PDF is caught,
            // and returnThis then stays null.
            ofd.FileOk += delegate // post filechoose action - SetPicture to selected image
            {
                if (ofd.FileName.ToLower().EndsWith(".pdf"))
                {
                    try
                    {
                        admin.DrugRX().AddToOrderQueue(OrderType.Misc, new DrugRXInkPDF(ofd.FileName, InkToPdfOption.Handwritten));
                        return;
                    }
                    catch (Exception)
                    {
                        return;
                    }
                }
                // reads in the image from the chosen file
                returnThis = Image.FromFile(ofd.FileName);

            };
            dr = ofd.ShowDialog();
            return returnThis;

        }
    }
}
