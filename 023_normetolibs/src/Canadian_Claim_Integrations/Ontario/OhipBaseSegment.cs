using normeto.opti.utilities;
using System;
using System.CodeDom.Compiler;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Security.Permissions;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Schema;
using System.Security.Cryptography;

namespace normeto.libs.Canadian_Claim_Integrations.Ontario
{
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable]
    public class OhipBaseSegment : hLinkBaseSegment
    {
        [NonSerialized, XmlIgnoreAttribute]
        private System.Data.DataTable healthServiceCodeFields;
        private string dtXml;
        private string versionCode;
#if !MakeMVP
        public string MCEDT_UserName
        {
            get
            {
                return FtpUser;
            }
        }

        public string MCEDT_Password
        {
            get
            {
                return FtpPass;
            }
        }

        public string ServiceUserMUID
        {
            get
            {
                return ProviderULI;
            }
        }
#endif
        private bool autoClaimCreation;
        public bool AutoClaimCreation
        {
            get
            {
                return this.autoClaimCreation;
            }
            set
            {
                this.autoClaimCreation = value;
            }
        }

        private string racfID;
        public string RacfID
        {
            get
            {
                return this.racfID;
            }
            set
            {
                this.racfID = value;
            }
        }
        private string defSaveLoc;
        public string DefSaveLoc
        {
            get
            {
                return this.defSaveLoc;
            }
            set
            {
                this.defSaveLoc = value;
            }
        }


        private string masterNum;
        public string MasterNum
        {
            get
            {
                return this.masterNum;
            }
            set
            {
                this.masterNum = value;
            }
        }

        public string VersionCode
        {
            get
            {
                return this.versionCode;
            }
            set
            {
                this.versionCode = value;
                OnPropertyChanged("VersionCode");
            }
        }
        private int batchID; //increments at batch time.
        public int BatchID
        {
            get
            {
                return this.batchID;
            }
            set
            {
                if (value > 999) batchID = 1;
                else batchID = value;
            }
        }

        [XmlIgnore()]
        public virtual System.Data.DataTable HealthServiceCodes
        {
            get
            {
                return this.healthServiceCodeFields;
            }
            set
            {
                this.healthServiceCodeFields = value;
                if (healthServiceCodeFields.Rows.Count > 0)
                    dtXml = normeto.opti.utilities.Utilities.SerializeDataTable(healthServiceCodeFields);
                else dtXml = "";
                OnPropertyChanged("HealthServiceCodes");
            }
        }
        public string DtXML
        {
            get
            {
                return this.dtXml;
            }
            set
            {
                this.dtXml = value;
                healthServiceCodeFields = normeto.opti.utilities.Utilities.DeserializeDataTable(dtXml);
            }
        }

        public class OhipEDT
        {

            public string Ohip_user;
            public string Ohip_pw;
            private static FileStream objStream;
#if !MakeMVP

            private void Main(string[] args)
            {
                objStream = new FileStream("C:\\IMSExampleLog.txt", FileMode.Create);
                TextWriterTraceListener txtListener = new TextWriterTraceListener(objStream);
                Trace.Listeners.Add(txtListener);
                Trace.AutoFlush = true;
                Trace.Flush();
                Trace.Listeners.Remove(txtListener);
                objStream.Close();
            }

            public bool UpdatePwd(string newPW, OhipBaseSegment settings, ref string msg)
            {
                if (newPW.Length < 6 || newPW.Length > 7)
                {
                    msg += "Password must be between 6-8 characters long";
                    return false;
                }
                //do not reuse PW1-PW14
                //if nth4digits(new) = nth4digits(PW1) through PW14, throw new exception
                //if last4digits(new) = last4digits(PW1) through PW14, throw new exception
                List<string> PW = new List<string>() { "GOV", "ONT", "JAN", "FEB" };
                var arrPWStrings = new string[14];

                string one = arrPWStrings[0];
                if (newPW.Substring(0, 4) == one.Substring(0, 4) || (newPW.Substring(4, newPW.Length - 4) == one.Substring(4, one.Length - 4)))
                {
                    msg += "Password resembles too closely to a previously used password. The first 4 and last 2-4 characters must not many any of the last 14 used passwords";
                    return false;
                }
                if (newPW.Contains(settings.racfID))
                {
                    msg += "Password cannot contain your Ministry appointed RACF ID";
                    return false;
                }
                foreach (string s in PW)
                {
                    if (newPW.Contains(s))
                    {
                        msg += "Password cannot contain " + s + " within it";
                        return false;
                    }
                }
                return true;
            }

#endif
        }
    }
}
