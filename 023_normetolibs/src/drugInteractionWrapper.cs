using System;
using System.Collections.Generic;
using System.Text;
using normeto.libs;
using normeto.opti.utilities;
using System.Windows.Forms;

/**
 * Drug Interaction Wrapper
 * 
 * Wraps the DrugInteraction class.
 * Converts objects to xml and stores in the Database via the methods:
 * 
 * save : updates/adds the wrapped drugInteraction
 * removeFromDatabase : removes the wrapped drugInteraction
 * retrieveFromDatabase : returns all objects in the database
 * 
 **/ 

namespace normeto.libs
{
    /// <summary>
    /// Holds one drug-drug interaction pair and stores it as serialized XML in the admin file
    /// table. fid identifies the stored record and is 0 until the pair is first saved.
    /// </summary>
    public class drugInteractionWrapper : Wrapper
    {

        // field variables
        DrugInteraction interactionField;

        // constructor
        public drugInteractionWrapper(DrugInteraction interaction)
            : base(0, null)
        {
            // if object is null then declare; else intialize
            if (interaction == null)
                this.interactionField = new DrugInteraction();
            else
                this.interactionField = interaction;

            // if severity is 1 byte convert it to the appropriate string
            if (!string.IsNullOrEmpty(this.interactionField.Severity) && this.interactionField.Severity.Length < 2)
                interactionField.Severity = drugallergyWrapper.convertAllergySeverity2ProblemSeverity(this.interactionField.Severity);
        }

        // property methods
        public DrugInteraction interaction
        {
            get { return this.interactionField; }
            set { this.interactionField = value; }
        }

        // save a drugInteraction to the database;
        private void addToDatabase(NORMETOAdmin.DataViewType dataViewType) {
            // 10 is the record kind for interaction pairs. The retrieval methods read the same
            // kind, so the numbers must stay in step.
            addToDatabase(10, NORMETOAdmin.XmlSerializeToString(interactionField), interactionField, dataViewType);
        }
        private void updateDatabase() {
            NORMETOAdmin.Admin.updateAdminFile(this.fid, StrToByteArray(NORMETOAdmin.XmlSerializeToString(interactionField)));
        }
        /// <summary>
        /// fid 0 marks a pair not yet stored, so it is added. Any other fid overwrites the existing
        /// record in place.
        /// </summary>
        public void save(NORMETOAdmin.DataViewType dataViewType) {
            if (this.fid == 0)
                addToDatabase(dataViewType);
            else
                updateDatabase();
        }
        public List<drugInteractionWrapper> retrieveFromDatabase(out AuditLog_RecordAction.AddWrapper alAddWrap)
        {

            return retrieveFromDatabase<drugInteractionWrapper>(10, out alAddWrap);
        }
        /// <summary>
        /// Reads and deserializes every stored pair on each call, with no caching, and every
        /// interaction lookup goes through here. As each pair is loaded, the constructor turns a
        /// one-character severity into its problem severity text.
        /// </summary>
        public static List<drugInteractionWrapper> retrieveFromDatabase2() {
            List<drugInteractionWrapper> d = new List<drugInteractionWrapper>();
            File[] f = NORMETOAdmin.Admin.getAdminFiles(10);
            for (int i = 0; i < f.Length; i++)
            {
                String data = ByteArrayToStr(f[i].data);
                DrugInteraction di = NORMETOAdmin.Deserialize<DrugInteraction>(data, true);
                drugInteractionWrapper daw = new drugInteractionWrapper(di);
                // Set after construction because the constructor always passes fid 0 to the base.
                // Without it, a later save would add a second record instead of updating this one.
                daw.fid = f[i].fid;
                d.Add(daw);
            }
            return d;
        }

        // remove a drugInteraction from the database
        public void removeFromDatabase() {
            // A pair never saved has fid 0 and nothing to remove.
            if(this.fid != 0)
                NORMETOAdmin.Admin.removeAdminFile(this.fid);
        }

        public override string ToString()
        {
            StringBuilder rtn = new StringBuilder();
            return rtn.ToString();
        }

        // Determines if the drugDrugInteraction Pair contains the drug string med
        public bool containsDrug(string med) {

            // This form matches by name search, while the Medication overload uses
            // Medication.Equals, so the two can disagree for the same drug.
            if (this.interaction.DrugA.nameSearchMatches(med, true))
                return true;
            else if (this.interaction.DrugB.nameSearchMatches(med, true))
                return true;
            else
                return false;  
        }

        // Determines if the drugDrugInteraction Pair contains the drug string med in a medication object
        public bool containsDrug(Medication med) {

            if (medsEqual(this.interaction.DrugA, med))
                return true;
            else if (medsEqual(this.interaction.DrugB, med))
                return true;
            else
                return false;    
        }

        // given a drug string, get all drugDrugInteraction Pairs that contain that string in the database
        public static List<drugInteractionWrapper> interactionsContainingDrug(string med, NORMETOAdmin admin) {

            // results
            List<drugInteractionWrapper> rtn = new List<drugInteractionWrapper>();

            // retrieve all drugDrugInteractions
            
            List<drugInteractionWrapper> ddi = drugInteractionWrapper.retrieveFromDatabase2();

            // iterate and get all the interactions with med
            foreach(drugInteractionWrapper iactn in ddi) {
                if(iactn.containsDrug(med)){
                    rtn.Add(iactn);
                }
            }
            return rtn; 
        }

