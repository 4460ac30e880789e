/*
 * Builds required-field rules for patients from setup data and checks a Patient against them. The
 * constructor loads all patient fields, relabels the online-portal field, and parses each
 * configured entry. A plain name becomes a required field, and names joined by " -OR- " become a
 * group in which any one filled field is enough. Validate runs both lists through IsFieldValid,
 * which reads the value, adjusts phones, dates and insurance ids, then tests for emptiness, and
 * records one "is required." line per failure. Entries are matched against Field.text, so the
 * relabel must come before parsing.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace normeto.libs
{
    public class PatientValidator
    {
        #region RequiredFieldType enum
        public enum RequiredFieldType
        {
            NotRequired = 0,
            Required = 1,
            Conditional = 2
        }
        #endregion

        /// <summary>
        /// Every patient field; used for name lookup in the constructor and for GetEligibleFields.
        /// </summary>
        private Field[] allFields;

        // Main Lists
        private List<Field> requiredFields;
        /// <summary>
        /// Each inner list is one OR group; the group passes when any member is filled.
        /// </summary>
        private List<List<Field>> conditionalFields;

        public PatientValidator(string[][] patientDefaults)
        {
            // Get all patient fields.
            allFields = LinkedFields.getPatientFields();

            // if we have the Online Portal Authorization field, let's rename it
            int portalFieldIndex = System.Array.FindIndex(allFields, delegate(Field f) { return (f.fid == (int)LinkedFields.patientFields.onlinePortal); });
            // FindIndex returns -1 when there is no portal field, and then nothing is renamed.
            if (portalFieldIndex >= 0)
            {
                // GetFieldFromName matches on text, so configured entries must name this field by
                // the new label, not its previous one.
                allFields[portalFieldIndex].text = "Email / Declined";
            }


            // Initialize lists.
            requiredFields = new List<Field>();
            conditionalFields = new List<List<Field>>();

            // Get the required fields from the database
            string[] rf = patientDefaults[(int)setupVars.patienttab.RequiredFields];

            // Any exception during parsing is caught and ignored, keeping only the fields added
            // before it. For example, a null entry in rf throws at StartsWith and ends parsing of
            // the remaining entries.
            try
            {
                if (rf != null)
                {
                    // Loop through and split
                    for (int j = 0; j < rf.Length; j++)
                    {
                        // A leading "*" is removed, so "*Birth Date" and "Birth Date" resolve to
                        // the same field.
                        string f = rf[j];

                        // If string has to leading asterisk ("*"), strip it out.
                        if (f.StartsWith("*"))
                            f = f.Substring(1);

                        // Check for OR
                        if (f.IndexOf("-OR-") == -1)
                        {
                            // There's no OR, it's a flat, required field.
                            Field requiredField = GetFieldFromName(f);
                            // Names with no matching Field are silently dropped rather than
                            // treated as required.
                            if (requiredField != null)
                            {
                                requiredFields.Add(requiredField);
                            }
                        }
                        else
                        {
                            // There's an OR, which means it's a conditional field.
                            List<Field> conditionalItem = new List<Field>();
                            // Detection looks for "-OR-", but splitting needs the spaced " -OR- ".
                            // "Home Phone -OR- Cell Phone" gives two names, while "A-OR-B" stays
                            // one unmatched name and leaves the group empty.
                            string[] fieldList = f.Split(new string[] { " -OR- " }, StringSplitOptions.RemoveEmptyEntries);
                            for (int k = 0; k < fieldList.Length; k++)
                            {
                                Field conditionalField = GetFieldFromName(fieldList[k]);
                                if (conditionalField != null)
                                    conditionalItem.Add(conditionalField);
                            }

                            // The group is added even when empty, and an empty group never passes
                            // in Validate.
                            conditionalFields.Add(conditionalItem);
                        }
                    }
                }
            }
            catch (Exception e) { }
        }


        // Validates the patient as an existing (not newly added) patient.
        public PatientValidationResult Validate(Patient p)
        {
            // With add false, every required field goes through the full value check.
            return Validate(p, false);
        }

        /// <summary>
        /// Returns a PatientValidationResult object that tells us if the patient is valid (based on required fields) plus
        /// what's wrong (as well as all the required fields).
        /// </summary>
        public PatientValidationResult Validate(Patient p, bool add)
        {
            bool isValid = true;
            StringBuilder errorMessage = new StringBuilder();

            // Check standard required fields.
            if (requiredFields != null)
            {
                for (int i = 0; i < requiredFields.Count; i++)
                {
                    Field f = requiredFields[i];
                    // Each failing required field adds its own line, for example "Birth Date is
                    // required.".
                    if (!IsFieldValid(p, f, add))
                    {
                        isValid = false;
                        errorMessage.Append(f.text).AppendLine(" is required.");
                    }
                }
            }

            // Check the *OR* fields (as long as at least one field passes, we're good).
            if (conditionalFields != null)
            {
                for (int i = 0; i < conditionalFields.Count; i++)
                {
                    List<Field> eh = conditionalFields[i];
                    List<string> myFieldList = new List<string>();

                    bool eitherValue = false;
                    // Stops at the first filled member. Names are collected as it goes, so the
                    // message lists every member only when none passes.
                    for (int j = 0; j < eh.Count; j++)
                    {
                        Field f = eh[j];
                        myFieldList.Add(f.text);

                        if (IsFieldValid(p, f, add))
                        {
                            eitherValue = true;
                            break;
                        }
                    }

                    if (!eitherValue)
                    {
                        isValid = false;
                        // Example: a group of Home Phone and Cell Phone, both empty, yields "Home
                        // Phone OR Cell Phone is required.".
                        errorMessage.Append(string.Join(" OR ", myFieldList.ToArray())).AppendLine(" is required.");
                    }
                }
            }

            // ErrorContent is always a string; it is empty when the patient is valid.
            return new PatientValidationResult(isValid, errorMessage.ToString());
        }

        /// <summary>
        /// Checks to see if a Patient's field value is valid.
        /// </summary>
        private bool IsFieldValid(Patient p, Field f, bool add)
        {
            // When we're adding, only the fields below are checked, so if any other field
            // comes up empty and we're adding, just return true.
            if (add && f.fid != (int)LinkedFields.patientFields.authorized &&
                       f.fid != (int)LinkedFields.patientFields.eligpatid &&
                       f.fid != (int)LinkedFields.patientFields.professionalid &&
                       f.fid != (int)LinkedFields.patientFields.employerid &&
                       f.fid != (int)LinkedFields.patientFields.group_number &&
                       f.fid != (int)LinkedFields.patientFields.indivi_number &&
                       f.fid != (int)LinkedFields.patientFields.suscriber_number &&
                       f.fid != (int)LinkedFields.patientFields.patient_home_phone &&
                       f.fid != (int)LinkedFields.patientFields.portal_pwd_reset &&
                       f.fid != (int)LinkedFields.patientFields.phone_3 &&
                       f.fid != (int)LinkedFields.patientFields.phone_2 &&
                       f.fid != (int)LinkedFields.patientFields.sig_file &&
                       f.fid != (int)LinkedFields.patientFields.onlinePortal &&
                       f.fid != (int)LinkedFields.patientFields.sex &&
                       f.fid != (int)LinkedFields.patientFields.driver_license &&
                       f.fid != (int)LinkedFields.patientFields.birth_date &&
                       f.fid != (int)LinkedFields.patientFields.insid &&
                       f.fid != (int)LinkedFields.patientFields.insid2 &&
                       f.fid != (int)LinkedFields.patientFields.ins3_id &&
                       f.fid != (int)LinkedFields.patientFields.optica_patient_id)
            {
                // On add, we don't care anymore!
                return true;
            }
            else
            {
                // Reached when not adding, or when adding and the field is one of those listed
                // above.
                AuditLog_RecordAction.AddWrapper auditWrapper = null;
                // The value is read up front for every field; several branches below replace it
                // with values taken straight from the patient.
                string val = LinkedFields.getPatientValue(f.fid, p, null, null, null, null, null, null, NORMETOAdmin.Admin, null, null, null, null, false, null, out auditWrapper);

                if (f.fid == (int)LinkedFields.patientFields.employer_id)
                {
                    // For this field the text value is not checked; only a nonzero primary doctor
                    // employee id counts as filled.
                    if (p.getPrimaryDrEmpid() == 0)
                        return false;
                    else
                        return true;
                }
                else
                {
                    // Check standard fields.
                    if (f.fid == (int)LinkedFields.patientFields.patient_home_phone ||
                        f.fid == (int)LinkedFields.patientFields.phone_2 ||
                        f.fid == (int)LinkedFields.patientFields.phone_3 ||
                        f.fid == (int)LinkedFields.patientFields.portal_pwd_reset)
                    {
                        // Example: "(555) 123-4567" loses its parentheses and dash to become "555
                        // 1234567". The space at index 3 is then removed, giving "5551234567".
                        val = val.Replace("(", "").Replace(")", "").Replace("-", "").Trim();
                        if (val.Length > 3 && val[3] == ' ') val = val.Substring(0, 3) + val.Substring(4);
                        // MVP-459
                        if (f.fid == (int)LinkedFields.patientFields.portal_pwd_reset)
                        {
                            // For this field any space in the first ten characters fails, e.g.
                            // "555123 4567" has a space at index 6.
                            if (val.IndexOf(' ') != -1 && val.IndexOf(' ') < 10) return false; 
                        }


                        // At least ten characters must remain after cleanup, so "555-1234" fails
                        // with seven.
                        if (val.Length < 10) return false;
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.birth_date)
                    {
                        // Only dashes are stripped; the emptiness test at the end decides
                        // validity.
                        val = val.Replace("-", "").Trim();
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.ssn ||
                        f.fid == (int)LinkedFields.patientFields.Dol)
                    {
                        // Slashes are removed, so a value made only of slashes and spaces counts
                        // as empty.
                        val = val.Replace("/", "").Trim();
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.patplan_id)
                    {
                        // Slot 0 is the primary insurance. Without a subscriber id, "Ignore"
                        // stands in as a non-empty value so the plan id passes; otherwise the
                        // plan's patient id must be filled.
                        string subscriberId = p.getPatientInsValue(Patient.ifields.insid, 0);
                        if (string.IsNullOrEmpty(subscriberId) || subscriberId.Equals("0"))
                            val = "Ignore";
                        else
                            val = p.getPatientInsValue(Patient.ifields.patient_id, 0);
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.patplan_id2)
                    {
                        // Same rule as above for insurance slot 1.
                        string subscriberId = p.getPatientInsValue(Patient.ifields.insid, 1);
                        if (string.IsNullOrEmpty(subscriberId) || subscriberId.Equals("0"))
                            val = "Ignore";
                        else
                            val = p.getPatientInsValue(Patient.ifields.patient_id, 1);
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.patplan_id3)
                    {
                        // Same rule as above for insurance slot 2.
                        string subscriberId = p.getPatientInsValue(Patient.ifields.insid, 2);
                        if (string.IsNullOrEmpty(subscriberId) || subscriberId.Equals("0"))
                            val = "Ignore";
                        else
                            val = p.getPatientInsValue(Patient.ifields.patient_id, 2);
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.onlinePortal)
                    {
                        // A declined email counts as a value.
                        val = p.getValue(Patient.pfields.declinedEmail) == "Y" ? "declined" : val;
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.insid)
                    {
                        // An insurance id of "0" is treated as no insurance and fails the check.
                        val = p.getPatientInsValue(Patient.ifields.insid, 0);
                        if (string.Equals("0", val)) val = "";
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.insid2)
                    {
                        val = p.getPatientInsValue(Patient.ifields.insid, 1);
                        if (string.Equals("0", val)) val = "";
                    }
                    else if (f.fid == (int)LinkedFields.patientFields.ins3_id)
                    {
                        val = p.getPatientInsValue(Patient.ifields.insid, 2);
                        if (string.Equals("0", val)) val = "";
                    }


                    // Whitespace-only values count as empty.
                    return (!string.IsNullOrEmpty(val) && val.Trim() != string.Empty);
                }
            }
        }

        /// <summary>
        /// The argument must be non-null because Replace is called on it directly.
        /// </summary>
        public static bool validatePhone(string value)
        {
            value = value.Replace("(", "").Replace(")", "").Replace("-", "").Trim();
            if (value.Length > 3 && value[3] == ' ') value = value.Substring(0, 3) + value.Substring(4);
            value = value.Trim();
            // Blank input, after stripping punctuation, passes, so this only rejects malformed
            // numbers. Example: "(555) 123-4567" passes, "555 12" fails on length, and "555123
            // 4567" fails because of the space at index 6.
            if (string.Equals("", value))
                return true;
            else if (value.Length < 10 || (value.IndexOf(' ') != -1 && value.IndexOf(' ') < 10)) return false;
            else return true;
        }

        /// <summary>
        /// Given a field name, searches through all patient fields to find the matching Field.
        /// </summary>
        private Field GetFieldFromName(string fieldName)
        {
            // Exact, case-sensitive match on the display text. Returns the first match, or null,
            // which the constructor skips.
            return Array.Find(allFields, delegate(Field f) { return f.text == fieldName; });
        }

        /// <summary>
        /// Gets a list of all eligible Patient fields for Required field checking.
        /// </summary>
        public Field[] GetEligibleFields()
        {
            // Patient fields to ignore when the required means are marked
            return Array.FindAll(allFields, delegate(Field f)
            {
                // A field is dropped only when it is status, publicity, DocId or below phone_2,
                // lies outside stat_id..driver_license, and is not a plan id, Dol or ssn. Anything
                // between stat_id and driver_license inclusive is kept, and optica_patient_id is
                // always kept.
                return !((f.fid == (int)LinkedFields.patientFields.status ||
                          f.fid == (int)LinkedFields.patientFields.publicity ||
                          f.fid == (int)LinkedFields.patientFields.DocId ||
                          f.fid < (int)LinkedFields.patientFields.phone_2) &&
                         (f.fid > (int)LinkedFields.patientFields.driver_license || f.fid < (int)LinkedFields.patientFields.stat_id) &&
                         f.fid != (int)LinkedFields.patientFields.patplan_id &&
                         f.fid != (int)LinkedFields.patientFields.patplan_id2 &&
                         f.fid != (int)LinkedFields.patientFields.patplan_id3 &&
                         f.fid != (int)LinkedFields.patientFields.Dol &&
                         f.fid != (int)LinkedFields.patientFields.ssn) ||
                       f.fid == (int)LinkedFields.patientFields.optica_patient_id;
            });
        }

        /// <summary>
        /// Given a fieldId, returns the field's required type.
        /// </summary>
        public RequiredFieldType GetRequiredType(int fieldId)
        {
            // Find in required fields
            Field f = requiredFields.Find(delegate(Field f2) { return f2.fid == fieldId; });
            // Plain required fields are searched first, so a field listed both plainly and in an
            // OR group reports Required.
            if (f != null)
            {
                return RequiredFieldType.Required;
            }
            else
            {
                // Search all conditional fields
                for (int i = 0; i < conditionalFields.Count; i++)
                {
                    // Membership in any OR group makes the field Conditional, whatever the other
                    // members are.
                    Field f2 = conditionalFields[i].Find(delegate(Field f3) { return f3.fid == fieldId; });
                    if (f2 != null)
                    {
                        // Check if required.
                        return RequiredFieldType.Conditional;
                    }
                }

                // Also returned for ids that match no configured field at all.
                return RequiredFieldType.NotRequired;
            }
        }
    }
}
