/*
 * Small handlers and helpers of the records page. Several menu and click events either hide the
 * shared list box, send F4, persist the load-all-tabs option or rotate a picture. The rest are
 * predicates that filter field containers and records, plus a count of the process's GUI objects
 * taken through GetGuiResources.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using normeto.libs;
using normeto.opti.utilities;
using Callaren;
using NORMETO_Interface;

namespace Insight3
{
    // Members that only the older copy in 032_Insight3 held (recPage.11.cs, recPage.16.cs, recPage.3.cs, recPage.31.cs, recPage_medCompUpdater.cs, recPage_tcs.cs).
    public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
    {
      /// <summary>
      /// A click on any tab hides the list box held in NORMETOListTextBox.lb.
      /// </summary>
      private void tab_Click(object sender, EventArgs e) {
          NORMETOListTextBox.lb.Visible = false;
      }

      private void printPopUp(object sender, EventArgs e) {
         SendKeys.Send("{F4}");
      }

        private void menuItemLoadAllTabs_Click(object sender, System.EventArgs e) {
            System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)sender;
            mi.Checked = !mi.Checked;
            // The state is flipped first, so the new checked value is the one stored in the ini.
            normeto.libs.NORMETOAdmin.setBoolIniValue("Records_PageOption_LoadAllTabs", mi.Checked);
        }

		public int GuiUserObjCount()
		{
			// Flag 1 asks Windows for this process's USER object count; unlike getUserObjects, the
			// Process object here is not disposed.
			return GetGuiResources(Process.GetCurrentProcess().Handle, 1);
		}

        public static void test()
        {
            System.Threading.Thread.Sleep(2000);
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
            {
               NORMETOAdmin.Admin.loadMainPage(new normeto.libs.loadMainEventArgs(Utilities.mwtype.PtMr, 648459));
            });
        }

        private void rotatePicRight(object sender, EventArgs e)
        {
            NORMETOPicPanel pic = new NORMETOPicPanel();
            pic.Init(acctid);
            Image img = pic.BackgroundImage;
            // Rotate90FlipNone turns the image a quarter turn clockwise, changing the same Image
            // object in place.
            img.RotateFlip(RotateFlipType.Rotate90FlipNone);
            pic.BackgroundImage = img;
            pic.Invalidate();
        }

        private void rotatePicLeft(object sender, EventArgs e)
        {
            NORMETOPicPanel pic = new NORMETOPicPanel();
            pic.Init(acctid);
            Image img = pic.BackgroundImage;
            img.RotateFlip(RotateFlipType.Rotate270FlipNone);
            pic.BackgroundImage = img;
            pic.Invalidate();
        }

        private bool isMedCompOnEditDate(MedCompExpando m)
        {
            // Only the day part is compared, so a record at any time on the edit date matches; a
            // null editDate compares as DateTime.MinValue.
            return m.medComp.date.Value.Date == editDate.GetValueOrDefault().Date;
        }

        private bool isOnDrugPage(FieldContainer fi)
        {
            // True when any placement of the field has the drug tab's page index.
            return fi.pages.Where(p => p.page == TabControl1.TabPages.IndexOf(tp_drug)).Count() > 0;
        }

        private bool isDrawableFieldContainer(FieldContainer f)
        {
            // A container is drawn only if it is visible and has controls, its type is not
            // ignored, and its default_page is not -1 and below TabCount (for example 0 to 4 with
            // five tabs).
            return f != null && f.field != null && f.fieldControls != null &&
                f.field.visible && f.field.default_page != -1 && f.field.default_page < TabControl1.TabCount &&
                f.fieldControls.Count > 0 && !ignoreFieldTypes.Contains(f.field.type);
        }

        private void noahTimerCallback(object e)
        {
            noahTimerCheck();
        }

        int getUserObjects()
        {
            using (Process p = Process.GetCurrentProcess())
            {
                // The using block disposes the Process object once the count is read.
                return GetGuiResources(p.Handle, 1);
            }
        }

private bool disposePrevLabels;

[DllImport("User32", EntryPoint = "GetGuiResources")]
private static extern int GetGuiResources(IntPtr hProcess, int uiFlags);
    }
}
