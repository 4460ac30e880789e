/*
 * Builds the worklist XML for one patient sent to the forum. createMessage first checks the
 * patient and physician fields it needs, then requests the next accession number through
 * NORMETOAdmin, and only then fills a single EMR_XML worklist entry and serializes it. Either
 * failure leaves msg null, returns false and appends a titled block to the wrapper's errMsgSb, so
 * the caller reads the reasons from zfWrap rather than from msg.
 */
using VelteRix;
using System;
using System.Text;

namespace normeto.libs {
    public class ZeissForumXML {
        public enum MessageType { None, Image, Report };
        public static bool createMessage(NORMETOAdmin admin, ZeissForumWrapper zfWrap, out string msg) {
            msg = null;
            bool err = false;
            StringBuilder sb = new StringBuilder();
            if (zfWrap.pat == null) { sb.Append("A patient was not included."); err = true; } else {
                // err also marks that a message is already written, so every message but the first
                // is preceded by a newline; missing first and last names give two lines.
                if (string.IsNullOrEmpty(zfWrap.pat.patient_last_name)) { if (err) sb.Append(Environment.NewLine); sb.Append("The patient's last name is not set."); err = true; }
                if (string.IsNullOrEmpty(zfWrap.pat.patient_first_name)) { if (err) sb.Append(Environment.NewLine); sb.Append("The patient's first name is not set."); err = true; }
                if (!zfWrap.pat.birthday.HasValue) { if (err) sb.Append(Environment.NewLine); sb.Append("The patient's birth date is not set."); err = true; }
                // patient_sex must be a letter; any other char, such as the default '\0', counts
                // as unset.
                if (!char.IsLetter(zfWrap.pat.patient_sex)) { if (err) sb.Append(Environment.NewLine); sb.Append("The patient's gender is not set."); err = true; }
            }
            if (zfWrap.doctor == null) { if (err) sb.Append(Environment.NewLine); sb.Append("The patient does not have an assigned physician."); err = true; } else {
                if (string.IsNullOrEmpty(zfWrap.doctor.last)) { if (err) sb.Append(Environment.NewLine); sb.Append("The patient's assigned physician's last name is not set."); err = true; }
                if (string.IsNullOrEmpty(zfWrap.doctor.first)) { if (err) sb.Append(Environment.NewLine); sb.Append("The patient's assigned physician's first name is not set."); err = true; }
            }
            if (err) {
                // errMsgSb is created on demand, and when zfWrap.err is already set, a newline
                // keeps this block apart from earlier ones.
                if (zfWrap.errMsgSb == null) zfWrap.errMsgSb = new StringBuilder();
                if (zfWrap.err) zfWrap.errMsgSb.Append(Environment.NewLine);
                zfWrap.err = true; zfWrap.errMsgSb.Append("--- Create Message ---").Append(Environment.NewLine);
                zfWrap.errMsgSb.Append(sb.ToString());
                return false;
            }
            long? accessionNum; accessionNum = null;
            // Reached only after validation passes, so invalid input never triggers this
            // accession-number request.
            bool rfAccNumOk = admin.forumSettingsGetAndIncrAccessionNum(out accessionNum);
            if (!rfAccNumOk) {
                // sb is still empty at this point, so the block holds just this one message.
                err = true; sb.Append("Could not get and increment Zeiss FORUM accession number.");
                if (zfWrap.errMsgSb == null) zfWrap.errMsgSb = new StringBuilder();
                if (zfWrap.err) zfWrap.errMsgSb.Append(Environment.NewLine);
                zfWrap.err = true; zfWrap.errMsgSb.Append("--- Create Message ---").Append(Environment.NewLine);
                zfWrap.errMsgSb.Append(sb.ToString());
                return false;
            }
            EMR_XML xml = new EMR_XML();
            xml.Items = new EMR_XMLWorklist_entry[1];
            xml.Items[0] = new EMR_XMLWorklist_entry();
            EMR_XMLWorklist_entry item = xml.Items[0];
            item.patient_id = zfWrap.pat.acctid.ToString();
            item.accession_number = accessionNum.Value.ToString();
            // Dates use yyyyMMdd, so a birthday of 7 March 1980 becomes "19800307".
            if (zfWrap.pat.birthday.HasValue) item.patients_birth_date = zfWrap.pat.birthday.Value.ToString("yyyyMMdd"); else item.patients_birth_date = string.Empty;
            if (char.IsLetter(zfWrap.pat.patient_sex)) item.patients_sex = zfWrap.pat.patient_sex.ToString(); else item.patients_sex = string.Empty;
            item.patients_name = new EMR_XMLWorklist_entryPatients_name[1]; item.patients_name[0] = new EMR_XMLWorklist_entryPatients_name(); EMR_XMLWorklist_entryPatients_name patName = item.patients_name[0];
            if (!string.IsNullOrEmpty(zfWrap.pat.patient_last_name)) patName.family_name = zfWrap.pat.patient_last_name; else patName.family_name = string.Empty;
            if (!string.IsNullOrEmpty(zfWrap.pat.patient_first_name)) patName.given_name = zfWrap.pat.patient_first_name; else patName.given_name = string.Empty;
            if (!string.IsNullOrEmpty(zfWrap.pat.patient_middle_name)) patName.middle_name = zfWrap.pat.patient_middle_name; else patName.middle_name = string.Empty;
            if (!string.IsNullOrEmpty(zfWrap.pat.patient_suffix)) patName.name_suffix = zfWrap.pat.patient_suffix; else patName.name_suffix = string.Empty;
            patName.name_prefix = string.Empty; //prefixes are something that get put before the name, so like Dr., Mr., or My Lord; they are not credentials or degrees as one might imagine
            item.referring_physicians_name = new EMR_XMLWorklist_entryReferring_physicians_name[1]; item.referring_physicians_name[0] = new EMR_XMLWorklist_entryReferring_physicians_name(); EMR_XMLWorklist_entryReferring_physicians_name docName = item.referring_physicians_name[0];
            // Validation already required a doctor, so this block runs whenever the method gets
            // this far; prefix and suffix are always blank.
            if (zfWrap.doctor != null) {
                if (!string.IsNullOrEmpty(zfWrap.doctor.last)) docName.family_name = zfWrap.doctor.last; else docName.family_name = string.Empty;
                if (!string.IsNullOrEmpty(zfWrap.doctor.first)) docName.given_name = zfWrap.doctor.first; else docName.given_name = string.Empty;
                if (!string.IsNullOrEmpty(zfWrap.doctor.middle)) docName.middle_name = zfWrap.doctor.middle; else docName.middle_name = string.Empty;
                docName.name_prefix = string.Empty;
                docName.name_suffix = string.Empty;
            }
            // The requesting physician is always sent with every name part blank.
            item.requesting_physicians_name = new EMR_XMLWorklist_entryRequesting_physicians_name[1]; item.requesting_physicians_name[0] = new EMR_XMLWorklist_entryRequesting_physicians_name(); EMR_XMLWorklist_entryRequesting_physicians_name reqName = item.requesting_physicians_name[0];
            reqName.family_name = string.Empty; reqName.given_name = string.Empty; reqName.middle_name = string.Empty;
            reqName.name_prefix = string.Empty; reqName.name_suffix = string.Empty;
            // start_time pads the clock time with a six-digit zero fraction, so 14:05:09 becomes
            // "140509.000000".
            item.start_date = DateTime.Now.ToString("yyyyMMdd"); item.start_time = DateTime.Now.ToString("HHmmss") + ".000000";
            item.issuer_of_patient_id = string.Empty;
            msg = NORMETOAdmin.XmlSerializeToString(xml, false);
            // The serialized text is rewritten by plain string replacement: the q1 namespace
            // prefix and its declaration become emr, and utf-16 becomes UTF-8.
            msg = msg.Replace("<q1", "<emr").Replace("</q1", "</emr").Replace("xmlns:q1", "xmlns:emr").Replace("utf-16", "UTF-8");
            return true;
        }
    }
}
