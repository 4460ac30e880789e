/*
 * Moves patient, employee and exam data between the local records and an external POS system,
 * which is reached through the static AccessWebService calls. Inbound calls fetch POS patients,
 * employees, billing codes, insurance plans, contact lenses and diagnosis codes, and map each one
 * into a local type. Outbound calls map local patients, routing slips and spectacle or contact
 * lens prescriptions into Interface* objects and send them. Ids travel both ways: a local record's
 * eppointid holds the POS id and acctid holds the local account id. After a POS create, the new
 * POS id is written back into the local patient or the prescription XML, so later calls update the
 * record instead of creating it again. The static conversion methods share one employee cache, and
 * the instance methods share a flag that blocks re-entry into the prescription upload.
 */
using BRIBERO;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.renlato.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Utilities = normeto.opti.utilities.Utilities;
using Resources = normeto.opti.renlato.Properties.Resources;

namespace normeto.opti.renlato
{
    /// <summary>
    /// One class serves as every external handler and supplier the local side asks for, so a single
    /// instance answers patient search, prescription upload, billing, employee, insurance, contact
    /// lens, diagnosis code and record lock requests. The only instance state is the re-entry flag;
    /// the employee cache is static and shared by all instances.
    /// </summary>
    public class Convert
        : IExternalPatientSearchHandler,
        IExternalRXHandler,
        IExternalBulkBillingHandler,
        IExternalEmployeeSupplier,
        IExternalBillCodeSupplier,
        IExternalInsuranceSupplier,
        IExternalContactsSupplier,
        IExternalRecordLocker,
        IExternalDiagnosisCodeSupplier
    {
        #region Members

        /// <summary>
        /// Fixed eppointid that getExternalList uses to find the Year Out employee among the old
        /// employees, or to create it. The same value is used for both the new record's id and its
        /// eppointid.
        /// </summary>
        private const int yearOutEmpId = 26470;
        /// <summary>
        /// Filled on the first call to getEmployeeID and then reused by every later call on any
        /// instance. Nothing in this class reloads it, so employees added after the first lookup
        /// are not seen by name matching.
        /// </summary>
        private static Employee[] allemps;
        /// <summary>
        /// Set only while updatePatientRX hands the changed exam to updateMCRX. A call to
        /// updatePatientRX that arrives during that save returns false straight away instead of
        /// uploading the same prescriptions again.
        /// </summary>
        private bool currentlyUpdating = false;

        #endregion

        #region Constructor

        /// <summary>
        /// Holds no setup; every call gets its data from AccessWebService or NORMETOAdmin.Admin at
        /// the time it runs.
        /// </summary>
        public Convert()
        {
        }

        #endregion

        #region IExternal-type methods

        /// <summary>
        /// Returns the name of the external system (ie. 'POS').
        /// </summary>
        public string getExternalSystemName()
        {
            // Fixed label for this integration; it is the same text used in the error messages of
            // returnPatsMatching.
            return "POS";
        }

        /// <summary>
        /// Returns strings that represent the available options for searching patients.
        /// </summary>
        public string[] returnSearchOptions()
        {
            // The options cover names, the two ids, address, birthday and phone. Email and
            // insurance id are absent, which matches the two criteria that returnPatsMatching
            // rejects with an exception.
            return new string[] { "Last, First", "First Last", "POS ID", "EMR ID", "Address", "Birthday", "Phone Number" };
        }

        /// <summary>
        /// Returns a merge of the new patient object with the old patient object, keeping the acctid and posid the same always
        /// </summary>
        /// <param name="newPat">The updated patient</param>
        /// <param name="oldPat">The original patient</param>
        public Patient mergePatient(Patient newPat, Patient oldPat)
        {
            // A null on either side returns the other object unchanged, with no copying; when both
            // are null the result is null.
            if (oldPat == null) return newPat;
            if (newPat == null) return oldPat;
            // The ids are copied only when the new value is nonzero, so a record fetched without a
            // POS id or account id keeps the old ones. For example, newPat.acctid 0 and
            // oldPat.acctid 512 leave 512 in place.
            if (newPat.eppointid != 0) oldPat.eppointid = newPat.eppointid;
            if (newPat.acctid != 0) oldPat.acctid = newPat.acctid;
            // From here on every field is copied without a check, so an empty or null value in
            // newPat clears the matching value in oldPat.
            oldPat.patient_last_name = newPat.patient_last_name;
            oldPat.patient_first_name = newPat.patient_first_name;
            oldPat.patient_middle_name = newPat.patient_middle_name;
            oldPat.patient_home_phone = newPat.patient_home_phone;
            oldPat.patient_work_phone = newPat.patient_work_phone;
            oldPat.patient_title = newPat.patient_title;
            oldPat.patient_sex = newPat.patient_sex;
            oldPat.birthday = newPat.birthday;
            oldPat.patient_address1 = newPat.patient_address1;
            oldPat.patient_address2 = newPat.patient_address2;
            oldPat.patient_city = newPat.patient_city;
            oldPat.patient_state = newPat.patient_state;
            oldPat.patient_zip = newPat.patient_zip;
            // Memo, default doctor and the other extra fields go through the pfields accessors,
            // not plain properties, and each is copied as the string that getValue returns.
            oldPat.setPatValue(Patient.pfields.memo, newPat.getValue(Patient.pfields.memo)); //comments
            oldPat.setPatValue(Patient.pfields.default_doctor, newPat.getValue(Patient.pfields.default_doctor)); //doctor
            // Only the insurance name entry of the primary and the secondary slot is copied; the
            // other insurance fields of oldPat are left as they were.
            oldPat.setPatientInsValue(Patient.ifields.insname, (int)Patient.inspos.pri, newPat.getPatientInsValue(Patient.ifields.insname, (int)Patient.inspos.pri));
            oldPat.setPatientInsValue(Patient.ifields.insname, (int)Patient.inspos.sec, newPat.getPatientInsValue(Patient.ifields.insname, (int)Patient.inspos.sec));
            oldPat.last_exam = newPat.last_exam;
            oldPat.setPatValue(Patient.pfields.occupation, newPat.getValue(Patient.pfields.occupation));
            oldPat.setPatValue(Patient.pfields.HIPPA_SIG, newPat.getValue(Patient.pfields.HIPPA_SIG));
            oldPat.setPatValue(Patient.pfields.Email_Address, newPat.getValue(Patient.pfields.Email_Address));
            oldPat.setPatValue(Patient.pfields.patient_type, newPat.getValue(Patient.pfields.patient_type));
            // oldPat is changed in place and returned, so the caller's own reference to the old
            // patient also shows the merged values.
            return oldPat;
        }

        /// <summary>
        /// Returns the Pats matching a specific criteria in the external system.
        /// </summary>
        /// <param name="criteria">A container for the search criteria.</param>
        /// <param name="alAddWrap">Audit wrapper that should be populated if we're searching a table</param>
        /// <returns>Returns array of Pats based on the search criteria.</returns>
        public Pat[] returnPatsMatching(ExternalPatientSearchCriteria criteria, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // The out parameter is cleared before the checks, so it is already null if one of the
            // exceptions below is thrown.
            alAddWrap = null;
            // The POS search cannot filter by email or insurance id, so these criteria raise an
            // ApplicationException before any request is sent, instead of being dropped silently.
            if (!string.IsNullOrEmpty(criteria.email)) throw new ApplicationException("Can not search POS by email");
            if (!string.IsNullOrEmpty(criteria.insuranceId)) throw new ApplicationException("Can not search POS by Ins ID");

            // The fields are copied one by one into the web service criteria; externalId becomes
            // the POS patient id and crystalId becomes the local (EMR) patient id.
            var ws_criteria = new InterfacePatientSearchCriteria();
            ws_criteria.active = criteria.active;
            ws_criteria.address1 = criteria.address1;
            ws_criteria.birthDate = criteria.birthDate;
            ws_criteria.firstName = criteria.firstName;
            ws_criteria.lastName = criteria.lastName;
            ws_criteria.locationId = criteria.locationId;
            ws_criteria.nickName = criteria.nickName;
            ws_criteria.phone = criteria.phone;
            ws_criteria.ssn = criteria.ssn;
            ws_criteria.patientIdPOS = criteria.externalId;
            ws_criteria.patientIdEMR = criteria.crystalId;

            // The normal limit comes from the SearchResults ini setting, and noLimit replaces it
            // with a cap of 300 rows. If the setting yields 0, the next line uses 20, so a search
            // never goes out with a zero limit.
            if (!criteria.noLimit) ws_criteria.resultLimit = IniSettings.GetIniValue<int>(IniSettings.Settings.SearchResults, null, null);
            else ws_criteria.resultLimit = 300;
            if (ws_criteria.resultLimit == 0) ws_criteria.resultLimit = 20;

            // searchPatsWebService always sets alAddWrap to null, so this search never produces an
            // audit wrapper.
            return searchPatsWebService(ws_criteria, out alAddWrap);
        }

        /// <summary>
        /// Returns the Patient matching a specific patient id, provided by POS
        /// </summary>
        /// <param name="patientIdPOS">The patient id in POS to match</param>
        /// <param name="ignoreerrors">(optional) To ignore any errors</param>
        public Patient getPatient(int patientIdPOS, bool ignoreerrors = false)
        {
            // Errors are handled by the static fetch; with ignoreerrors set, the flag is passed
            // straight to AccessWebService.getPatient.
            return getPatientFromPOS(patientIdPOS, ignoreerrors);
        }

        /// <summary>
        /// Creates or updates a patient in POS
        /// Also updates the supplied patient structure if necessary
        /// </summary>
        /// <param name="pat">The patient to save</param>
        public bool updatePatient(Patient pat)
        {
            // A patient whose eppointid is below 1 has no POS record yet, so one is created first.
            // createPOSwithEMRPat stores the new POS id in pat.eppointid, and the update that
            // follows then sends the full record to that id.
            InterfacePatient codePat = null;
            if (pat.eppointid < 1)
            {
                codePat = createPOSwithEMRPat(pat);
                // Returning here skips the update only when the create gives back null. In every
                // other case the update runs, and its result becomes the method's result.
                if (codePat == null) return false;
            }
            // For a patient that already exists this is the only call; for a new patient it runs
            // right after the create and can change pat.eppointid again if POS returns a different
            // id.
            return updatePOSwithEMRPat(pat);
        }

        /// <summary>
        /// Send billing code(s) to POS
        /// </summary>
        /// <param name="rs"></param>
        public void updateBillingCode(Rslip rs)
        {

            // The whole slip is converted into one procedure object and sent in one call; any
            // exception from the lookups or the service reaches the caller.
            InterfaceProcedure p = toInterfaceProcedures(rs);
            AccessWebService.addProcedure(p);
        }

        /// <summary>
        /// Send diagnosis code(s) to POS
        /// </summary>
        /// <param name="rs"></param>
        public void updateDiagnosisCode(Rslip rs)
        {
            // Same pattern as updateBillingCode: one diagnosis object per slip, sent in one call.
            InterfaceDiagnosis p = toInterfaceDiagnosis(rs);
            AccessWebService.addDiagnosis(p);
        }

        /// <summary>
        /// Converts a Rslip object to a InterfaceDiagnosis object.
        /// </summary>
        /// <param name="rs">Rslip to be converted</param>
        /// <returns>InterfaceDiagnosis version</returns>
        public InterfaceDiagnosis toInterfaceDiagnosis(Rslip rs)
        {
            InterfaceDiagnosis p = new InterfaceDiagnosis();
            // A null slip gives an empty diagnosis object, not null, so updateDiagnosisCode still
            // sends a request.
            if (rs == null) return p;

            AuditLog_RecordAction.AddWrapper adwpat = null;
            // The patient is loaded by the slip's acctid only to read its local account id and POS
            // id; the audit wrapper from this read is logged on the next line.
            Patient ipat = NORMETOAdmin.Admin.getPatient(rs.acctid, out adwpat);

            AuditLog_RecordAction.convertAndAdd(adwpat, NORMETOAdmin.DataActionType.None, "Copying Patient's RALNEDOR internal acctid and Eppointment ID to RenlaTo Interface Diagnosis", new List<NORMETOAdmin.SubDataType>(), null);

            // Each row from getDiags supplies its first column as the code. Every code is sent
            // with quantity 1, so a code listed twice produces two entries instead of a count of
            // 2.
            string[][] diags = rs.getDiags();
            List<InterfaceDiagnosis.IntDiagCodes> vdiag = new List<InterfaceDiagnosis.IntDiagCodes>();
            for (int i = 0; i < diags.Length; i++)
            {
                InterfaceDiagnosis.IntDiagCodes d = new InterfaceDiagnosis.IntDiagCodes();
                d.diagnosisCode = diags[i][0];
                d.quantity = 1;
                vdiag.Add(d);
            }
            p.diagnosisCodes = vdiag.ToArray();
            p.patientIdEMR = ipat.acctid;
            p.patientIdPOS = ipat.eppointid;
            // A slip with no Day uses today, and .Date drops the time, so the service date is
            // always midnight.
            p.serviceDate = (rs.Day.GetValueOrDefault(DateTime.Today)).Date;
            // The slip's employee ids are local ids; each is turned into the employee's POS id
            // (eppointid). The doctor goes to doctorAssociateID and the optician to associateID,
            // and an id of 0 or below leaves that field unset.
            if (rs.empid > 0)
            {
                Employee emp = NORMETOAdmin.Admin.getEmployee(rs.empid);
                p.doctorAssociateID = emp.eppointid;
            }
            if (rs.optiid > 0)
            {
                Employee emp = NORMETOAdmin.Admin.getEmployee(rs.optiid);
                p.associateID = emp.eppointid;
            }
            return p;
        }

        /// <summary>
        /// Converts a Rslip object to InterfaceProcedure object.
        /// </summary>
        /// <param name="rs">Rslip to be converted</param>
        /// <returns>InterfaceProcedure version</returns>
        public InterfaceProcedure toInterfaceProcedures(Rslip rs)
        {
            InterfaceProcedure p = new InterfaceProcedure();
            // A null slip gives an empty procedure object, so updateBillingCode still sends a
            // request.
            if (rs == null) return p;

            // In each bill row read here, column 0 is the bill id, column 2 a frame UPC, column 4
            // the quantity and column 5 the modifier; rows may be shorter than six columns.
            string[][] bills = rs.getBills();
            // The billing catalogue is loaded once for the whole slip, and a null result becomes
            // an empty array so the search below still runs.
            Billing[] availBills = NORMETOAdmin.Admin.getBills(false);
            if (availBills == null) availBills = new Billing[0];
            Billing rBill = null;
            List<InterfaceProcedure.IntProcCodes> vbills = new List<InterfaceProcedure.IntProcCodes>();

            foreach (string[] b in bills)
            {
                rBill = null;
                string billid = b[0];
                if (billid != null)
                {
                    // A linear scan by exact string match; if the catalogue holds the same billid
                    // twice, the last match wins.
                    for (int j = 0; j < availBills.Length; j++) if (string.Equals(availBills[j].billid, billid)) rBill = availBills[j];
                }
                // An unknown or null bill id uses a blank Billing that is never saved, so the row
                // is still sent with that blank object's CPT and quantity.
                if (rBill == null) rBill = new Billing(); //to catch unknown bill ids.  leave unsaved.

                string newDesc = rBill.description;
                string newFee = NORMETOAdmin.displayMoney(rBill.default_price, false);
                if (rBill.frame)
                {
                    long d = 0;
                    Int64.TryParse(b[2], out d);
                    if (d != 0)
                    {
                        Frame frm = NORMETOAdmin.Admin.getFrame(d.ToString(), true);
                        if (frm == null)
                        {
                            newFee = "0.00";
                            newDesc = rBill.description + " UPC:" + d + " ";
                        }
                        else
                        {
                            newFee = NORMETOAdmin.displayMoney(frm.sprice, false);
                            if (frm.name == null) frm.name = "";
                            newDesc = rBill.description + " UPC:" + d + " " + frm.name;
                        }
                    }
                }

                // The procedure code sent to POS is the catalogue CPT, not the slip's bill id.
                InterfaceProcedure.IntProcCodes ip = new InterfaceProcedure.IntProcCodes();
                ip.procedureCode = rBill.CPT;
                string mod = "";
                // The modifier is read only from rows with a sixth column. A null there is filled
                // with the catalogue default and written back into the slip row itself. Spaces are
                // removed before sending, so a modifier of "25 59" goes out as "2559".
                if (b.Length > 5)
                {
                    if (b[5] == null) b[5] = rBill.Modifier;
                    mod = b[5];
                }
                if (!string.IsNullOrEmpty(mod)) ip.procedureCodeModifiers = mod.Replace(" ", string.Empty);
                string quant = "";
                // A row with a fifth column supplies the quantity, and a null there is replaced by
                // "" in the row. An empty quantity falls back to the catalogue quant. For example,
                // "" with quant 1 sends 1, and "3" sends 3.
                if (b.Length > 4)
                {
                    if (b[4] == null) b[4] = "";
                    quant = b[4];
                }
                if (quant.Equals(""))
                {
                    quant = rBill.quant.ToString();
                }
                if (!(quant.Equals("")))
                {
                    int q = 0;
                    // Text that does not parse as an integer leaves quantity at the object's
                    // default instead of failing the slip.
                    if (Int32.TryParse(quant, out q))
                        ip.quantity = q;
                }

                vbills.Add(ip);
            }

            AuditLog_RecordAction.AddWrapper adwpat = null;
            // The patient is loaded after the codes are built, only to copy its two ids into the
            // procedure; the audit wrapper is logged right after.
            Patient ipat = NORMETOAdmin.Admin.getPatient(rs.acctid, out adwpat);

            AuditLog_RecordAction.convertAndAdd(adwpat, NORMETOAdmin.DataActionType.None, "Copying Patient's RALNEDOR internal acctid and Eppointment ID to RenlaTo Interface Procedure", new List<NORMETOAdmin.SubDataType>(), null);

            // Set the service etc.
            p.patientIdEMR = ipat.acctid;
            p.patientIdPOS = ipat.eppointid;
            if (rs.empid > 0)
            {
                Employee emp = NORMETOAdmin.Admin.getEmployee(rs.empid);
                p.doctorAssociateID = emp.eppointid;
            }
            if (rs.optiid > 0)
            {
                Employee emp = NORMETOAdmin.Admin.getEmployee(rs.optiid);
                p.associateID = emp.eppointid;
            }
            // Missing Day means today, with the time removed, as for diagnoses.
            p.serviceDate = (rs.Day.GetValueOrDefault(DateTime.Today)).Date;
            p.procedureCodes = vbills.ToArray();
            return p;
        }

        /// <summary>
        /// Returns a list of all employees from POS
        /// </summary>
        public List<Employee> getExternalList(Employee[] oldEmps)
        {
            // Fetches every POS employee, converts each one, and either merges it into a matching
            // old employee or adds it as new. Old employees that POS does not return are left out
            // of the list, and their active flag is not touched here.
            List<Employee> emps = new List<Employee>();
            var wsemps = AccessWebService.getEmployees();
            foreach (var e in wsemps)
            {
                try
                {
                    var emp = toEmployee(e);
                    // toEmployee returns null only for a null POS entry, and such entries are
                    // skipped.
                    if (emp == null)
                    {
                        continue;
                    }
                    bool merged = false;
                    // A match is by POS id through areEqual. The matched old employee is made
                    // active, gets the POS contact and name fields, and is returned in place of
                    // the new object, so its local empid and other settings stay as they were.
                    foreach (var oe in oldEmps) if (areEqual(emp, oe))
                        {
                            oe.active = true;
                            oe.master_admin = emp.master_admin;
                            oe.address = emp.address;
                            oe.city = emp.city;
                            oe.email = emp.email;
                            oe.first = emp.first;
                            oe.last = emp.last;
                            oe.middle = emp.middle;
                            oe.state = emp.state;
                            oe.zip = emp.zip;
                            oe.homeph = emp.homeph;
                            oe.workph = emp.workph;
                            oe.initials = emp.initials;
                            emps.Add(oe);
                            merged = true;
                            break;
                        }
                    // With no match, the converted employee is returned with empid 0.
                    if (!merged) emps.Add(emp);
                }
                catch (Exception e1)
                {
                    // A failure converting or merging one employee is logged, and the loop moves
                    // on to the next, so one bad record does not stop the import.
                    normeto.opti.utilities.Logger.Write("ERROR:" + e1);
                    normeto.opti.utilities.Logger.WriteError(e1);
                }
            }

            //fix up the year out
            bool foundYO = false;
            // The Year Out employee is looked up by its fixed POS id among the old employees, made
            // active and added to the result whether or not POS returned it.
            for (int i = 0; i < oldEmps.Length; i++) if (oldEmps[i].eppointid == yearOutEmpId)
                {
                    oldEmps[i].active = true;
                    emps.Add(oldEmps[i]);
                    foundYO = true;
                    break;
                }
            if (!foundYO)
            {
                // With no stored Year Out employee, one is built from the tagged settings string
                // in this call and given the fixed POS id, so every result contains exactly one
                // entry created from this fallback branch or the stored record.
                Employee EMRYO = new Employee(yearOutEmpId, "<b>Year</b><c>Out</c><l>YO</l><u>1</u><z>18</z><schedText>Year Out</schedText><hieUser>Year Out</hieUser><hiePass>Year Out</hiePass><dsCrInv>1</dsCrInv><dsMkPay>1</dsMkPay><exportPat>1</exportPat><ralnedorMsgShowNot>1</ralnedorMsgShowNot><ralnedorMsgAllowSend>1</ralnedorMsgAllowSend>", true);
                EMRYO.eppointid = yearOutEmpId;
                emps.Add(EMRYO);
            }

            return emps;
        }

        private bool areEqual(Employee a, Employee b)
        {
            // Nulls and POS ids below 1 never compare equal, so employees with no POS link are
            // never merged with one another.
            if (a == null || b == null) return false;
            if (a.eppointid < 1) return false;
            if (b.eppointid < 1) return false;
            return a.eppointid == b.eppointid;
        }

        /// <summary>
        /// utility method to convert an InterfaceEmployee to an Employee
        /// </summary>
        /// <param name="ie"></param>
        /// <returns></returns>
        private Employee toEmployee(InterfaceEmployee ie)
        {
            // Null input gives null, which getExternalList skips.
            if (ie == null) return null;

            // Each admin page flag that is set appends its fixed code and a comma, and the last
            // comma is then removed. For example, billing and employees set gives "9,3". Codes
            // appear in the order of these statements, not in numeric order, and a null adminPages
            // gives an empty string.
            var permstr = string.Empty;
            if (ie.adminPages != null)
            {
                StringBuilder sb = new StringBuilder();
                if (ie.adminPages.billing) sb.Append(9).Append(',');
                if (ie.adminPages.company) sb.Append(10).Append(',');
                if (ie.adminPages.computers) sb.Append(0).Append(',');
                if (ie.adminPages.defaults) sb.Append(1).Append(',');
                if (ie.adminPages.diagCodes) sb.Append(11).Append(',');
                if (ie.adminPages.eClaims) sb.Append(12).Append(',');
                if (ie.adminPages.email) sb.Append(13).Append(',');
                if (ie.adminPages.employees) sb.Append(3).Append(',');
                if (ie.adminPages.ePrescribe) sb.Append(24).Append(',');
                if (ie.adminPages.insurance) sb.Append(4).Append(',');
                if (ie.adminPages.integrations) sb.Append(2).Append(',');
                if (ie.adminPages.inventory) sb.Append(23).Append(',');
                if (ie.adminPages.invoices) sb.Append(5).Append(',');
                if (ie.adminPages.msWord) sb.Append(14).Append(',');
                if (ie.adminPages.patients) sb.Append(6).Append(',');
                if (ie.adminPages.recall) sb.Append(15).Append(',');
                if (ie.adminPages.reports) sb.Append(7).Append(',');
                if (ie.adminPages.routingSlip) sb.Append(22).Append(',');
                if (ie.adminPages.schedule) sb.Append(17).Append(',');
                if (ie.adminPages.tasks) sb.Append(16).Append(',');
                if (ie.adminPages.updates) sb.Append(18).Append(',');
                if (ie.adminPages.visionWeb) sb.Append(19).Append(',');
                if (ie.adminPages.vsp) sb.Append(21).Append(',');
                if (ie.adminPages.website) sb.Append(20).Append(',');
                if (sb.Length > 0) sb.Length--;
                permstr = sb.ToString();
            }
            // The same pattern builds the report list. For example, contactReport and salesReport
            // set gives "2,15", and a null reports object gives an empty string.
            var rptstr = string.Empty;
            if (ie.reports != null)
            {
                StringBuilder sb = new StringBuilder();
                if (ie.reports.billingCodeReport) sb.Append(1).Append(',');
                if (ie.reports.contactReport) sb.Append(2).Append(',');
                if (ie.reports.correspondenceReport) sb.Append(3).Append(',');
                if (ie.reports.dailyReport) sb.Append(4).Append(',');
                if (ie.reports.framesReport) sb.Append(5).Append(',');
                if (ie.reports.insuranceReceivable) sb.Append(6).Append(',');
                if (ie.reports.invoiceReport) sb.Append(7).Append(',');
                if (ie.reports.insuranceReceivablesInsurance) sb.Append(8).Append(',');
                if (ie.reports.medicalRecordsReport) sb.Append(9).Append(',');
                if (ie.reports.multiDayReport) sb.Append(10).Append(',');
                if (ie.reports.patientsReceivable) sb.Append(11).Append(',');
                if (ie.reports.patientsWithCredit) sb.Append(12).Append(',');
                if (ie.reports.recallReport) sb.Append(13).Append(',');
                if (ie.reports.referralsReport) sb.Append(14).Append(',');
                if (ie.reports.salesReport) sb.Append(15).Append(',');
                if (ie.reports.salesPaymentReport) sb.Append(16).Append(',');
                if (ie.reports.scheduleReport) sb.Append(17).Append(',');
                if (ie.reports.visionWebFramesReport) sb.Append(18).Append(',');
                if (ie.reports.userLogReport) sb.Append(19).Append(',');
                if (ie.reports.miscPaymentReport) sb.Append(20).Append(',');
                if (ie.reports.claimsReport) sb.Append(21).Append(',');
                if (ie.reports.customInvoiceReport) sb.Append(22).Append(',');
                if (ie.reports.patientsReceivableAsOfDate) sb.Append(23).Append(',');
                if (ie.reports.dailyProduction) sb.Append(24).Append(',');
                if (ie.reports.multiDayProduction) sb.Append(25).Append(',');
                if (ie.reports.insuranceReceivableAsOfDate) sb.Append(26).Append(',');
                if (ie.reports.clinicalQualityMeasures) sb.Append(27).Append(',');
                if (ie.reports.medicalRecordsChangeLog) sb.Append(28).Append(',');
                if (ie.reports.meaningfulUseMeasures) sb.Append(29).Append(',');
                if (ie.reports.highestRevenuePatientsReport) sb.Append(30).Append(',');
                if (sb.Length > 0) sb.Length--;
                rptstr = sb.ToString();
            }
            // The same pattern builds the permission list from ie.permissions, and a null
            // permissions object gives an empty string.
            var secstr = string.Empty;
            if (ie.permissions != null)
            {
                StringBuilder sb = new StringBuilder();
                if (ie.permissions.canAccessPatientsPage) sb.Append(0).Append(',');
                if (ie.permissions.canAccessBillingPage) sb.Append(1).Append(',');
                if (ie.permissions.canAccessTasksPage) sb.Append(2).Append(',');
                if (ie.permissions.canAccessSchedulePage) sb.Append(3).Append(',');
                if (ie.permissions.canAccessInventoryPage) sb.Append(4).Append(',');
                if (ie.permissions.canAccessReportsPage) sb.Append(5).Append(',');
                if (ie.permissions.canAccessRecordsPage) sb.Append(6).Append(',');
                if (ie.permissions.canAccessAdminPage) sb.Append(7).Append(',');
                if (ie.permissions.allowedToEditInvoices) sb.Append(8).Append(',');
                if (ie.permissions.allowedToVoidInvoices) sb.Append(9).Append(',');
                if (ie.permissions.allowedToCreateEmployees) sb.Append(10).Append(',');
                if (ie.permissions.allowedToEditMedRecordTemplate) sb.Append(11).Append(',');
                if (ie.permissions.allowedToChangeScheduleColors) sb.Append(12).Append(',');
                if (ie.permissions.allowedToDeleteRecurringAppointments) sb.Append(13).Append(',');
                if (ie.permissions.allowedToDeleteFromInventory) sb.Append(14).Append(',');
                if (ie.permissions.allowedToEditMedicalRecordInfo) sb.Append(15).Append(',');
                if (ie.permissions.allowedToDeleteMedicalRecords) sb.Append(16).Append(',');
                if (ie.permissions.allowedToEditMedicalRecords) sb.Append(17).Append(',');
                if (!ie.permissions.allowedToPrintRxAndMedRec) sb.Append(18).Append(',');
                if (ie.permissions.allowedToEditClinicalDecision) sb.Append(19).Append(',');
                if (sb.Length > 0) sb.Length--;
                secstr = sb.ToString();
            }

            // Only the home phone comes from POS; the work phone is formatted from an empty string
            // in the same local format.
            var homeph = Utilities.displayPhone(ie.homePhone, Utilities.DisplayPhoneType.EMR);
            var workph = Utilities.displayPhone(string.Empty, Utilities.DisplayPhoneType.EMR);
            var cellph = Utilities.displayPhone(string.Empty, Utilities.DisplayPhoneType.EMR);

            // Positional constructor: empid 0 marks a new local employee, and the provider,
            // optician, schedule and admin flags default to false when permissions is null. The
            // POS associateId becomes the employee's POS id, or 0 when it is missing.
            var emp = new Employee(
            0, ie.firstName, ie.lastName, ie.permissions != null ? ie.permissions.isProvider : false,
            ie.address1, ie.city, ie.state, ie.zipCode, ie.email, homeph,
            workph, ie.initials, null, null, null, null,
            ie.permissions != null ? ie.permissions.isOptician : false, null, null, null,
            ie.permissions != null ? ie.permissions.hasSchedule : false, null, null,
            permstr, rptstr, secstr, ie.password, true, ie.permissions != null ? ie.permissions.isAdmin : false,
            ie.npi, null, null,
            null, ie.associateId.GetValueOrDefault(0),
            null, null, null, null, null, null, null, null,
            false, true, false, 0, false, false, false, "", 0);
            // Whatever the constructor stored from ie.password, emp.password ends up as this fixed
            // literal.
            emp.password = "^>V<";
            return emp;
        }

        /// <summary>
        /// Sends prescription data to POS.
        /// Includes Cross-Referencing.
        /// </summary>
        /// <param name="mc">The prescription to send to POS</param>
        /// <param name="doctor">The doctor performing the prescription</param>
        /// <param name="posid">The POS patient id</param>
        public bool updatePatientRX(MedComp mc, Employee doctor, int posid)
        {
            // Returns false while this instance is saving the exam below, which stops the save
            // from starting a second upload.
            if (currentlyUpdating) return false;
            // A missing doctor, or one with empid 0, is replaced by a placeholder named "NA" with
            // POS id 0, so every prescription still carries doctor fields.
            if (doctor == null || doctor.empid == 0)
            {
                doctor = new Employee();
                doctor.last = "NA";
                doctor.first = "NA";
                doctor.eppointid = 0;
            }

            AuditLog_RecordAction.AddWrapper adwmc = null;
            // The spectacle section holds up to four slots, SP0 to SP3, each with right (OD) and
            // left (OS) values and the POS prescription id of each eye. The audit wrapper variable
            // is reused for the contact lens read later.
            var spxml = mc.getValue("SP", false, null, out adwmc);
            bool changed = false;
            bool error = false;
            if (!string.IsNullOrEmpty(spxml))
            {
                // Each non-empty slot becomes two POS prescriptions, eye 1 for OD and eye 2 for
                // OS, with rxType "spec1" to "spec4" from the slot index.
                for (short i = 0; i < 4; i++)
                {
                    var xml = CNIcomponent.getStrFromXML(spxml, "SP" + i);
                    if (string.IsNullOrEmpty(xml)) continue;
                    var patRx = new InterfaceRX();
                    // A stored OD id above 0 means the prescription already exists in POS and is
                    // updated; otherwise it is created, and the returned id is written into the
                    // slot XML so the next upload updates it.
                    patRx.patientRxID = CNIcomponent.getIntFromXML(xml, MedComp.ExtraInfo.ODrxid.ToString());
                    patRx.doctorLastName = doctor.last;
                    patRx.doctorFirstName = doctor.first;
                    patRx.doctorAssociateID = doctor.eppointid;
                    patRx.examType = 1;
                    patRx.patientIdEMR = mc.acctid;
                    patRx.examSource = 1;
                    patRx.rxType = "spec" + (i + 1);
                    patRx.add = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.OD_ADD));
                    patRx.axis = getShort(MedComp.getSPVal(xml, MedComp.SPFields.OD_AXIS));
                    patRx.cylinder = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.OD_CYL));
                    patRx.eye = 1;
                    patRx.isActive = true;
                    patRx.mono = MedComp.getSPVal(xml, MedComp.SPFields.OD_MPD);
                    patRx.notes = MedComp.getSPVal(xml, MedComp.SPFields.Notes);
                    patRx.pDFar = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.DPD));
                    patRx.pDNear = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.NPD));
                    // PRISM and BASE each hold a prism amount and a direction; they fill prism1
                    // and prism2.
                    string prism = MedComp.getSPVal(xml, MedComp.SPFields.PRISM);
                    patRx.prism1 = getDecimal(MedComp.getPrismVal(prism));
                    patRx.prism1Direction = MedComp.getPrismDirection(prism);
                    string base1 = MedComp.getSPVal(xml, MedComp.SPFields.BASE);
                    patRx.prism2 = getDecimal(MedComp.getPrismVal(base1));
                    patRx.prism2Direction = MedComp.getPrismDirection(base1);
                    patRx.segmentHeight = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.OD_SEG));
                    // The segment height direction is set to a single space only when a height
                    // parsed, so it is empty for a prescription with no segment.
                    if (patRx.segmentHeight != null) patRx.segmentHeightDirection = " ";
                    patRx.serviceDate = mc.startDateTime.GetValueOrDefault(DateTime.Today);
                    patRx.sphere = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.OD_SPH));
                    patRx.patientIdPOS = posid;

                    Logger.Write("writing sprx " + i + " OD " + patRx.patientRxID);
                    if (patRx.patientRxID > 0)
                        AccessWebService.updatePatientRX(patRx);
                    else
                    {
                        // A null create result sets error but does not stop the loop; that eye's
                        // id stays unstored and the next upload tries to create it again.
                        patRx = AccessWebService.createPatientRX(patRx);
                        if (patRx == null) error = true;
                        else
                        {
                            xml = CNIcomponent.updateXML(xml, MedComp.ExtraInfo.ODrxid.ToString(), patRx.patientRxID.ToString());
                            changed = true;
                        }
                    }

                    var patRx1 = new InterfaceRX();
                    // The OS id is read from xml after the OD id may have been written into it, so
                    // both ids are kept in the same slot string.
                    patRx1.patientRxID = CNIcomponent.getIntFromXML(xml, MedComp.ExtraInfo.OSrxid.ToString());
                    patRx1.doctorLastName = doctor.last;
                    patRx1.doctorFirstName = doctor.first;
                    patRx1.doctorAssociateID = doctor.eppointid;
                    patRx1.patientIdEMR = mc.acctid;
                    patRx1.examType = 1;
                    patRx1.examSource = 1;
                    patRx1.rxType = "spec" + (i + 1);
                    patRx1.add = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.OS_ADD));
                    patRx1.axis = getShort(MedComp.getSPVal(xml, MedComp.SPFields.OS_AXIS));
                    patRx1.cylinder = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.OS_CYL));
                    patRx1.eye = 2;
                    patRx1.isActive = true;
                    patRx1.mono = MedComp.getSPVal(xml, MedComp.SPFields.OS_MPD);
                    patRx1.notes = MedComp.getSPVal(xml, MedComp.SPFields.Notes);
                    patRx1.pDFar = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.DPD));
                    patRx1.pDNear = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.NPD));
                    // The left eye takes its prism from DPRISM and DBASE instead of the PRISM and
                    // BASE values used for the right eye.
                    string dprism = MedComp.getSPVal(xml, MedComp.SPFields.DPRISM);
                    patRx1.prism1 = getDecimal(MedComp.getPrismVal(dprism));
                    patRx1.prism1Direction = MedComp.getPrismDirection(dprism);
                    string dbase = MedComp.getSPVal(xml, MedComp.SPFields.DBASE);
                    patRx1.prism2 = getDecimal(MedComp.getPrismVal(dbase));
                    patRx1.prism2Direction = MedComp.getPrismDirection(dbase);
                    patRx1.segmentHeight = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.OS_SEG));
                    if (patRx1.segmentHeight != null) patRx1.segmentHeightDirection = " ";
                    patRx1.serviceDate = mc.startDateTime.GetValueOrDefault(DateTime.Today);
                    patRx1.sphere = getDecimal(MedComp.getSPVal(xml, MedComp.SPFields.OS_SPH));
                    patRx1.patientIdPOS = posid;

                    Logger.Write("writing sprx " + i + " OS " + patRx1.patientRxID);
                    if (patRx1.patientRxID > 0)
                        AccessWebService.updatePatientRX(patRx1);
                    else
                    {
                        patRx1 = AccessWebService.createPatientRX(patRx1);
                        if (patRx1 == null) error = true;
                        else
                        {
                            xml = CNIcomponent.updateXML(xml, MedComp.ExtraInfo.OSrxid.ToString(), patRx1.patientRxID.ToString());
                            changed = true;
                        }
                    }

                    // changed is never reset between slots, so once any id has been stored, every
                    // later slot is written back too, even if unchanged, and the result is the
                    // same text.
                    if (changed) spxml = CNIcomponent.updateXML(spxml, "SP" + i, xml);
                }
            }
            // The whole SP section of mc.xml is replaced only when at least one new id was stored.
            if (changed) mc.xml = CNIcomponent.updateXML(mc.xml, "SP", spxml);

            // The contact lens section holds up to three slots, CL0 to CL2, and each one is
            // uploaded per eye the same way as the spectacle slots, with rxType "cl1" to "cl3".
            var clxml = mc.getValue("CL", false, null, out adwmc);
            if (!string.IsNullOrEmpty(clxml))
            {
                for (short i = 0; i < 3; i++)
                {
                    var xml = CNIcomponent.getStrFromXML(clxml, "CL" + i);
                    // getCLFieldXML with true gives the right-eye fields; the OD values are read
                    // from that part, while the ids and the exam type are read from the full slot
                    // xml.
                    var xml_right = MedComp.getCLFieldXML(xml, true);
                    if (string.IsNullOrEmpty(xml)) continue;
                    var patRx = new InterfaceRX();
                    patRx.patientRxID = CNIcomponent.getIntFromXML(xml, MedComp.ExtraInfo.ODrxid.ToString());
                    patRx.doctorLastName = doctor.last;
                    patRx.doctorFirstName = doctor.first;
                    patRx.doctorAssociateID = doctor.eppointid;
                    patRx.rxType = "cl" + (i + 1);
                    patRx.examType = MedComp.getCLExamTypeName(xml, 0);
                    patRx.lensType = MedComp.getCLLensTypeName(xml, 0);
                    patRx.add = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Add));
                    patRx.axis = getShort(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Axis));
                    patRx.baseCurve = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Base_Curve));
                    patRx.bevelCurve = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Bevel_Curve));
                    patRx.bevelWidth = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Bevel_Width));
                    patRx.blend = MedComp.getCLVal(xml_right, MedComp.CLRXFields.BLEND);
                    patRx.cylinder = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Cylinder));
                    patRx.diameter = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Diameter));
                    patRx.dot = MedComp.getCLVal(xml_right, MedComp.CLRXFields.COLOR);
                    patRx.patientIdEMR = mc.acctid;
                    patRx.examSource = 1;
                    patRx.eye = 1;
                    patRx.isActive = true;
                    patRx.lensColor = MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Tint);
                    patRx.manufacturer = MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Manufacturer);
                    patRx.notes = MedComp.getCLVal(xml_right, MedComp.CLRXFields.Notes);
                    // A prescription counts as a trial only when its notes contain the exact text
                    // "Order Trials".
                    patRx.isTrial = !string.IsNullOrEmpty(patRx.notes) && patRx.notes.Contains("Order Trials");
                    patRx.patientIdPOS = posid;
                    patRx.periCurve = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Peri_Curve));
                    patRx.periWidth = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Peri_Width));
                    patRx.secondCurve = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_2nd_Curve));
                    patRx.secondWidth = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_2nd_Width));
                    patRx.segmentHeight = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Seg_Ht));
                    if (patRx.segmentHeight != null) patRx.segmentHeightDirection = " ";
                    patRx.series = MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Material);
                    patRx.serviceDate = mc.startDateTime.GetValueOrDefault(DateTime.Today);
                    patRx.sphere = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Sphere));
                    patRx.centerThick = getDecimal(MedComp.getCLVal(xml_right, MedComp.CLRXFields.OD_Cent_Thick));

                    Logger.Write("writing clrx " + i + " OD " + patRx.patientRxID + " " + patRx.notes);
                    // As for spectacles, a stored id above 0 is updated, and otherwise the
                    // prescription is created and its new id saved into the slot XML.
                    if (patRx.patientRxID > 0)
                        AccessWebService.updatePatientRX(patRx);
                    else
                    {
                        patRx = AccessWebService.createPatientRX(patRx);
                        if (patRx == null) error = true;
                        else
                        {
                            xml = CNIcomponent.updateXML(xml, MedComp.ExtraInfo.ODrxid.ToString(), patRx.patientRxID.ToString());
                            changed = true;
                        }
                    }

                    // The left-eye part is taken after the OD id may have been written into xml,
                    // so it comes from the updated slot.
                    var xml_left = MedComp.getCLFieldXML(xml, false);
                    var patRx1 = new InterfaceRX();
                    patRx1.patientRxID = CNIcomponent.getIntFromXML(xml, MedComp.ExtraInfo.OSrxid.ToString());
                    patRx1.doctorLastName = doctor.last;
                    patRx1.doctorFirstName = doctor.first;
                    patRx1.doctorAssociateID = doctor.eppointid;
                    patRx1.rxType = "cl" + (i + 1);
                    patRx1.examType = MedComp.getCLExamTypeName(xml, 1);
                    patRx1.lensType = MedComp.getCLLensTypeName(xml, 0);
                    patRx1.add = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Add));
                    patRx1.axis = getShort(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Axis));
                    patRx1.baseCurve = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Base_Curve));
                    patRx1.bevelCurve = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Bevel_Curve));
                    patRx1.bevelWidth = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Bevel_Width));
                    patRx1.blend = MedComp.getCLVal(xml_left, MedComp.CLRXFields.BLEND);
                    patRx1.cylinder = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Cylinder));
                    patRx1.diameter = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Diameter));
                    patRx1.dot = MedComp.getCLVal(xml_left, MedComp.CLRXFields.COLOR);
                    patRx1.patientIdEMR = mc.acctid;
                    patRx1.examSource = 1;
                    patRx1.eye = 2;
                    patRx1.isActive = true;
                    patRx1.lensColor = MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Tint);
                    patRx1.manufacturer = MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Manufacturer);
                    patRx1.notes = MedComp.getCLVal(xml_left, MedComp.CLRXFields.Notes);
                    patRx1.isTrial = !string.IsNullOrEmpty(patRx1.notes) && patRx1.notes.Contains("Order Trials");
                    patRx1.patientIdPOS = posid;
                    patRx1.periCurve = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Peri_Curve));
                    patRx1.periWidth = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Peri_Width));
                    patRx1.secondCurve = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_2nd_Curve));
                    patRx1.secondWidth = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_2nd_Width));
                    patRx1.segmentHeight = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Seg_Ht));
                    if (patRx1.segmentHeight != null) patRx1.segmentHeightDirection = " ";
                    patRx1.series = MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Material);
                    patRx1.serviceDate = mc.startDateTime.GetValueOrDefault(DateTime.Today);
                    patRx1.sphere = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Sphere));
                    patRx1.centerThick = getDecimal(MedComp.getCLVal(xml_left, MedComp.CLRXFields.OS_Cent_Thick));

                    Logger.Write("writing clrx " + i + " OS " + patRx1.patientRxID + " " + patRx1.notes);
                    if (patRx1.patientRxID > 0)
                        AccessWebService.updatePatientRX(patRx1);
                    else
                    {
                        patRx1 = AccessWebService.createPatientRX(patRx1);
                        if (patRx1 == null) error = true;
                        else
                        {
                            xml = CNIcomponent.updateXML(xml, MedComp.ExtraInfo.OSrxid.ToString(), patRx1.patientRxID.ToString());
                            changed = true;
                        }
                    }

                    // The slot is stored back into the CL section under its own "CL" + index tag.
                    if (changed) clxml = CNIcomponent.updateXML(clxml, "CL" + i, xml);
                }
            }
            // changed also covers the spectacle loop, so a new spectacle id alone causes the CL
            // section to be rewritten as well.
            if (changed) mc.xml = CNIcomponent.updateXML(mc.xml, "CL", clxml);

            if (changed)
            {
                // The flag is raised before the save, so any upload that the save triggers returns
                // false at once; it is cleared whether or not a save happened.
                currentlyUpdating = true;
                NORMETOAdmin.Admin.updateMCRX(mc);
            }
            currentlyUpdating = false;
            // true only when no create failed; results of the update calls are not checked, so
            // they do not affect the return value.
            return !error;
        }

        /// <summary>
        /// Returns all billing codes from POS
        /// </summary>
        public List<ExternalBillingCode> getExternalBillCodes()
        {
            var codes = new List<ExternalBillingCode>();
            // Every POS code is converted without filtering, in the order the service returns
            // them.
            foreach (var ibc in AccessWebService.getBillCodes()) codes.Add(toBillCode(ibc));
            return codes;
        }

        /// <summary>
        /// Converts an InterfaceBillCode to a BillCode
        /// </summary>
        private ExternalBillingCode toBillCode(InterfaceBillCode i)
        {
            var b = new ExternalBillingCode();
            // POS has a single procedure code, so it fills both billingCode and procedureCode.
            // Fee, category, type and the tax, misc, HL7 and optician flags are fixed defaults,
            // and place is always "11".
            b.billingCode = i.procedureCode;
            b.procedureCode = i.procedureCode;
            b.description = i.description;
            b.category = string.Empty;
            b.duration = i.timeToComplete;
            b.fee = decimal.Zero;
            b.includeHL7 = false;
            b.isFrame = i.isFrame;
            b.isFullExam = i.isFullExam;
            b.isMisc = false;
            b.isTaxed = false;
            b.place = "11";
            b.showOpti = false;
            b.showRoutingSlip = i.quickPickList;
            b.type = string.Empty;
            return b;
        }

        /// <summary>
        /// Returns all insurance providers from POS
        /// </summary>
        public List<Insurance> getExternalInsurance()
        {
            var codes = new List<Insurance>();
            // Every POS plan goes through toInsurance, which can return null, so the returned list
            // may contain null entries.
            foreach (var inv in AccessWebService.getInsurances()) codes.Add(toInsurance(inv));
            return codes;
        }

        /// <summary>
        /// Converts an InterfaceInsurance to an Insurance
        /// </summary>
        private Insurance toInsurance(InterfaceInsurance i)
        {
            // A missing plan number or one below 1 gives null; otherwise a new insurance with
            // local id 0 is made, carrying the plan name and the plan number as its POS id.
            var plnnum = i.planNumber.GetValueOrDefault(0);
            if (plnnum < 1) return null;
            var ins = new Insurance(0, string.Empty);
            ins.Name = i.planName;
            ins.eppointid = plnnum;
            return ins;
        }

        public bool areEqual(Insurance a, Insurance b)
        {
            // Ids below 1 never compare equal, so plans with no POS link never match one another.
            if (a.eppointid < 1) return false;
            if (b.eppointid < 1) return false;
            return a.eppointid.Equals(b.eppointid);
        }

        /// <summary>
        /// Returns all patients' persisent contact lens information from POS
        /// </summary>
        public List<ExternalContactLens> getContactInfo()
        {
            var codes = new List<ExternalContactLens>();
            // One entry per POS contact lens record, in service order.
            foreach (var icl in AccessWebService.getContacts()) codes.Add(toContactLens(icl));
            return codes;
        }

        /// <summary>
        /// Converts an InterfaceContactLens to an ExternalContactLens.
        /// </summary>
        private ExternalContactLens toContactLens(InterfaceContactLens i)
        {
            var c = new ExternalContactLens();
            c.manufacturerName = i.contactLensManufacturer;
            // With a brand the name becomes "Manufacturer/Brand", for example "Maker" and "Daily"
            // give "Maker/Daily"; without a brand it is the manufacturer alone.
            if (!string.IsNullOrEmpty(i.contactLensBrand)) c.manufacturerName += "/" + i.contactLensBrand;
            c.seriesName = i.contactLensName;
            return c;
        }

        /// <summary>
        /// Creates a POS lock.
        /// </summary>
        /// <param name="posRecordId">The pos record id to be locked.</param>
        /// <param name="associateId">The associate id</param>
        /// <returns>Returns "POS Locked" if POS does not return a lock id (i.e. if POS returns '0' for the lock id), otherwise null.</returns>
        public string checkIfLockExistsIfNotCreateLock(int posRecordId, int associateId, string hostname)
        {
            // The lock request names the calling machine, the POS record, the associate, a fixed
            // appId of 2 and the record type "Patient".
            var newLock = new InterfacePatientLock();
            newLock.pcName = hostname;
            newLock.posRecordId = posRecordId;
            newLock.appId = 2;
            newLock.recordType = "Patient";
            newLock.associateId = associateId;
            try
            {
                newLock = AccessWebService.createLock(newLock);

                // A lockId of 0 means POS did not grant the lock, and the method returns "POS
                // Locked". A nonzero lockId returns null.
                return (newLock.lockId == 0 ? "POS Locked" : null);
            }
            catch (ApplicationException e)
            {
                // Any exception from createLock is shown to the user, and the method then falls
                // through to return null.
                Logger.MessageBoxShow(e);
            }
            catch (Exception e)
            {
                Logger.MessageBoxShow(e);
            }
            return null;
        }

        /// <summary>
        /// Removes a POS lock.
        /// </summary>
        /// <param name="lockid">The lock id to be removed.</param>
        /// <returns>Returns true if POS removes the requested lock</returns>
        public bool removeLock(int lockid)
        {
            // The result comes straight from the service call.
            return AccessWebService.deleteLock(lockid);
        }

        /// <summary>
        /// Removes all locks matching a certain hostname
        /// </summary>
        /// <param name="hostname">The host name to remove</param>
        /// <returns>true if success</returns>
        public bool removeLocks(string hostname)
        {
            // Deletes every lock registered under this host name in one service call.
            return AccessWebService.deleteAllLocks(hostname);
        }

        /// <summary>
        /// Updates the internal diagnosis codes currently stored in the crystal database.
        /// </summary>
        public List<DiagCode> getExternalDiagCodes(NORMETOAdmin admin)
        {
            // The POS codes are fetched before the local PL codes are deleted, so a failed fetch
            // throws before anything is removed. After the delete, the local PL codes are rebuilt
            // from this fetch alone.
            var diags = AccessWebService.getDiagCodes();
            admin.deleteDiagCodes(DiagCode.diagType.PL);

            var dcs = new List<DiagCode>();
            foreach (var idg in diags)
            {
                var d = toDiagnosisCode(idg);
                // Only codes that createDiagCode accepts are returned, so the list can be shorter
                // than what POS sent.
                if (admin.createDiagCode(d, false)) dcs.Add(d);
            }
            return dcs;
        }

        /// <summary>
        /// Converts an InterfaceDiagnosisCode to a DiagCode.
        /// </summary>
        private DiagCode toDiagnosisCode(InterfaceDiagnosisCode i)
        {
            // The code is trimmed, so padded POS codes are stored without surrounding spaces;
            // every code is stored with type PL.
            var d = new DiagCode(i.diagnosisCode.Trim(), i.description, true, false, string.Empty, DiagCode.diagType.PL);
            return d;
        }

        private bool areEqual(DiagCode a, DiagCode b)
        {
            // Empty or null codes never match; otherwise the comparison is exact and
            // case-sensitive.
            if (string.IsNullOrEmpty(a.code)) return false;
            if (string.IsNullOrEmpty(b.code)) return false;
            return a.code.Equals(b.code);
        }

        #endregion

        #region Conversion methods

        public static Pat toPat(InterfacePatient p)
        {
            // The POS id is posPatientID when that is nonzero, otherwise patientId; a missing
            // emrAccountID becomes 0. The same fallback is used in toPatient and
            // createPOSwithEMRPat.
            return new Pat(p.emrAccountID.GetValueOrDefault(), 0, p.title, p.lastName, p.firstName, p.middleInitial, "", p.birthDate, "", "", p.homePhone, true, true, p.address1, (p.posPatientID != 0 ? p.posPatientID : p.patientId), 0, p.lastVisitDate, 1, 0);
        }


        private static long getLong(float? val)
        {
            // A missing value gives 0. Otherwise the value is scaled by 100 and cut toward zero,
            // so 12.34f gives 1234 and 1.999f gives 199.
            if (!val.HasValue) return 0L;
            return (long)(val * 100);
        }

        /// <summary>
        /// Converts string to a nullable short, returns null if string is empty or not able to parse into short
        /// </summary>
        /// <param name="val"></param>
        /// <returns></returns>
        private static short? getShort(string val)
        {
            // Null, empty or whitespace-only text gives null. Text that does not parse, or that
            // falls outside the short range, also gives null; for example "180" gives 180, while
            // "40000" and "abc" give null.
            if (string.IsNullOrEmpty(val) || string.IsNullOrEmpty(val.Trim())) return null;
            short shrt = 0;
            if (short.TryParse(val, out shrt)) return shrt;
            return null;
        }

        /// <summary>
        /// Converts from InterfacePatient to Patient
        /// </summary>
        /// <param name="p">The InterfacePatient object that should be converted.</param>
        /// <returns></returns>
        public static Patient toPatient(InterfacePatient p)
        {
            var pat = new Patient();
            // posPatientID is preferred, and patientId is used only when it is 0.
            pat.eppointid = p.posPatientID;
            if (pat.eppointid == 0) pat.eppointid = p.patientId;
            pat.acctid = p.emrAccountID.GetValueOrDefault(0);
            pat.patient_last_name = p.lastName;
            pat.patient_first_name = p.firstName;
            pat.patient_middle_name = p.middleInitial;
            // Phones are put into the local format. A non-empty work extension is appended
            // straight onto the formatted work phone, which toInterfacePatient later splits off
            // again after the twelfth character.
            pat.patient_home_phone = convertPhoneToEMR(p.homePhone);
            pat.patient_work_phone = convertPhoneToEMR(p.workPhone);
            if (!string.IsNullOrEmpty(p.workPhoneExtension)) pat.patient_work_phone += p.workPhoneExtension;
            pat.patient_title = p.title;
            // Only the first character of the gender text is kept, and an empty gender becomes a
            // space.
            pat.patient_sex = ((!string.IsNullOrEmpty(p.gender)) && p.gender.Length > 0) ? p.gender[0] : ' ';
            pat.birthday = p.birthDate;
            pat.patient_address1 = p.address1;
            pat.patient_address2 = p.address2;
            pat.patient_city = p.city;
            pat.patient_state = p.state;
            pat.patient_zip = p.zipCode;
            pat.setPatValue(Patient.pfields.memo, p.patientComments);
            pat.setPatValue(Patient.pfields.patient_type, p.patientReferral);
            // Here the default doctor is set from the name lookup, which can be an empty string;
            // the lines below overwrite it only when the lookup gives a nonzero number.
            pat.setPatValue(Patient.pfields.default_doctor, getEmployeeID(p.doctorName));
            // Plan numbers are parsed and matched against the local insurances by POS id; the
            // match's local insid is stored in the slot. Unparseable numbers or numbers with no
            // match leave the slot untouched, and with several matches the last one wins.
            if (!string.IsNullOrEmpty(p.primaryPlanNumber) || !string.IsNullOrEmpty(p.secondaryPlanNumber))
            {
                var ins = NORMETOAdmin.Admin.getInsurances();
                int pleppointid = -1;
                if (!string.IsNullOrEmpty(p.primaryPlanNumber)) if (int.TryParse(p.primaryPlanNumber, out pleppointid))
                    {
                        foreach (var i in ins)
                            if (i.eppointid.Equals(pleppointid)) pat.setPatientInsValue(Patient.ifields.insname, (int)Patient.inspos.pri, i.insid.ToString());
                    }
                if (!string.IsNullOrEmpty(p.secondaryPlanNumber)) if (int.TryParse(p.secondaryPlanNumber, out pleppointid))
                    {
                        foreach (var i in ins)
                            if (i.eppointid.Equals(pleppointid)) pat.setPatientInsValue(Patient.ifields.insname, (int)Patient.inspos.sec, i.insid.ToString());
                    }

            }
            pat.last_exam = p.lastVisitDate;
            pat.setPatValue(Patient.pfields.occupation, p.occupation);							//POS-6362 - adding occupation to patient
            // The HIPAA sign date is stored as display text, and toInterfacePatient reads it back
            // with readDate.
            pat.setPatValue(Patient.pfields.HIPPA_SIG, NORMETOAdmin.displayDate(p.hipaaSignDate));
            pat.setPatValue(Patient.pfields.Email_Address, p.email);
            // The doctor name is looked up a second time, and only a result that parses to a
            // nonzero id replaces the value set above.
            var posempstr = getEmployeeID(p.doctorName);
            var posempint = 0;
            int.TryParse(posempstr, out posempint);
            if (posempint != 0) pat.setPatValue(Patient.pfields.default_doctor, posempint.ToString());
            return pat;
        }

        private static string getEmployeeID(string name)
        {
            // The cache is loaded once for the whole process, and later lookups compare against
            // the same array.
            if (allemps == null) allemps = NORMETOAdmin.Admin.getAllEmps();
            foreach (var emp in allemps)
            {
                // The name must equal first and last name joined by one space exactly, case
                // included; this matches how toInterfacePatient builds doctorName. The first match
                // wins, and no match gives an empty string.
                if (name.Equals(emp.first + " " + emp.last))
                    return emp.empid.ToString();
            }
            return string.Empty;
        }

        private static decimal? getDecimal(string data)
        {
            // Empty text gives null and unparsable text gives null. Parsing uses the current
            // culture, so "1.25" gives 1.25 where the decimal mark is a period, and "+2.00" gives
            // 2.00.
            if (string.IsNullOrEmpty(data)) return null;
            decimal dec = 0;
            if (decimal.TryParse(data, out dec)) return dec;
            return null;
        }

        /// <summary>
        /// Converts a Patient object to an InterfacePatient object
        /// </summary>
        /// <param name="pat">The Patient Object that will be converted</param>
        /// <returns></returns>
        public static InterfacePatient toInterfacePatient(Patient pat)
        {
            var ipat = new InterfacePatient();
            // kind and version are fixed values sent with every patient; dateCreated and
            // dateModified are both the current time, even for an existing patient.
            ipat.kind = "Patient";
            ipat.version = 1394148173;
            ipat.dateCreated = DateTime.Now;
            // Both POS id fields carry the local eppointid, which is 0 for a patient not yet in
            // POS.
            ipat.patientId = pat.eppointid;
            ipat.posPatientID = pat.eppointid;
            ipat.emrAccountID = pat.acctid;
            ipat.dateModified = DateTime.Now;
            ipat.lastName = pat.patient_last_name;
            ipat.firstName = pat.patient_first_name;
            ipat.middleInitial = pat.patient_middle_name;
            ipat.homePhone = convertPhoneToPOS(pat.patient_home_phone);
            ipat.workPhone = convertPhoneToPOS(pat.patient_work_phone);
            // The POS phone field holds 12 characters, so anything after them is treated as the
            // extension, trimmed and cut to at most 5 characters. For example, a 12-character
            // number followed by " x1234567" gives the extension "x1234" and the bare number.
            if (ipat.workPhone != null && ipat.workPhone.Length > 12)
            {
                ipat.workPhoneExtension = ipat.workPhone.Substring(12).Trim();
                if (ipat.workPhoneExtension.Length > 5) ipat.workPhoneExtension = ipat.workPhoneExtension.Substring(0, 5);
                ipat.workPhone = ipat.workPhone.Substring(0, 12);
            }
            ipat.title = pat.patient_title;
            ipat.gender = pat.patient_sex.ToString();
            ipat.birthDate = pat.birthday;
            ipat.address1 = pat.patient_address1;
            // Both address lines are cut to 25 characters.
            if (ipat.address1 != null && ipat.address1.Length > 25) ipat.address1 = ipat.address1.Substring(0, 25);
            ipat.address2 = pat.patient_address2;
            if (ipat.address2 != null && ipat.address2.Length > 25) ipat.address2 = ipat.address2.Substring(0, 25);
            ipat.city = pat.patient_city;
            ipat.state = pat.patient_state;
            ipat.zipCode = pat.patient_zip;
            // A zip containing "--" is cleared instead of being sent.
            if (!string.IsNullOrEmpty(ipat.zipCode)) if (ipat.zipCode.Contains("--")) ipat.zipCode = "";
            ipat.patientComments = pat.getValue(Patient.pfields.memo);
            // The stored default doctor is a local employee id, which is sent as "first last";
            // getEmployeeID matches that same format on the way back.
            var drstr = pat.getValue(Patient.pfields.default_doctor);
            var drint = 0;
            int.TryParse(drstr, out drint);
            if (drint != 0)
            {
                var doc = NORMETOAdmin.Admin.getEmployee(drint);
                ipat.doctorName = doc.first + " " + doc.last;
            }
            // Insurance slots 0 and 1 hold local insurance ids; each is sent as the plan name and
            // the POS plan number. An exception from the lookup leaves both plan fields of that
            // slot unset.
            var insstr0 = pat.getPatientInsValue(Patient.ifields.insname, 0);
            var insint0 = 0;
            int.TryParse(insstr0, out insint0);
            if (insint0 != 0)
            {
                try
                {
                    var pri = NORMETOAdmin.Admin.getInsurance(insint0);
                    ipat.primaryPlanName = pri.Name;
                    ipat.primaryPlanNumber = pri.eppointid.ToString();
                }
                catch (Exception)
                {
                    //this API crashes on null dates.  its OK
                }
            }
            var insstr1 = pat.getPatientInsValue(Patient.ifields.insname, 1);
            var insint1 = 0;
            int.TryParse(insstr1, out insint1);
            if (insint1 != 0)
            {
                try
                {
                    var sec = NORMETOAdmin.Admin.getInsurance(insint1);
                    ipat.secondaryPlanName = sec.Name;
                    ipat.secondaryPlanNumber = sec.eppointid.ToString();
                }
                catch (Exception)
                {
                    //this API crashes on null dates.  its OK
                }
            }
            ipat.patientReferral = pat.getValue(Patient.pfields.patient_type);
            ipat.lastVisitDate = pat.last_exam;
            ipat.occupation = pat.getValue(Patient.pfields.occupation);
            // An unreadable or missing HIPAA date is sent as the current time, so the field is
            // never null.
            ipat.hipaaSignDate = NORMETOAdmin.readDate(pat.getValue(Patient.pfields.HIPPA_SIG));
            if (ipat.hipaaSignDate == null) ipat.hipaaSignDate = DateTime.Now;
            ipat.email = pat.getValue(Patient.pfields.Email_Address);
            if (!string.IsNullOrEmpty(ipat.email)) if ((!(ipat.email.Contains(".") && ipat.email.Contains("@") && (!ipat.email.EndsWith(".")))) || (ipat.email.EndsWith("@"))) ipat.email = "";
            return ipat;
        }

        /// <summary>
        /// Converts phone to format that POS expects
        /// </summary>
        public static string convertPhoneToPOS(string data)
        {
            // POS-side format of the shared phone formatter; toInterfacePatient's extension split
            // relies on a 12-character number from it.
            return Utilities.displayPhone(data, Utilities.DisplayPhoneType.POS);
        }

        /// <summary>
        /// Converts phone to format that EMR expects
        /// </summary>
        private static string convertPhoneToEMR(string data)
        {
            // Local-side format of the same formatter, used when a POS patient is read.
            return Utilities.displayPhone(data, Utilities.DisplayPhoneType.EMR);
        }

        /// <summary>
        /// Returns the Pats matching a specific criteria in POS.
        /// </summary>
        /// <param name="criteria">The API web service search criteria to be converted then matched</param>
        /// <param name="alAddWrap">(optional) Audit wrapper that should be populated if we're searching a table</param>
        /// <returns>Returns array of Pats based on the search criteria.</returns>
        public static Pat[] searchPatsWebService(InterfacePatientSearchCriteria criteria, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // No audit record is produced for a web service search.
            alAddWrap = null;
            var ipats = AccessWebService.getPatsWS(criteria);
            // A null reply gives null, not an empty array, so callers must check for it; otherwise
            // each POS patient is converted in order.
            if (ipats == null) return null;
            var pats = new Pat[ipats.Length];
            for (int i = 0; i < ipats.Length; i++)
                pats[i] = toPat(ipats[i]);
            return pats;
        }

        /// <summary>
        /// Returns a Patient object from POS based on the patient id provided
        /// </summary>
        /// <param name="posid">POS Patient Id</param>
        /// <param name="ignoreerrors">(optional) To ignore any errors</param>
        public static Patient getPatientFromPOS(int posid, bool ignoreerrors)
        {
            // The POS reply is converted with toPatient, so the default doctor and insurance
            // fields are resolved against local data.
            var ipat = AccessWebService.getPatient(posid, ignoreerrors);
            return toPatient(ipat);
        }

        /// <summary>
        /// Updates the EMR account number within POS for a specific patient
        /// </summary>
        /// <param name="posid">POS Patient id</param>
        /// <param name="acctid">EMR Patient id</param>
        public static void updatePOSwithEMRAcctid(int posid, int acctid)
        {
            // Fetches the full POS record, changes only the account id and sends the whole record
            // back, so every other field keeps its POS value.
            var ipat = AccessWebService.getPatient(posid, false);
            ipat.emrAccountID = acctid;
            AccessWebService.updatePatient(ipat);
        }

        /// <summary>
        /// Creates a POS patient record using the information from an EMR patient
        /// </summary>
        /// <param name="pat">EMR Patient</param>
        public static InterfacePatient createPOSwithEMRPat(Patient pat)
        {
            // The POS record is created first, and its returned id becomes pat.eppointid. A
            // patient with acctid 0 is then created locally; otherwise the existing local record
            // has its POS id saved.
            var ipat = AccessWebService.createPatient(toInterfacePatient(pat));
            pat.eppointid = (ipat.posPatientID != 0 ? ipat.posPatientID : ipat.patientId);
            if (pat.acctid == 0)
                ipat.emrAccountID = NORMETOAdmin.Admin.createPatient(pat);
            else
            {
                ipat.emrAccountID = pat.acctid;
                NORMETOAdmin.Admin.updatePatientEppointId(pat);
            }
            return ipat;
        }

        /// <summary>
        /// Updates a patient in POS
        /// Also updates the supplied patient structure if necessary -- eppointid can be updated
        /// </summary>
        /// <param name="pat">The patient to save</param>
        public static bool updatePOSwithEMRPat(Patient pat)
        {
            // The POS update may answer with a different posPatientID; in that case the local
            // record takes the new id and is saved, and that save's result is returned.
            var codepat = toInterfacePatient(pat);
            var retpat = AccessWebService.updatePatient(codepat);
            // A null reply counts as failure, and the local patient is not changed.
            if (retpat == null)
                return false;
            else if (retpat.posPatientID != codepat.posPatientID)
            {
                pat.eppointid = retpat.posPatientID;
                return NORMETOAdmin.Admin.updatePatientEppointId(pat);
            }
            return true;
        }

        #endregion

        /// <summary>
        /// called, if exists, on the first time the ralnedor is run after updating
        /// </summary>
        public void firstTimeRun(NORMETOAdmin admin)
        {
        }

        public static bool runOct1Update()
        {
            // Does nothing and returns false before the fixed cutoff date, so the command list
            // runs only on or after it.
            if (DateTime.Now.CompareTo(new DateTime(2015, 10, 1)) == -1) return false;

            //do the 1-Oct-2015 updates
            string aggregate = Resources.data;
            // The embedded command list is split on both carriage returns and line feeds with
            // empty entries dropped, so CRLF endings give no blank commands and each line is one
            // command.
            string[] allcommands = aggregate.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

            System.Console.WriteLine("running commands");
            for (int i = 0; i < allcommands.Length; i++)
            {
                // Lines starting with "--" are skipped as comments.
                if (string.IsNullOrEmpty(allcommands[i]) || allcommands[i].StartsWith("--")) continue;
                // runUpdate must report more than 0 for a pass. A failed command is logged with
                // its index and text, and the remaining commands still run.
                if (NORMETOAdmin.Admin.runUpdate(allcommands[i]) > 0)
                    Logger.Write(i + ": PASSED");
                else
                    Logger.Write("FAILED " + i + ": " + allcommands[i]);
            }

            // Returns true once the list has run, whether or not any command failed.
            return true;
        }
    }
}
