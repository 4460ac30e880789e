/*
 * Part of an integrations admin control. doWork runs on a BackgroundWorker and uses runtype to
 * pick one job: importing diagnosis or billing codes, running notifications, refreshing a named
 * catalog through the account bean, or downloading a catalog. The caller must set runtype,
 * runfilename, runCversion, runNversion and the related fields before starting the worker, because
 * doWork reads them directly. The other helpers resolve the location chosen for each integration,
 * return settings after calling the matching save method, supply status-change timestamps, and
 * build list view rows from stored XML.
 */
using System; 
using System.Collections; 
using System.Windows.Forms;

namespace Insight3
{
    public partial class adminPage_integrations:Callaren.AdminUserControl
    {
        public string abbdata;
        public string wisdata;
        public string edrdata;
        public string ogpdata;
        public string clxdata;
        public normeto.libs.CLLink[] abblink;
        public string contStatus, frameStatus;
        public normeto.libs.NORMETOAdmin admin;
        public string runCversion, runfilename, runNversion;
        public ArrayList xmls;
        private ComboBox abbLoc;
        private CheckBox chkAbbVS;
        private ComboBox ogpLoc;
        private ComboBox wisLoc;
        private ComboBox edrLoc;
        private ComboBox comboBox1;
        private ComboBox clxLoc;

        /// <summary>
        /// Numeric suffix added to the ogp and wis catalog names in doWork; zero means no suffix.
        /// </summary>
        private int runCatalog;
        /// <summary>
        /// Selects the doWork branch. The values 1 to 10 are handled, 5 returns at once, and any
        /// other value does nothing.
        /// </summary>
        public int runtype; 


        public virtual void doWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
             // Throws InvalidCastException unless doWork is wired to a BackgroundWorker's DoWork
             // event; the worker is passed on to each job.
             System.ComponentModel.BackgroundWorker bw = (System.ComponentModel.BackgroundWorker)sender;

