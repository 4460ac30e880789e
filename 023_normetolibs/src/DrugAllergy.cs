using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class drugallergyWrapper : Wrapper
    {
        private DrugAllergy allergyField;

        public drugallergyWrapper()
        {
        }
        
        public drugallergyWrapper(DrugAllergy allergy, int acctid)
            : base(acctid)
        {
            if (allergy == null)
                allergyField = new DrugAllergy();
            else
                allergyField = allergy;
            if (!string.IsNullOrEmpty(allergyField.Severity) && (allergyField.Severity.Length < 2))
                allergyField.Severity = convertAllergySeverity2ProblemSeverity(allergyField.Severity);
        }

        public DrugAllergy allergy
        {
            get { return allergyField; }
            set { allergyField = value; }
        }

        private void addToDatabase(NORMETOAdmin.DataViewType dataViewType)
        {
            allergyField.LastModifiedDate = DateTime.Now;
            allergyField.Reaction = NORMETOAdmin.notNull(allergyField.Reaction);
            allergyField.Severity = NORMETOAdmin.notNull(allergyField.Severity);
            allergyField.ID = NORMETOAdmin.notNull(allergyField.ID);
            allergyField.Status = NORMETOAdmin.notNull(allergyField.Status);

            addToDatabase((int)NORMETOConstants.FileType.DrugAllergy, NORMETOAdmin.XmlSerializeToString(allergyField), allergyField, dataViewType);
            DrugAllergyLog drugallergylog = new DrugAllergyLog();
            drugallergylog.Allergen = allergyField.getCodeAndDescriptionString();
            drugallergylog.Date = DateTime.Today;
            if (NORMETOAdmin.Admin.currentEmp != null)
                drugallergylog.EmployeeID = NORMETOAdmin.Admin.currentEmp.empid;
            else
                drugallergylog.EmployeeID = (int)eSpecialEmpID.unknown;
            drugallergylog.From = string.Empty;
            drugallergylog.ChangedField = "Allergen";
            drugallergylog.To = allergyField.getCodeAndDescriptionString();
            addToDatabase((int)NORMETOConstants.FileType.DrugAllergyLog, NORMETOAdmin.XmlSerializeToString(drugallergylog), drugallergylog, NORMETOAdmin.DataViewType.None);

            drugallergylog.ChangedField = "Reaction";
            drugallergylog.To = SelectableObject.ToString(SelectableItem.allergyreaction, allergy.Reaction);
            addToDatabase((int)NORMETOConstants.FileType.DrugAllergyLog, NORMETOAdmin.XmlSerializeToString(drugallergylog), drugallergylog, NORMETOAdmin.DataViewType.None);

            drugallergylog.ChangedField = "Status";
            drugallergylog.To = SelectableObject.ToString(SelectableItem.medstatus, allergyField.Status);
            addToDatabase((int)NORMETOConstants.FileType.DrugAllergyLog, NORMETOAdmin.XmlSerializeToString(drugallergylog), drugallergylog, NORMETOAdmin.DataViewType.None);

            drugallergylog.ChangedField = "Severity";
            drugallergylog.To = SelectableObject.ToString(SelectableItem.problemseverity, allergyField.Severity);
            addToDatabase((int)NORMETOConstants.FileType.DrugAllergyLog, NORMETOAdmin.XmlSerializeToString(drugallergylog), drugallergylog, NORMETOAdmin.DataViewType.None);
        }

        private void updateDatabase(NORMETOAdmin.DataViewType dataViewType)
        {
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            drugallergyWrapper wrap = retrieveFromDatabaseForFid(fid, out alAddWrap);
            allergyField.LastModifiedDate = DateTime.Now;
            allergyField.Reaction = NORMETOAdmin.notNull(allergyField.Reaction);
            allergyField.Severity = NORMETOAdmin.notNull(allergyField.Severity);
            allergyField.ID = NORMETOAdmin.notNull(allergyField.ID);
            allergyField.Status = NORMETOAdmin.notNull(allergyField.Status);

            NORMETOAdmin.Admin.updateEhrFile(fid, Wrapper.StrToByteArray(NORMETOAdmin.XmlSerializeToString(allergyField)),
                (int)NORMETOConstants.FileType.DrugAllergy, dataViewType, acctid);
            DrugAllergyLog drugAllergyLogEntry = new DrugAllergyLog();
            drugAllergyLogEntry.Allergen = allergyField.getCodeAndDescriptionString();
            drugAllergyLogEntry.Date = DateTime.Today;
            if (NORMETOAdmin.Admin.currentEmp != null)
                drugAllergyLogEntry.EmployeeID = NORMETOAdmin.Admin.currentEmp.empid;
            try
            {
                if (!wrap.allergy.getCodeAndDescriptionString().Equals(allergyField.getCodeAndDescriptionString()))
                {
                    drugAllergyLogEntry.ChangedField = "Allergen";
                    drugAllergyLogEntry.From = wrap.allergy.getCodeAndDescriptionString();
                    drugAllergyLogEntry.To = allergyField.getCodeAndDescriptionString();
                    drugAllergyLogEntry.Allergen = drugAllergyLogEntry.From;
                    addToDatabase((int)NORMETOConstants.FileType.DrugAllergyLog, NORMETOAdmin.XmlSerializeToString(drugAllergyLogEntry), drugAllergyLogEntry, NORMETOAdmin.DataViewType.None);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (!wrap.allergy.Reaction.Equals(allergyField.Reaction))
                {
                    drugAllergyLogEntry.ChangedField = "Reaction";
                    drugAllergyLogEntry.From = SelectableObject.ToString(SelectableItem.allergyreaction, wrap.allergy.Reaction);
                    drugAllergyLogEntry.To = SelectableObject.ToString(SelectableItem.allergyreaction, allergy.Reaction);
                    addToDatabase((int)NORMETOConstants.FileType.DrugAllergyLog, NORMETOAdmin.XmlSerializeToString(drugAllergyLogEntry), drugAllergyLogEntry, NORMETOAdmin.DataViewType.None);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (!wrap.allergy.Status.Equals(allergyField.Status))
                {
                    drugAllergyLogEntry.ChangedField = "Status";
                    drugAllergyLogEntry.From = SelectableObject.ToString(SelectableItem.medstatus, wrap.allergy.Status);
                    drugAllergyLogEntry.To = SelectableObject.ToString(SelectableItem.medstatus, allergyField.Status);
                    addToDatabase((int)NORMETOConstants.FileType.DrugAllergyLog, NORMETOAdmin.XmlSerializeToString(drugAllergyLogEntry), drugAllergyLogEntry, NORMETOAdmin.DataViewType.None);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                if (wrap.allergy.Severity != allergyField.Severity)
                {
                    drugAllergyLogEntry.ChangedField = "Severity";
                    drugAllergyLogEntry.From = SelectableObject.ToString(SelectableItem.problemseverity, wrap.allergy.Severity);
                    drugAllergyLogEntry.To = SelectableObject.ToString(SelectableItem.problemseverity, allergyField.Severity);
                    addToDatabase((int)NORMETOConstants.FileType.DrugAllergyLog, NORMETOAdmin.XmlSerializeToString(drugAllergyLogEntry), drugAllergyLogEntry, NORMETOAdmin.DataViewType.None);
                }
            }
            catch (Exception)
            {
            }
        }

        public void removeFromDatabase(NORMETOAdmin.DataViewType dataViewType)
        {
            NORMETOAdmin.Admin.removeEhrFile(fid, dataViewType);
        }

        public new void save(NORMETOAdmin.DataViewType dataViewType)
        {
            if (fid == 0)
                addToDatabase(dataViewType);
            else
                updateDatabase(dataViewType);
        }

        public List<drugallergyWrapper> retrieveFromDatabase(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return retrieveFromDatabaseForAcctid(acctid, out alAddWrap);
        }

        public static List<drugallergyWrapper> retrieveFromDatabaseForAcctid(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return retrieveFromDatabaseForAcctid(acctid, false, out alAddWrap);
        }
        public static List<drugallergyWrapper> retrieveFromDatabaseForAcctid(int acctid, bool ignoreAuditLog, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<drugallergyWrapper> list = new List<drugallergyWrapper>();

            File[] LocalList = NORMETOAdmin.Admin.getEHRFiles(acctid, (int)NORMETOConstants.FileType.DrugAllergy, ignoreAuditLog, out alAddWrap);
            if (!ignoreAuditLog)
                AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Drug Allergy");
            for (int i = 0; i < LocalList.Length; i++)
            {
                string xml = Wrapper.ByteArrayToStr(LocalList[i].data);
                drugallergyWrapper da = null;
                DrugAllergy drugAllergy = null;
                drugAllergy = NORMETOAdmin.Deserialize<DrugAllergy>(xml, true);
                da = new drugallergyWrapper(drugAllergy, acctid);
                da.fid = LocalList[i].fid;
                list.Add(da);
            }

             return list;
        }

        public drugallergyWrapper retrieveFromDatabaseForFid(int fid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            File locall = NORMETOAdmin.Admin.getEHRFile(fid, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Drug Allergy");
            string xml = Wrapper.ByteArrayToStr(locall.data);
            DrugAllergy ret = NORMETOAdmin.Deserialize<DrugAllergy>(xml, true);
            drugallergyWrapper list = new drugallergyWrapper(ret, acctid);
            list.fid = locall.fid;

            return list;
        }

        public override string ToString()
        {
            StringBuilder string1 = new StringBuilder();
            string1.Append(allergy.getCodeAndDescriptionString());
            if (allergy.Reaction != null)
            {
                string1.Append(" (").Append(SelectableObject.ToString(SelectableItem.allergyreaction, allergy.Reaction)).Append(")");
            }

            if (!"Active".Equals(allergy.Status))
                string1.Append(" ").Append(allergy.Status);

            return string1.ToString(); // does not print severity
        }

        /// <summary>
        /// Returns true if the given medication shares an ingredient with the allergen.
        /// </summary>
        /// <param name="drug"></param>
        /// <returns></returns>
        public bool checkDrugAllergy(Medication drug)
        {
            if (drug == null)
                return false;
            if (drug.Ingredients != null && allergy.Drug != null && allergy.Drug.Ingredients != null)
            {
                foreach (MedicationIngredient ing in drug.Ingredients)
                {
                    if (allergy.Drug.Ingredients.Find(t => t.RxCode.Equals(ing.RxCode)) != null)
                        return true;
                }
            }
            return false;

        }

        public bool checkMedication(medicationWrapper med)
        {
            return checkDrugAllergy(med.medication);
        }

        public static List<drugallergyWrapper> checkMedication(medicationWrapper med, int acctid, NORMETOAdmin admin, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return checkMedication(med.medication, acctid, admin, out alAddWrap);
        }

        public static List<drugallergyWrapper> checkMedication(MedicationOrder med, int acctid, NORMETOAdmin admin, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return checkMedication(med.Drug, acctid, admin, out alAddWrap);
        }

        public static List<drugallergyWrapper> checkMedication(Medication med, int acctid, NORMETOAdmin admin, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<drugallergyWrapper> list = new List<drugallergyWrapper>();
            AuditLog_RecordAction.AddWrapper addwrAllergies = null;
            List<drugallergyWrapper> allergyList = retrieveFromDatabaseForAcctid(acctid, out addwrAllergies);

            foreach (drugallergyWrapper allergy in allergyList)
            {
                if (allergy.checkDrugAllergy(med))
                {
                    list.Add(allergy);
                }
            }
            if (ValneVo.NotNullOrEmpty(list))
                alAddWrap = addwrAllergies;
            return list;
        }

        public static string getAllergyString(int acctid, bool summary, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getAllergyString(acctid, null, false, summary, out alAddWrap);
        }

        public static string getAllergyString(int acctid, List<drugallergyWrapper> drugAlrgWrapList, bool listPassed, bool summary, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            if (!listPassed)
                drugAlrgWrapList = retrieveFromDatabaseForAcctid(acctid, out alAddWrap);

            StringBuilder sb = new StringBuilder();
            if (ValneVo.NotNullOrEmpty(drugAlrgWrapList))
            {
                for (int i = 0; i < drugAlrgWrapList.Count; i++)
                {
                    drugallergyWrapper temp = drugAlrgWrapList[i];
                    if (!summary)
                    {
                        if (i == 0) //printing the titles
                            sb.AppendLine("Status, Drug, Reaction, Severity");

                        sb.Append(SelectableObject.ToString(SelectableItem.medstatus, temp.allergy.Status))
                        .Append(", ").Append(temp.allergy.getCodeAndDescriptionString()).Append(", ")
                        .Append(SelectableObject.ToString(SelectableItem.allergyreaction, temp.allergy.Reaction)).Append(", ")
                        .AppendLine(SelectableObject.ToString(SelectableItem.problemseverity, temp.allergy.Severity));
                    }
                    else
                    {
                        if ("Active".Equals(SelectableObject.ToString(SelectableItem.medstatus, temp.allergy.Status)))
                            sb.Append(temp.allergy.getCodeAndDescriptionString(Medication.DisplayText.BrandFirst)).Append(", ");
                    }
                }
            }
            if (sb.Length == 0) return "No Allergies";
            else
            {
                if (summary && sb.Length > 0)
                    sb.Length = sb.Length - 2;
                return sb.ToString();
            }
        }

        public static void populateListView(System.Windows.Forms.ListView listview, int acctid)
        {
            // Setup Columns
            listview.Columns.Clear();
            listview.Items.Clear();
            listview.View = System.Windows.Forms.View.Details;
            listview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

            System.Windows.Forms.ColumnHeader agent = new System.Windows.Forms.ColumnHeader();
            agent.Text = "Allergy Agent";
            agent.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            agent.Width = 300;

            System.Windows.Forms.ColumnHeader reaction = new System.Windows.Forms.ColumnHeader();
            reaction.Text = "Reaction";
            reaction.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            reaction.Width = 200;

            System.Windows.Forms.ColumnHeader severity = new System.Windows.Forms.ColumnHeader();
            severity.Text = "Severity";
            severity.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            severity.Width = 90;

            System.Windows.Forms.ColumnHeader status = new System.Windows.Forms.ColumnHeader();
            status.Text = "Status";
            status.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            status.Width = 90;

            listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { status, agent, reaction, severity });
            listview.ForeColor = System.Drawing.Color.Black;
            listview.FullRowSelect = true;
            listview.GridLines = true;
            listview.MultiSelect = false;
            listview.UseCompatibleStateImageBehavior = false;
            
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            List<drugallergyWrapper> allergies = getAllDrugAllergies(acctid, out alAddWrap);
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

            if (allergies.Count > 0)
            {
                foreach (object obj in allergies)
                {
                    if (obj is drugallergyWrapper)
                    {
                        drugallergyWrapper wrapper = (drugallergyWrapper)obj;
                        string[] str = new string[4];
                        if (string.IsNullOrEmpty(wrapper.allergy.Status))
                            str[0] = string.Empty;
                        else
                            str[0] = SelectableObject.ToString(SelectableItem.medstatus, wrapper.allergy.Status);
                        if (wrapper.allergy.Drug == null && (wrapper.allergy.SnomedCode == null || string.IsNullOrEmpty(wrapper.allergy.SnomedCode.CodeStr)))
                            str[1] = "(none)";
                        else
                            str[1] = wrapper.allergy.getCodeAndDescriptionString();
                        if (string.IsNullOrEmpty(wrapper.allergy.Reaction))
                            str[2] = string.Empty;
                        else
                            str[2] = SelectableObject.ToString(SelectableItem.allergyreaction, wrapper.allergy.Reaction);
                        if (string.IsNullOrEmpty(wrapper.allergy.Severity))
                            str[3] = string.Empty;
                        else
                            str[3] = SelectableObject.ToString(SelectableItem.problemseverity, wrapper.allergy.Severity);

                        System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(str);
                        item.Tag = wrapper;

                        listview.Items.Add(item);
                    }
                }
            }
            else
            {
                System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(new string[] { string.Empty, "Empty List", string.Empty, string.Empty });
                item.Tag = null;

                listview.Items.Add(item);
            }
        }

        public static List<drugallergyWrapper> getAllDrugAllergies(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            List<drugallergyWrapper> allAllergies = new List<drugallergyWrapper>();
            AuditLog_RecordAction.AddWrapper addwrAllergies = null;
            allAllergies.AddRange(retrieveFromDatabaseForAcctid(acctid, out addwrAllergies));
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, addwrAllergies);
            allAllergies.AddRange(NORMETOAdmin.Admin.getAllergiesExternal(acctid, out addwrAllergies));
            AuditLog_RecordAction.AddWrapper.addDataTypesFromOther(ref alAddWrap, addwrAllergies);
            return allAllergies;
        }

        public static string[] getAllAllergyCodes(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<drugallergyWrapper> allergyList = getAllDrugAllergies(acctid, out alAddWrap);
            return getAllAllergyCodes(allergyList);
        }

        public static string[] getAllAllergyCodes(List<drugallergyWrapper> list)
        {
            List<string> allergycodes = new List<string>();
            for (int i = 0; i < list.Count; i++)
                if (list[i].allergy != null && list[i].allergy.Drug != null && list[i].allergy.Drug.RxCode != null)
                    allergycodes.Add(list[i].allergy.Drug.RxCode);
            return allergycodes.ToArray();
        }

        public static string[] getAllAllergyNames(List<drugallergyWrapper> list)
        {
            List<string> allergynames = new List<string>();
            for (int i = 0; i < list.Count; i++)
                if (list[i].allergy != null && list[i].allergy.Drug != null)
                    allergynames.Add(list[i].allergy.getCodeAndDescriptionString());
            return allergynames.ToArray();
        }

        public static string convertAllergySeverity2ProblemSeverity(string allergycode)
        {
            switch (allergycode)
            {
                case "0": return string.Empty; 	//Unknown
                case "1": return "255604002";
                case "2": return "6736007";
                case "3": return "24484000";
                default: return string.Empty;
            }
        }
    }
}

namespace normeto.libs
{
    /// <remarks/>
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://tempuri.org/Orders.xsd")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "http://tempuri.org/Orders.xsd", IsNullable = false)]
    [System.Serializable()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class DrugAllergy
    {

        private Medication drugField;

        private string reactionField;

        private string statusField;

        private string idField;

        private string severityField;

        private bool startDateNotSetField;

        private System.DateTime startDateField;

        private bool endDateNotSetField;

        private System.DateTime endDateField;

        private System.DateTime lastModifiedDateField;

        private Code snomedCode;

        private bool ignoredSnomedCode;

        public override bool Equals(object obj)
        {
            if (obj is DrugAllergy)
            {
                DrugAllergy obj2 = (DrugAllergy)obj;
                if (!this.Drug.Equals(obj2.Drug))
                    return false;
                if (!this.ID.Equals(obj2.ID))
                    return false;
                if (!this.Reaction.Equals(obj2.Reaction))
                    return false;
                if (!this.Severity.Equals(obj2.Severity))
                    return false;
                if (!this.Status.Equals(obj2.Status))
                    return false;
                if (!this.StartDate.Equals(obj2.StartDate))
                    return false;
                if (!this.EndDate.Equals(obj2.EndDate))
                    return false;
                return true;
            }
            return false;
        }

        public bool RefersToSameAs(object obj)
        {
            if (obj is DrugAllergy)
            {
                DrugAllergy obj2 = (DrugAllergy)obj;
                if (!this.Drug.Equals(obj2.Drug))
                    return false;
                if (!this.Reaction.Equals(obj2.Reaction))
                    return false;
                if (!this.Severity.Equals(obj2.Severity))
                    return false;
                if (!this.Status.Equals(obj2.Status))
                    return false;
                if (!this.StartDate.Equals(obj2.StartDate))
                    return false;
                if (!this.EndDate.Equals(obj2.EndDate))
                    return false;
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            return "Allergy to " + this.getCodeAndDescriptionString(Medication.DisplayText.AsClassOfDrug);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public string getCodeAndDescriptionString(Medication.DisplayText? display = null)
        {
            StringBuilder string1 = new StringBuilder();
            if (Drug != null)
            {
                if (display == null)
                    string1.Append(Drug.ToString());
                else
                    string1.Append(Drug.ToString((Medication.DisplayText)display));
            }
            if (SnomedCode != null && !string.IsNullOrEmpty(SnomedCode.CodeStr))
            {
                if (string1.Length > 0)
                    string1.Append(" - ");

                string1.Append("SNOMED: ");
                StringBuilder string2 = new StringBuilder();
                if (!string.IsNullOrEmpty(SnomedCode.Description))
                    string2.Append(SnomedCode.Description);
                if (!string.IsNullOrEmpty(SnomedCode.CodeStr))
                {
                    if (string2.Length > 0)
                        string2.Append(" : ");
                    string2.Append(SnomedCode.CodeStr);
                }
                string1.Append(string2.ToString());
            }
            return string1.ToString();
        }

        public static DateTime? getEntryDate(DateTime? fileDate, DrugAllergy drugAlrg)
        {
            if (drugAlrg == null) return null;
            if (fileDate.isValid(false)) return fileDate;
            if (drugAlrg.StartDate.isValid()) return drugAlrg.StartDate;
            return null;
        }

        public static DateTime? getStartDate(DateTime? fileDate, DrugAllergy drugAlrg)
        {
            if (drugAlrg == null) return null;
            if (drugAlrg.StartDate.isValid()) return drugAlrg.StartDate;
            if (fileDate.isValid(false)) return fileDate;
            return null;
        }

        public static DateTime? getEndDate(DateTime? fileDate, DrugAllergy drugAlrg)
        {
            if (drugAlrg == null) return null;
            DateTime? startdate = getStartDate(fileDate, drugAlrg);
            if (startdate == null) return null;
            DateTime? endDateTime = null;
            if (drugAlrg.EndDate.isValid() &&
                DateTimeHelpers.isValidRange(startdate, drugAlrg.EndDate, false, false))
                endDateTime = drugAlrg.EndDate;
            return endDateTime;
        }

        /// <remarks/>
        public Medication Drug
        {
            get
            {
                return this.drugField;
            }
            set
            {
                this.drugField = value;
            }
        }

        /// <remarks/>
        public string Reaction
        {
            get
            {
                return this.reactionField;
            }
            set
            {
                this.reactionField = value;
            }
        }

        /// <remarks/>
        public string Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }

        /// <remarks/>
        public string ID
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        /// <remarks/>
        public string Severity
        {
            get
            {
                return this.severityField;
            }
            set
            {
                this.severityField = value;
            }
        }

        /// <remarks/>
        public bool StartDateNotSet
        {
            get
            {
                return this.startDateNotSetField;
            }
            set
            {
                this.startDateNotSetField = value;
            }
        }

        /// <remarks/>
        public System.DateTime StartDate
        {
            get
            {
                return this.startDateField;
            }
            set
            {
                this.startDateField = value;
            }
        }

        /// <remarks/>
        public bool EndDateNotSet
        {
            get
            {
                return this.endDateNotSetField;
            }
            set
            {
                this.endDateNotSetField = value;
            }
        }

        /// <remarks/>
        public System.DateTime EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }

        /// <remarks/>
        public System.DateTime LastModifiedDate
        {
            get
            {
                return this.lastModifiedDateField;
            }
            set
            {
                this.lastModifiedDateField = value;
            }
        }

        public Code SnomedCode
        { get { return snomedCode; } set { snomedCode = value; } }

        public bool IgnoreSnomedCode
        { get { return ignoredSnomedCode; } set { ignoredSnomedCode = value; } }
    }
}