        // given a medication object, get all drugDrugInteraction Pairs that contain that medication object in the database
        public static List<drugInteractionWrapper> interactionsContainingDrug(Medication med, NORMETOAdmin admin) {

            // results
            List<drugInteractionWrapper> rtn = new List<drugInteractionWrapper>();

            // retrieve all drugDrugInteractions
            List<drugInteractionWrapper> ddi = drugInteractionWrapper.retrieveFromDatabase2();
            
            // iterate and get all the interactions with med
            foreach(drugInteractionWrapper iactn in ddi) {
                if(iactn.containsDrug(med)){
                    rtn.Add(iactn);
                }
            }
            return rtn; 
        }

        // given a drug string and an acctid, get all drugDrugInteraction Pairs that the drug string/acctid conflict with
        public static List<drugInteractionWrapper> getDrugDrugInteractions(string med, int acctid, NORMETOAdmin admin, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {

            // results
            List<drugInteractionWrapper> rtn = new List<drugInteractionWrapper>();
            // Stays null when no stored pair contains med, because the history, and with it the
            // audit entries, is then never read. Callers must allow a null list.
            alAddWrapList = null;

            // get all ddis with med
            List<drugInteractionWrapper> ddiWithMed = interactionsContainingDrug(med, admin);

            // if list Is Not null Or Empty
            if (ddiWithMed != null && ddiWithMed.Count > 0) {

                // get the patient medication history
                List<Medication> medHist = getPatientMedicationHistory(admin, acctid, out alAddWrapList);

                // compare medHist to ddiWithMed; if the medHist contains one of the ddiWithMed drugs add that ddi to the result list
                foreach(drugInteractionWrapper ddi in ddiWithMed){
                
                    // if med is != drugA; then it must be drugB; otherwise med is drugA
                    if (ddi.interaction.DrugA.nameSearchMatches(med, true)){
                        
                    
                        // compare med history to drugB
                        // if med history contains drugB add ddi then break
                        foreach(Medication medHistItem in medHist){
                            // Reached only when med names DrugA, so the pair is kept when the
                            // history holds DrugB. The break stops a pair from being added once
                            // per matching history entry.
                            if(medsEqual(medHistItem, ddi.interaction.DrugB)){
                                rtn.Add(ddi);
                                break;
                            }
                        }
                    }
                    else if (ddi.interaction.DrugB.nameSearchMatches(med, true)){
  
                        // compare med history to drugA
                        // if med history contains drugA add ddi then break
                        foreach(Medication medHistItem in medHist){
                            // A pair whose two drugs both match med is handled by the DrugA branch
                            // only. Here, DrugA is the partner looked up in the history.
                            if (medsEqual(medHistItem, ddi.interaction.DrugA)) {
                                rtn.Add(ddi);
                                break;
                            }
                        } 

                    }
                }
            }

            return rtn; 
        }

        // given a drug and an acctid, get all drugDrugInteraction Pairs that the drug string/acctid conflict with
        // for recommended pages which will check a given drug as part of a list of possible choices
        // compares ddi to drug and yields matches based on the combination of ddi and drug, not just drug contained in ddi
        public static List<drugInteractionWrapper> getPatientConflictsWithDrug(Medication med, int acctid, NORMETOAdmin admin, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {

            // results
            List<drugInteractionWrapper> rtn = new List<drugInteractionWrapper>();
            // Null unless at least one pair contains med, as in getDrugDrugInteractions.
            alAddWrapList = null;

            // get all ddis with med
            List<drugInteractionWrapper> ddiWithMed = interactionsContainingDrug(med, admin);

            // if list Is Not null Or Empty
            if (ddiWithMed != null && ddiWithMed.Count > 0) {

                // get the patient medication history
                List<Medication> medHist = getPatientMedicationHistory(admin, acctid, out alAddWrapList);

                // compare medHist to ddiWithMed; if the medHist contains one of the ddiWithMed drugs add that ddi to the result list
                foreach(drugInteractionWrapper ddi in ddiWithMed){
                
                    // if med is != drugA; then it must be drugB; otherwise med is drugA
                    if(medsEqual(med, ddi.interaction.DrugA)){
                        
                        // compare med history to drugB
                        // if med history contains drugB add ddi then break
                        foreach(Medication medHistItem in medHist){
                            // Same rule as the string version, but matched with medsEqual: DrugA
                            // wins when med equals both drugs, and the break adds each pair at
                            // most once.
                            if(medsEqual(medHistItem,ddi.interaction.DrugB)){
                                rtn.Add(ddi);
                                break;
                            }
                       }
                    }
                    else if(medsEqual(med, ddi.interaction.DrugB)){
  
                        // compare med history to drugA
                        // if med history contains drugA add ddi then break
                        foreach(Medication medHistItem in medHist){
                            if(medsEqual(medHistItem,ddi.interaction.DrugA)){
                                rtn.Add(ddi);
                                break;
                            }
                        }
                    }
                }
            }
            return rtn; 
        }

        /// <summary>
        /// Builds the history from externally imported medications first, then from those stored
        /// locally. Only MedicationOrder items count. The same drug can appear more than once,
        /// which the callers tolerate because they stop at the first match.
        /// </summary>
        private static List<Medication> getPatientMedicationHistory(NORMETOAdmin admin, int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList) {

            // results
            alAddWrapList = null;
            AuditLog_RecordAction.AddWrapper alAddWrap = null; // independent alAddWrap used for accumulating alAddWrapList
            List<Medication> medHist = new List<Medication>();

            // get the medications
            List<orderWrapper> medsToDecode = getPatientImportedMedHistory(admin,acctid, out alAddWrap);
            // Each source reports its own audit entry, and both are gathered into alAddWrapList.
            ValneVo.Add(ref alAddWrapList, alAddWrap);
            foreach (orderWrapper o in medsToDecode)
            {
                if (o.Order.Item is MedicationOrder)
                {
                    MedicationOrder mo = (MedicationOrder)o.Order.Item;
                    medHist.Add(mo.Drug);
                }
            }

            // now check the medications stored in the local system
            medsToDecode = getPatientSystemicMeds(admin, acctid, out alAddWrap);
            ValneVo.Add(ref alAddWrapList, alAddWrap);
            foreach (orderWrapper o in medsToDecode)
            {
                if (o.Order.Item is MedicationOrder)
                {
                    MedicationOrder mo = (MedicationOrder)o.Order.Item;
                    medHist.Add(mo.Drug);
                }
            }
            
            return medHist;
        }
        private static List<orderWrapper> getPatientImportedMedHistory(NORMETOAdmin admin, int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            List<orderWrapper> medsToDecode = admin.getMedicationsExternal(acctid, out alAddWrap);

            return medsToDecode;
        }

        private static List<orderWrapper> getPatientSystemicMeds(NORMETOAdmin admin, int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap) {

            // this function retrieves medications in the local system
            List<orderWrapper> medsToDecode = orderWrapper.retrieveMedicationsFromDatabase(acctid, out alAddWrap);

            return medsToDecode;
        }
       
        /**
         * Show Drug Warning
         * Takes a severity, drugA and drugB
         * User Preferences affect which alerts are shown
         **/
        public static void showDrugWarning(string severity, string drugA, string drugB) {
            // Alert levels follow the order of entries in the problem severity list, so Mild,
            // Moderate and Severe must stay in rising order there. A Severe pair alerts when any
            // of the three preferences is on. A Moderate pair alerts when medium or high is on,
            // and a Mild pair only when high is on. An index below Mild's shows nothing.
            SelectableItem[] severityObjectList = SelectableItem.problemseverity;
            int mild = SelectableObject.getIndexFromData(severityObjectList, "Mild");
            int moderate = SelectableObject.getIndexFromData(severityObjectList, "Moderate");
            int severe = SelectableObject.getIndexFromData(severityObjectList, "Severe");
            int index = SelectableObject.getIndex(severityObjectList, severity);

            if (index >= severe) {
                if (Utilities.recPage_alert_high || Utilities.recPage_alert_medium || Utilities.recPage_alert_low)
                    MessageBox.Show("Potential Drug-Drug interaction between " + drugA.ToString() + " which conflicts with " + drugB.ToString() + "!");
            } else if (index >= moderate) {
                if (Utilities.recPage_alert_medium || Utilities.recPage_alert_high)
                    MessageBox.Show("Potential Drug-Drug interaction between " + drugA.ToString() + " which conflicts with " + drugB.ToString() + "!");
            } else if (index >= mild) {
                if (Utilities.recPage_alert_high)
                    MessageBox.Show("Potential Drug-Drug interaction between " + drugA.ToString() + " which conflicts with " + drugB.ToString() + "!");
            }
        }

        /**
         * Med Equals
         * helper function to test a med and a ddi medication and see if they match
         **/
        private static bool medsEqual(Medication a, Medication b) {
            return a.Equals(b, false);
        }

        /**
         * populateListView
         * 
         * Takes a reference to a listview
         * retrieves drug/drug interactions from database
         * populates all the ddis to the list view
         **/
        public static void populateListView(ListView list) {

            // clear out contents
            list.Items.Clear();

            // retrieve all drug/drug interaction objects
            List<drugInteractionWrapper> ddiList = drugInteractionWrapper.retrieveFromDatabase2();

            // iterate list and add to view
            foreach (drugInteractionWrapper ddi in ddiList) {
                // A null severity is passed as empty text so the lookup always gets a string.
                string[] lvItem = {ddi.interaction.DrugA.ToString(),
                          ddi.interaction.DrugB.ToString(),
                          SelectableItem.ToString(SelectableItem.problemseverity, ddi.interaction.Severity??"")
                         };
                ListViewItem item = new ListViewItem(lvItem);
                // The wrapper itself, with its fid, is kept on the row so the selected item can be
                // edited or removed.
                item.Tag = ddi;
                list.Items.Add(item);
            }
        }
    }
}