             if (runtype == 1)
             {
                 readDiagCodes(runfilename, bw);
             }
             else if (runtype == 2)
             {
                 readBillCodes(runfilename, bw);
             }
             else if (runtype == 3)
             {
                 admin.stopAutoLogOff();
                 normeto.libs.CrystalBean acct = admin.getCbean();
                 // The catalog name is "abbcat", or "abbcat1" when the checkbox is checked.
                 string currcat = "abbcat";
                 if (chkAbbVS.Checked)
                     currcat += "1";

                 // The new version is written to the INI data only when the catalog update returns
                 // true.
                 if (acct.updateCLCatalog(runCversion, runNversion, currcat, bw))
                 {
                     admin.writeINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.ABB_CATALOG_LOAD, runNversion);
                 }
                 // The contact links are re-read after every update attempt, whether it succeeded
                 // or not.
                 abblink = admin.getCLLink(normeto.libs.CLProduct.ProductType.Contact, null);

             }
             else if (runtype == 4)
             {
                runNotifications(runfilename, bw, frameStatus, contStatus);
             }
             else if (runtype == 5)
             {
                 return;
             }
             else if (runtype == 6)
             {
                 admin.stopAutoLogOff();
                 // The name is built from runCatalog, for example 0 gives "ogpcat" and 2 gives
                 // "ogpcat2".
                 if (admin.getCbean().updateCLCatalog(runCversion, runNversion, "ogpcat" + (runCatalog == 0 ? "" : runCatalog.ToString()), bw))
                 {
                     admin.writeINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.OGP_CATALOG_STATUS, runNversion);

                 }
             }
             else if (runtype == 7)
             {
                 admin.stopAutoLogOff();
                 if (admin.getCbean().updateCLCatalog(runCversion, runNversion, "wiscat" + (runCatalog == 0 ? "" : runCatalog.ToString()), bw))
                 { 
                     admin.writeINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.WIS_CATALOG_STATUS, runNversion);
                 }
             }
             else if (runtype == 8)
             {
                 admin.stopAutoLogOff();
                 if (admin.getCbean().updateCLCatalog(runCversion, runNversion, "divcat", bw))
                 {
                     admin.writeINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.DIV_CATALOG_STATUS, runNversion);
                 }

             }
             else if (runtype == 9)
             {
                 admin.stopAutoLogOff();
                 if (admin.getCbean().updateCLCatalog(runCversion, runNversion, "edrcat", bw))
                 {
                     admin.writeINIData(normeto.libs.NORMETOAdmin.INI_FID_Types.EDR_CATALOG_STATUS, runNversion);
                 }
             }
             else if (runtype ==10)
             {
                 admin.stopAutoLogOff();
                 // Download exceptions are logged and swallowed, so the worker still completes
                 // without an error result.
                 try
                 {
                 normeto.opti.clx.CLXOrders.downloadCatalog(runfilename, admin, bw);
                 }
                 catch (Exception ex)
                 {
                     normeto.opti.utilities.Logger.WriteError(ex);
                 }
             }

        }

        /// <summary>
        /// Returns location 1 when the site is not multi-location or nothing is selected; otherwise
        /// returns the selected location's locid. The other get…LocID helpers follow the same rule
        /// with their own combo box.
        /// </summary>
        private int getABBLocID()
        {
            if (!admin.multiLocation || (abbLoc.SelectedIndex == -1))
                return 1;
            else
                return ((normeto.libs.NORMETOLocation)(abbLoc.SelectedItem)).locid;
        }
        private int getEDrLocID()
        {
            if (!admin.multiLocation || (edrLoc.SelectedIndex == -1))
                return 1;
            else
                return ((normeto.libs.NORMETOLocation)(edrLoc.SelectedItem)).locid;
        }
        private int getWISLocID()
        {
            if (!admin.multiLocation || (wisLoc.SelectedIndex == -1))
                return 1;
            else
                return ((normeto.libs.NORMETOLocation)(wisLoc.SelectedItem)).locid;
        }
        private int getCLXLocID()
        {
            if (!admin.multiLocation || (clxLoc.SelectedIndex == -1))
                return 1;
            else
                return ((normeto.libs.NORMETOLocation)(clxLoc.SelectedItem)).locid;
        }

        /// <summary>
        /// Calls saveABB before returning abbdata, so the result reflects that save step; the EDr,
        /// WIS and CLX getters below follow the same pattern.
        /// </summary>
        public virtual string getABBSettings()
        {
            saveABB();
            return abbdata;
        }
         public virtual string getEDrSettings()
        {
            saveEDr();
            return edrdata;
        }
        public virtual string getWisSettings()
        {
          saveWIS();
          return wisdata;
        }
         public virtual string getCLXSettings()
        {
            saveCLX();
            return clxdata;
        }
        public virtual string getContStatusChange(normeto.libs.ContactOrder fpd, string status, out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // If admin has no recorded change (null), the order date is used with a fixed "12:00"
            // time.
            string tmp = admin.getContStatusChange(fpd.acctid, fpd.fpid, status, out alAddWrap);
            if (tmp == null)
                tmp = normeto.libs.NORMETOAdmin.displayDate(fpd.orderDt) + " 12:00";
            return tmp;
        }

        public virtual string getFrameStatusChange(normeto.libs.FramePageData fpd,string status, 
            out normeto.libs.AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            
            
            // Same fallback as the contact version, but it uses the frame page's day field.
            string tmp = admin.getFrameStatusChange(fpd.acctid, fpd.fpid, status, out alAddWrap);
            if (tmp == null)
                tmp = normeto.libs.NORMETOAdmin.displayDate(fpd.day)+" 12:00";
            return tmp;

        }

        public virtual ListViewItem getLVItem(int num, string val)
        {

            // val may itself be XML; if it has an "a" element, that value replaces val.
            string val2 = normeto.libs.CNIcomponent.getStrFromXML(val, "a");
            if (val2 != null)
            {
                val = val2;
            }
            if (val == null)
                val = "";
            // Only one leading asterisk is removed, so "*X" becomes "X" and "**X" becomes "*X".
            if (val.StartsWith("*"))
                val = val.Substring(1);
            // Requires a valid selection in comboBox1; an index of -1 would make the xmls lookup
            // throw. The section is found by the tag named after num, for example "3".
            String tmp = normeto.libs.CNIcomponent.getStrFromXML((string)xmls[comboBox1.SelectedIndex], num.ToString());
            if (tmp == null)
            {
                tmp = "";
            }
            // The caption is looked up within that section by the cleaned val; a missing section
            // or key gives an empty caption.
            String caplet = normeto.libs.CNIcomponent.getStrFromXML(tmp, val);
            if (caplet == null)
            {
                caplet = "";
            }
            string[] item1 = { val, caplet };
            
            // Builds a row whose first column is the value and whose second is the caption.
            return new ListViewItem(item1);
        }

        private int getOGPLocID()
        {
            if (!admin.multiLocation || (ogpLoc.SelectedIndex == -1))
                return 1;
            else
                return ((normeto.libs.NORMETOLocation)(ogpLoc.SelectedItem)).locid;
        }

        public virtual string getOGPSettings()
        {
            // Unlike the other settings getters, this one returns null when the save step fails.
            if (!saveOGP())
                return null;
            return ogpdata;
        }

    }
}
