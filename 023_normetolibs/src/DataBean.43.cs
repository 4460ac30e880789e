/*
 * Reads patient records for `DataBean` by building a column list and a condition collection and
 * passing both to `patientSelect`, which every method here calls. Three methods take an optional
 * list of account ids. They differ only in the columns they request and in the audit label they
 * set. Two `patientSelectMatchingAcctid` overloads search by name (and, in one, by gender and
 * birth date) and return the account id of the first matching row. Audit wrappers flow back
 * through the `alAddWrapList` out parameter, and only the first three methods label them.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.Remoting.Messaging;
using System.Web.Services.Protocols;
using System.Linq.Expressions;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using Newtonsoft.Json;
using NORMETO.VSP;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using Google.Authenticator;
using normeto.opti.utilities;
using System.Management;
using ICSharpCode.SharpZipLib.Zip;
using Newtonsoft.Json.Linq;
using MySql.Data.MySqlClient;
using Tamir.SharpSsh.jsch;

namespace normeto.libs
{
    public partial class DataBean
    {
        /***************************[DataBean.cs]************************/
        /**************************SELECT********************************/
        public bool patientSelectName(out List<Patient> patList, List<int> acctidList, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            // Both outs are set before any work so every return path leaves them assigned; with an
            // acctid list they stay null unless at least one per-id select succeeds.
            alAddWrapList = null;
            patList = null;

            // `Acctid` is requested with the name fields so each returned `Patient` carries its
            // account id; each integer and data type is handed to `SqlColumn` as given.
            SqlColumnCollection serachColList = new SqlColumnCollection();
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0, SqlColumn.DataType.Int32));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.FirstName.GetEnumDescription(),  3, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.LastName.GetEnumDescription(),   2, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.MiddleName.GetEnumDescription(),   4, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Suffix.GetEnumDescription(),      11, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Nickname.GetEnumDescription(),    15, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.XML.GetEnumDescription(),         19, SqlColumn.DataType.String));

            bool getPat = false;
            // A null or empty list skips the loop, and `patientSelect` is called once with a null
            // condition collection, filling both outs directly.
            if (ValneVo.NotNullOrEmpty(acctidList))
            {
                // One select per id: for [5, 9, 5] three queries run and patient 5 appears twice
                // in `patList`.
                foreach (int acctid in acctidList)
                {
                    SqlQueryConditionCollection qcc = new SqlQueryConditionCollection();
                    qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.Acctid.GetEnumDescription(), acctid, 0, SqlColumn.DataType.Int32));

                    List<Patient> pats;
                    List<AuditLog_RecordAction.AddWrapper> alaw;
                    // A failed select for one id is skipped rather than failing the call, so
                    // `patList` can be shorter than `acctidList` and its positions need not match.
                    if (!this.patientSelect(serachColList, qcc, out pats, addAL, out alaw))
                        continue;

                    ValneVo.AddRange(ref alAddWrapList, alaw);
                    // Only the first row of each per-id result is kept.
                    ValneVo.Add(ref patList, pats[0]);
                }
                // True when at least one id produced a patient; if every select failed, `patList`
                // stays null and false is returned.
                getPat = ValneVo.NotNullOrEmpty(patList);
            }
            else
                getPat = this.patientSelect(serachColList, null, out patList, addAL, out alAddWrapList);

            // Wrappers are collected whether or not audit logging is on; the label and the
            // `Demographics` sub-type are attached only when it is enabled.
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.AddWrapper.set(alAddWrapList, "Patient name", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics });
            return getPat;
        }

        /// <summary>
        /// Same per-id or single-call flow as `patientSelectName`, but it reads only the account id
        /// and the birthday.
        /// </summary>
        public bool patientSelectDateOfBirth(out List<Patient> patList, List<int> acctidList, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            patList = null;
            alAddWrapList = null;
            SqlColumnCollection serachColList = new SqlColumnCollection();
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(),   0, SqlColumn.DataType.Int32));
            // Birthday is read as `DateTime`, so each `Patient` gets its date of birth alongside
            // its account id.
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Birthday.GetEnumDescription(), 17, SqlColumn.DataType.DateTime));

            bool getPat = false;
            if (ValneVo.NotNullOrEmpty(acctidList))
            {
                foreach (int acctid in acctidList)
                {
                    SqlQueryConditionCollection qcc = new SqlQueryConditionCollection();
                    qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.Acctid.GetEnumDescription(), acctid, 0, SqlColumn.DataType.Int32));

                    List<Patient> pats;
                    List<AuditLog_RecordAction.AddWrapper> alaw;
                    if (!this.patientSelect(serachColList, qcc, out pats, addAL, out alaw))
                        continue;

                    ValneVo.AddRange(ref alAddWrapList, alaw);
                    // As in the name lookup, only the first row per account id is kept, and ids
                    // whose select failed are absent.
                    ValneVo.Add(ref patList, pats[0]);
                }
                getPat = ValneVo.NotNullOrEmpty(patList);
            }
            else
                getPat = this.patientSelect(serachColList, null, out patList, addAL, out alAddWrapList);

            // The audit label names date of birth so the log records which demographic fields were
            // read.
            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.AddWrapper.set(alAddWrapList, "Patient date of birth", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics });
            return getPat;
        }

        /// <summary>
        /// Requests the union of the name columns from `patientSelectName` and the birthday from
        /// `patientSelectDateOfBirth`, plus sex.
        /// </summary>
        public bool patientSelectNameGenderDateOfBirth(out List<Patient> patList, List<int> acctidList, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            patList = null;
            alAddWrapList = null;

            SqlColumnCollection serachColList = new SqlColumnCollection();
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(),      0, SqlColumn.DataType.Int32));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.FirstName.GetEnumDescription(),   3, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.LastName.GetEnumDescription(),    2, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.MiddleName.GetEnumDescription(),  4, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Suffix.GetEnumDescription(),     11, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Nickname.GetEnumDescription(),   15, SqlColumn.DataType.String));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.XML.GetEnumDescription(),        19, SqlColumn.DataType.String));
            // Sex is read as `Char` here, while the matching overload below queries it as
            // `String`.
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Sex.GetEnumDescription(),        10, SqlColumn.DataType.Char));
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Birthday.GetEnumDescription(),   17, SqlColumn.DataType.DateTime));

            bool getPat = false;
            if (ValneVo.NotNullOrEmpty(acctidList))
            {
                foreach (int acctid in acctidList)
                {
                    SqlQueryConditionCollection qcc = new SqlQueryConditionCollection();
                    qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.Acctid.GetEnumDescription(), acctid, 0, SqlColumn.DataType.Int32));

                    List<Patient> pats;
                    List<AuditLog_RecordAction.AddWrapper> alaw;
                    if (!this.patientSelect(serachColList, qcc, out pats, addAL, out alaw))
                        continue;

                    ValneVo.AddRange(ref alAddWrapList, alaw);
                    // Wrappers from each successful per-id select are appended in acctid order
                    // before the first patient row is kept.
                    ValneVo.Add(ref patList, pats[0]);
                }
                getPat = ValneVo.NotNullOrEmpty(patList);
            }
            else
                getPat = this.patientSelect(serachColList, null, out patList, addAL, out alAddWrapList);

            if (AuditLog_Status.auditLogIsEnabled())
                AuditLog_RecordAction.AddWrapper.set(alAddWrapList, "Patient name, gender, and date of birth", new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics });
            return getPat; 
        }

        /// <summary>
        /// Looks up a single account id by name; returns false with `patAcctid` null when the names
        /// are missing or no select succeeds.
        /// </summary>
        public bool patientSelectMatchingAcctid(string firstName, string lastName, string middleName, out int? patAcctid, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            patAcctid = null;
            // First and last name are required; the middle name is optional and only narrows the
            // match.
            if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName))
                return false;

            SqlColumnCollection serachColList = new SqlColumnCollection();
            // Only the account id is selected, since it is the sole value returned.
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(), 0, SqlColumn.DataType.Int32));

            SqlQueryConditionCollection qcc = new SqlQueryConditionCollection();
            qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.FirstName.GetEnumDescription(), firstName, 3, SqlColumn.DataType.String));
            qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.LastName .GetEnumDescription(), lastName,  2, SqlColumn.DataType.String));
            // With no middle name, only first and last name constrain the search.
            if (!string.IsNullOrEmpty(middleName))
            {
                SqlColumn patMiddleName = new SqlColumn("patient_middle_name", SqlColumn.DataType.String);
                SqlColumn patXML        = new SqlColumn("xml", SqlColumn.DataType.String);
                // `condOrder` starts at -1 and is post-incremented, so the first middle-name
                // condition gets the list {0, -1}, the second {0, 0}, and `condOrder` ends at 1.
                int condOrder = -1;

                // Each middle-name condition is built with `Or` as its own conjunction and added
                // with `And`; the two branches differ only in the values compared.
                if (middleName.Length > 1)
                {
                    // For a longer middle name only its first letter is compared to the
                    // middle-name column: "Anne" is matched as "A".
                    qcc.setColumn(new SqlQueryCondition(new SqlColumnValue(patMiddleName, middleName[0].ToString()), SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, condOrder++ });
                    // The XML pattern needs the whole name between the tags: "Anne" gives
                    // `%<givenNamesOther>Anne</givenNamesOther>%`.
                    qcc.setColumn(new SqlQueryCondition(new SqlColumnValue(patXML, "%<givenNamesOther>" + middleName + "</givenNamesOther>%"), SqlQueryCondition.Operator.Like, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, condOrder++ });
                }
                else
                {
                    // A one-character middle name is compared to the column as is: "A" matches a
                    // stored "A".
                    qcc.setColumn(new SqlQueryCondition(new SqlColumnValue(patMiddleName,  middleName),                                        SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, condOrder++ });
                    // The extra % before the closing tag lets an initial match a longer name: "A"
                    // gives `%<givenNamesOther>A%</givenNamesOther>%`, which matches "Anne".
                    qcc.setColumn(new SqlQueryCondition(new SqlColumnValue(patXML,         "%<givenNamesOther>" + middleName + "%</givenNamesOther>%"), SqlQueryCondition.Operator.Like,    SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, condOrder++ });
                }
            }

            List<Patient> pats = null;
            // Audit wrappers come straight from `patientSelect`; no label is set here.
            if (!this.patientSelect(serachColList, qcc, out pats, addAL, out alAddWrapList))
                return false;
            
            // When several patients match, only the first row's account id is returned.
            patAcctid = pats[0].acctid;
            return true;
        }

        /// <summary>
        /// Stricter overload that also requires gender and date of birth to match before an account
        /// id is returned.
        /// </summary>
        public bool patientSelectMatchingAcctid(string firstName, string lastName, string middleName, string gender, DateTime? dateOfBirth, out int? patAcctid, bool addAL, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            patAcctid = null;
            // All of first name, last name, gender and date of birth are required; a missing one
            // returns false before any query.
            if (string.IsNullOrEmpty(firstName) || string.IsNullOrEmpty(lastName) || string.IsNullOrEmpty(gender) || !dateOfBirth.HasValue)
                return false;
            // "U" passes the empty-gender guard above and is then replaced by an empty string,
            // which is what the sex condition compares against.
            if (gender.Equals("U")) gender = "";

            SqlColumnCollection serachColList = new SqlColumnCollection();
            serachColList.setColumn(new SqlColumn(Patient.SqlTableFields.Acctid.GetEnumDescription(),  0, SqlColumn.DataType.Int32));

            SqlQueryConditionCollection qcc = new SqlQueryConditionCollection();
            qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.FirstName.GetEnumDescription(), firstName, 3, SqlColumn.DataType.String));
            qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.LastName.GetEnumDescription(),  lastName,  2, SqlColumn.DataType.String));
            if (!string.IsNullOrEmpty(middleName))
            {
                SqlColumn patMiddleName = new SqlColumn("patient_middle_name", SqlColumn.DataType.String);
                SqlColumn patXML = new SqlColumn("xml", SqlColumn.DataType.String);
                // Middle-name handling is the same as in the shorter overload: first letter for
                // the column, whole name or prefix in the XML pattern.
                int condOrder = -1;

                if (middleName.Length > 1)
                {
                    qcc.setColumn(new SqlQueryCondition(new SqlColumnValue(patMiddleName, middleName[0].ToString()),                 SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, condOrder++ });
                    qcc.setColumn(new SqlQueryCondition(new SqlColumnValue(patXML, "%<givenNamesOther>" + middleName + "</givenNamesOther>%"), SqlQueryCondition.Operator.Like,    SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, condOrder++ });
                }
                else
                {
                    qcc.setColumn(new SqlQueryCondition(new SqlColumnValue(patMiddleName, middleName),                                      SqlQueryCondition.Operator.EqualTo, SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, condOrder++ });
                    qcc.setColumn(new SqlQueryCondition(new SqlColumnValue(patXML,         "%<givenNamesOther>" + middleName + "%</givenNamesOther>%"), SqlQueryCondition.Operator.Like,    SqlQueryCondition.ConjunctionOperator.Or), SqlQueryCondition.ConjunctionOperator.And, new List<int?>() { 0, condOrder++ });
                }
            }
            // Sex is compared as a `String` value, which may be the empty string produced from
            // "U".
            qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.Sex.GetEnumDescription(), gender, 10, SqlColumn.DataType.String));

            // The time of day is dropped so only the calendar date is compared: 1980-05-17 14:30
            // becomes 1980-05-17 00:00:00.000, with `DateTimeKind.Unspecified`.
            DateTime dob = new DateTime(dateOfBirth.Value.Year, dateOfBirth.Value.Month, dateOfBirth.Value.Day, 0, 0, 0, 0);
            qcc.setColumn(new SqlQueryCondition(Patient.SqlTableFields.Birthday.GetEnumDescription(), dob, 17, SqlColumn.DataType.DateTime));

            List<Patient> pats = null;
            // Fails when no select succeeds; the audit wrappers are passed back unlabelled.
            if (!this.patientSelect(serachColList, qcc, out pats, addAL, out alAddWrapList))
                return false;

            // Returns the first matching row's account id; any further matches are ignored.
            patAcctid = pats[0].acctid;
            return true;
        }
    }
}
