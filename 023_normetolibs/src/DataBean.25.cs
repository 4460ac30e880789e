/*
 * Builds MySQL query text against the patients table and a few related tables, runs it through
 * SqlHandler.MainDatabaseHandler().runQuery, and turns the DatabaseReader rows into Pat, Patient
 * or MedComp objects or single values. Most methods record an audit-log entry for the query text.
 * Where rows come back, they hand that entry to the caller through the out AddWrapper. For
 * multi-patient reads, the entry's single acctid is swapped for the list of account ids actually
 * read. Several list methods only assemble a WHERE clause and leave running, mapping and sorting
 * to getPatients(sql, comparer, out wrapper), with the column list taken from getPatientStr().
 */
using normeto.opti.allscript;
using normeto.opti.utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using static normeto.libs.NORMETOAdmin;
using System.Linq.Expressions;
using MySql.Data.MySqlClient;
using normeto.opti;
using System.Data;
using System.Collections;

namespace normeto.libs
{
    public partial class DataBean
    {
        #region Pat    

        /// <summary>
        /// Each non-null filter adds one condition ending in " and", and the trailing " and" is cut
        /// once at the end. Results are ordered by last then first name and capped at 200 rows. The
        /// out wrapper is set only when auditing is on and at least one patient was read.
        /// </summary>
        public Pat[] getPatients(string last, string first, string acctid, string address, string bday, string nickname, string phone, string ssn, string email, string insid, bool active, bool inactive,out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // active
            string ac = "active>=0 and";
            // Both flags true or both false select every patient (active>=0); only inactive gives
            // active=0, only active gives active=1. This clause always ends in "and", so the final
            // cut at the end of the method always has an " and" to remove. With no other filters,
            // "where active>=0 and" becomes "where active>=0".
            if (!active & inactive) ac = "active=0 and"; else if (active && !inactive) ac = "active=1 and";

            // The column order is the contract with getPatInfo2, which reads by index 0 to 18. The
            // literal 0 sits at index 12, so getPatInfo2 reads deceased as false.
            StringBuilder sb = new StringBuilder("select acctid, family_id, patient_title,patient_last_name,patient_first_name,patient_middle_name,patient_suffix,birthday,ssn,patient_nickname,patient_home_phone,active,0,patient_address1,eppointid, balance,ins_balance,last_exam,locid");
            // This column must come straight after locid so that it lands at index 19, where
            // getPatInfo2 reads it under the same IntegrationActive check.
            if(EyecareLeadersSystem.SystemProp.IntegrationActive)
                sb.Append(",eyecare_leaders_hl7_patient_id");
            // The space-stripped aliases come after every mapped column, so getPatInfo2 never
            // reads them. The name filters compare against the same space-stripped expressions, so
            // a stored "Van Dyke" is matched by a pattern written as "VanDyke".
            sb.Append(", replace(patient_last_name,' ','') as last, replace(patient_first_name,' ','') as first from patients where ");
            sb.Append(ac);
            // last
            if (last!=null)
            {
                // Each text filter is passed through validateStr before being written into the SQL
                // as a LIKE pattern.
                sb.Append(" replace(patient_last_name,' ','') like ").Append(validateStr(last, true, false)).Append(" and");
            }
            // first
            if (first!=null)
            {
                sb.Append(" replace(patient_first_name,' ','') like ").Append(validateStr(first, true, false)).Append(" and");
            }

            // acctid
            if (acctid!=null)
            {
                sb.Append(" acctid like ").Append(validateStr(acctid, true, false)).Append(" and");
            }

            // address
            if (address != null)
            {
                sb.Append(" patient_address1 like ").Append(validateStr(address, true, false)).Append(" and");
            }

            // bday
            if (bday!=null)
            {
                // The birthday filter expects year-month-day separated by '-', and it is ignored
                // unless there are exactly three parts. A part that fails to parse stays 0 and
                // then means "any", so "-5-" matches every May birthday.
                string[] s = bday.Split('-');
                if (s.Length == 3)
                {
                    int day = 0;
                    int month = 0;
                    int year = 0;
                    int.TryParse(s[0], out year);
                    int.TryParse(s[1], out month);
                    int.TryParse(s[2], out day);
                    // This is true when at least one of year, month and day is non-zero, so "--"
                    // or "0-0-0" adds no birthday condition.
                    if (!(month==0 && day==0) || year!=0)
                    {
                        sb.Append(" (");
                        if (month != 0) sb.Append(" month(birthday)=").Append(month).Append(" and");
                        if (day != 0) sb.Append(" dayofmonth(birthday)=").Append(day).Append(" and");
                        if (year != 0)
                        {
                            sb.Append(" year(birthday)");
                            // A year with fewer than four digits is matched as a prefix: "19"
                            // becomes year(birthday) like '19%', which covers 1900 through 1999.
                            // Four digits give an exact match.
                            if (year.ToString().Length < 4) sb.Append(" like '"); else sb.Append("=");
                            sb.Append(year);
                            if (year.ToString().Length < 4) sb.Append("%'");
                            sb.Append(" and");
                        }
                        // Drops the " and" after the last birthday part before the group is
                        // closed. At least one part was appended here, so there is always one to
                        // remove.
                        sb.Length -= 4;
                        sb.Append(") and");
                    }
                }
            }

            // nickname - nickname and first
            if (nickname!=null)
            {
                // The nickname value is matched against the nickname column or the plain
                // first-name column; spaces are not stripped here.
                sb.Append(" (patient_nickname like ").Append(validateStr(nickname, true, false)).Append(" or patient_first_name like ").Append(validateStr(nickname, true, false)).Append(") and");
            }

            // phone
            if (phone != null)
            {
                // The phone value is matched against the home and work phone columns. It is also
                // matched against the xml column, as a prefix inside the elements that makexml
                // builds for tags "J" and "MM".
                sb.Append(" (patient_home_phone like ").Append(validateStr(phone, true, true)).Append(" or patient_work_phone like ").Append(validateStr(phone, true, true));
                sb.Append(" or xml like ").Append(validateStr(CNIcomponent.makexml(phone + "%", "J"), true, true));
                sb.Append(" or xml like ").Append(validateStr(CNIcomponent.makexml(phone + "%", "MM"), true, true));
                sb.Append(") and");
            }

            // ssn
            if (ssn != null)
            {
                sb.Append(" ssn like ").Append(validateStr(ssn, true, false)).Append(" and");
            }

            // email
            if (email != null)
            {
                // When searching by email, the patient_address1 column in the select list is
                // replaced by the text between <AA> and </AA> in xml, or '' if that tag is
                // missing. Index 13, which getPatInfo2 maps to address, then carries that value.
                sb.Replace(",patient_address1", ",case when INSTR(xml, binary '<AA>') > 0 then SUBSTRING_INDEX( SUBSTRING_INDEX(xml,'</AA>',1),'<AA>',-1) else '' end");
                sb.Append(" xml like ").Append(validateStr(CNIcomponent.makexml("%" + email + "%", "AA"), true, true)).Append(" and");
            }

            // insid
            if (insid != null)
            {
                // The loop ORs eight xml conditions inside one bracket. The tag names run from
                // "ab" to "hb", because c + "b" joins the letters 'a' through 'h' with "b" as a
                // string.
                for (int i = 0; i < 8; i++)
                {
                    char c=(char)('a'+i);
                    if (i == 0) sb.Append(" ("); else sb.Append(" or");
                    sb.Append(" xml like ").Append(validateStr(CNIcomponent.makexml(insid + "%", c + "b"), true, true));
                }
                sb.Append(") and");
            }

            // Removes the trailing " and" left by the last condition, which is at worst the active
            // clause.
            sb.Length -= 4;
            sb.Append(" order by patient_last_name,patient_first_name").ToString();


            // Because the limit follows the name ordering, a search with more than 200 matches
            // returns the 200 alphabetically first.
            sb.Append(" limit 200"); // 2019-12-11 this was causing IPM demo to crash, project files to show nothing because of the select all from project tables. I doubt we really get more than 100 or so, too slow anyway

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            // A null reader or no rows gives an empty array, and alAddWrap stays null.
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Pat[] { };
            }

            List<Pat> ap = new List<Pat>();
            List<int> acctidList = null;
            do
            {
                Pat p = getPatInfo2(dr);
                ap.Add(p);
                // Account ids are collected only when auditing is on; otherwise acctidList stays
                // null.
                if (AuditLog_Status.auditLogIsEnabled())
                    ValneVo.AddValue(ref acctidList, p.acctid);
            } while (dr.Read());
            dr.Close();


            if (AuditLog_Status.auditLogIsEnabled())
            {
                // The audit entry is created after reading, with the final SQL including the
                // limit. When it is handed out, acctid 0 together with acctidList and allPatients
                // false turns it into a record for exactly the listed patients.
                AuditLog_RecordAction.AddWrapper alAdd = AuditLog_RecordAction.add2(0, true, null, "patients", 0, DataType.Patient, new List<SubDataType> { SubDataType.Demographics }, sb.ToString(), DataActionType.Query);
                if (ValneVo.NotNullOrEmpty<Pat>(ap) && alAdd != null && alAdd.auditLog != null && ValneVo.NotNullOrEmpty(acctidList))
                {
                    alAdd.auditLog.acctid = 0;
                    alAdd.auditLog.acctidList = acctidList;
                    alAdd.auditLog.allPatients = false;
                    alAddWrap = alAdd;
                }
            }
            return ap.ToArray();
        }

        /// <summary>
        /// Returns false with a null list when both flags are false or no row comes back. Both
        /// flags true adds no WHERE clause, so every acctid is returned. The query is audit-logged
        /// before it runs, whatever the outcome.
        /// </summary>
        public bool getPatientAcctids(bool active, bool inactive, out List<int> acctids)
        {
            acctids = null;
            if (!active && !inactive) return false;
            StringBuilder sb = new StringBuilder("select acctid from patients");
            if (active && !inactive) sb.Append(" where active=1");
            else if (!active && inactive) sb.Append(" where active=0");

            AuditLog_RecordAction.add(0, true, null, "patients", 0, DataType.Patient, sb.ToString(), DataActionType.Query);

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return false;
            }

            acctids = new List<int>();
            do
            {
                acctids.Add(dr.GetInt32(0));
            } while (dr.Read());
            dr.Close();
            return true;
        }

        /// <summary>
        /// A NULL column gives null rather than the exception that GetString would throw.
        /// </summary>
        public static string getString(MySqlDataReader dr, int i)
        {
            if (dr[i] == null || dr.IsDBNull(i)) return null;
            return dr.GetString(i);
        }

        /// <summary>
        /// The optional row lets a caller read a given row of the buffered table rather than the
        /// current one; getPersDates uses this from its parallel loop.
        /// </summary>
        public static string getString(DatabaseReader dr, int i, int? row = null)
        {
            return dr.getString(i,row);
        }

        /// <summary>
        /// Maps columns 0 to 18 in the order that getPatients builds them. Column 12 is read only
        /// when it is not NULL, otherwise deceased is false. Column 16 is passed as the final
        /// instot argument.
        /// </summary>
        public Pat getPatInfo(DatabaseReader dr)
        {
            int acctid = dr.GetInt32(0);
            int family_id = dr.GetInt32(1);
            string title = getString(dr, 2);
            string last = getString(dr, 3);
            string first = getString(dr, 4);
            string middle = getString(dr, 5);
            string suffix = getString(dr, 6);
            DateTime? birthday = getDate(dr, 7);
            string ssn = getString(dr, 8);
            string nickname = getString(dr, 9);
            string phone = getString(dr, 10);
            bool active = dr.GetInt16(11) == 1;
            bool deceased = false;
            if (dr[12] != null && !dr.IsDBNull(12)) deceased = dr.GetInt64(12) == 1;
            string address = getString(dr, 13);
            int eppointid = dr.GetInt32(14);
            long balance = dr.GetInt64(15);
            long instot = dr.GetInt64(16);
            DateTime? last_exam = getDate(dr, 17);
            int locid = dr.GetInt32(18);
            return new Pat(acctid, family_id, title, last, first, middle, suffix, birthday, ssn, nickname, phone, active, deceased, address, eppointid, balance, last_exam, locid, instot);
        }

        /// <summary>
        /// Same mapping as getPatInfo, plus column 19 when IntegrationActive is set. That flag has
        /// to match the one used when the select list was built, or index 19 is absent.
        /// </summary>
        public Pat getPatInfo2(DatabaseReader dr)
        {
            int acctid = dr.GetInt32(0);
            int family_id = dr.GetInt32(1);
            string title = getString(dr, 2);
            string last = getString(dr, 3);
            string first = getString(dr, 4);
            string middle = getString(dr, 5);
            string suffix = getString(dr, 6);
            DateTime? birthday = getDate(dr, 7);
            string ssn = getString(dr, 8);
            string nickname = getString(dr, 9);
            string phone = getString(dr, 10);
            bool active = dr.GetInt16(11) == 1;
            bool deceased = false;
            if (dr[12] != null && !dr.IsDBNull(12)) deceased = dr.GetInt64(12) == 1;
            string address = getString(dr, 13);
            int eppointid = dr.GetInt32(14);
            long balance = dr.GetInt64(15);
            long instot = dr.GetInt64(16);
            DateTime? last_exam = getDate(dr, 17);
            int locid = dr.GetInt32(18);
            Pat p= new Pat(acctid, family_id, title, last, first, middle, suffix, birthday, ssn, nickname, phone, active, deceased, address, eppointid, balance, last_exam, locid, instot);
            if (EyecareLeadersSystem.SystemProp.IntegrationActive)
                p.eyecareLeadersHl7PatId = dr.GetString(19);
            return p;
        }

        /// <summary>
        /// Expects 23 columns (0 to 22). The balance passed on is the sum of columns 15 and 16: for
        /// example, 1200 and 300 give 1500. Column 12 is read here without a NULL check.
        /// </summary>
        public Patient getPatientInfo(DatabaseReader dr)
        {
            int acctid = dr.GetInt32(0);
            int family_id = dr.GetInt32(1);
            string title = getString(dr, 2);
            string last = getString(dr, 3);
            string first = getString(dr, 4);
            string middle = getString(dr, 5);
            string suffix = getString(dr, 6);
            DateTime? birthday = getDate(dr, 7);
            string ssn = getString(dr, 8);
            string nickname = getString(dr, 9);
            string phone = getString(dr, 10);
            bool active = dr.GetInt16(11) == 1;
            bool deceased = dr.GetInt64(12) == 1;
            string address = getString(dr, 13);
            int eppointid = dr.GetInt32(14);
            long balance = dr.GetInt64(15) + dr.GetInt64(16); // total pat balances
            DateTime? last_exam = getDate(dr, 17);
            int locid = dr.GetInt32(18);
            long lastActiveTime = dr.GetInt64(16);
            string onlineBalance = getString(dr, 19);
            string mobilePhone = getString(dr, 20);
            string email = getString(dr, 21);
            string onlineAmount = getString(dr, 22);
            return new Patient(acctid, family_id, title, last, first, middle, suffix, birthday, ssn, nickname, phone, active, deceased, address, eppointid, balance, last_exam, locid, lastActiveTime, onlineBalance, mobilePhone, email, onlineAmount);
        }

        /// <summary>
        /// With number true, only the home phone is returned and alAddWrap stays null. Otherwise
        /// the name parts go to Patient.getName, with lastFirst inverted; a hidden nickname is
        /// passed as "". A missing patient gives "".
        /// </summary>
        public string getPatNameNumber(int acctid, bool number, bool lastFirst, bool hidenickname, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql = "select ";
            if (number) // answeringmachine
            {
                sql = new StringBuilder().Append(sql).Append("patient_home_phone ").ToString();
            }
            else
            {
                sql = new StringBuilder().Append(sql).Append("patient_first_name, patient_last_name, patient_middle_name, patient_suffix, patient_nickname ").ToString();
            }
            sql = new StringBuilder().Append(sql).Append("from patients where acctid=").Append(acctid).ToString();

            AuditLog_RecordAction.AddWrapper alAdd = AuditLog_RecordAction.add2(acctid, null, "patients", 0, DataType.Patient, new List<SubDataType> { SubDataType.Demographics }, sql, DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAdd, "Patient name" + (number?" and number":""));

            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return "";
            }
            if (number)  // answeringmachine
            {
                string s = getString(dr, 0);
                dr.Close();
                return s;
            }
            string first = getString(dr, 0);
            string last = getString(dr, 1);
            string middle = getString(dr, 2);
            string suffix = getString(dr, 3);
            string nickname="";
            if (!hidenickname) nickname = getString(dr, 4);
            dr.Close();
            alAddWrap = alAdd;
            // alAddWrap is also the out argument of getName, so what the caller ends up with is
            // whatever getName assigns.
            return Patient.getName(acctid, "", last, first, middle, suffix, nickname, !lastFirst, out alAddWrap);
        }

        /// <summary>
        /// A missing row or a NULL locid gives 0 through GetValueOrDefault. The audit entry is
        /// recorded, but alAddWrap is left null.
        /// </summary>
        public int getPatientLoc(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql="select locid from patients where acctid="+acctid.ToString();
            AuditLog_RecordAction.AddWrapper alAdd = AuditLog_RecordAction.add(acctid, null, "patients", 0, DataType.Patient, sql, DataActionType.Query);
            return getIntFromQuery(sql).GetValueOrDefault();
        }

        /// <summary>
        /// Returns null when no pat_photos row exists; the wrapper is handed out only when a photo
        /// row was read.
        /// </summary>
        public byte[] getPatPhoto(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql = new StringBuilder().Append("select photo from pat_photos where acctid=").Append(acctid).ToString();
            AuditLog_RecordAction.AddWrapper alAdd=AuditLog_RecordAction.add(acctid, null, "pat_photos", 0, DataType.PatientPhoto, sql, DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return null;
            }
            byte[] photo = getBlob(dr, 0);
            dr.Close();
            alAddWrap = alAdd;
            return photo;
        }

        /// <summary>
        /// edate must have a value. It is moved one day later and compared with '&lt;', so every
        /// time on the end day is included.
        /// </summary>
        public Patient[] getPatReferral(DateTime? sdate, DateTime? edate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            edate = edate.Value.AddDays(1);
            string str = getPatientStr();
            int iday = getPatientStrNum();
            // Keeps only rows whose xml contains at least one of the closing tags </D>, </I> or
            // </s>. The binary keyword makes MySQL compare them case-sensitively.
            string sql = new StringBuilder().Append("select " + str + ",day from patients where day>=").Append(validateDate(sdate)).Append(" and day<").Append(validateDate(edate)).
                Append(" and (xml like binary '%</D>%' or xml like binary '%</I>%' or xml like binary '%</s>%')").ToString();
            AuditLog_RecordAction.AddWrapper alAdd = AuditLog_RecordAction.add2(0, true, null, "patients", 0, DataType.Patient, new List<SubDataType> { SubDataType.Demographics }, sql, DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Patient[] { };
            }
            List<int> acctidList = null;
            List<Patient> alp = new List<Patient>();
            do
            {
                Patient p = getPatient(dr);
                // iday is the index of the day column appended after getPatientStr's columns. Each
                // returned Patient's birthday field therefore holds the row's day value, not the
                // stored birthday.
                p.birthday = getDate(dr, iday);
                alp.Add(p);
                // Only positive account ids go into the audit list.
                if (p.acctid > 0)
                    ValneVo.AddValue(ref acctidList, p.acctid);
            } while (dr.Read());
            dr.Close();
            if (alAdd != null && alAdd.auditLog != null && ValneVo.NotNullOrEmpty<int>(acctidList))
            {
                alAdd.auditLog.acctid = 0;
                alAdd.auditLog.acctidList = acctidList;
                alAdd.auditLog.allPatients = false;
                alAddWrap = alAdd;
            }
            return alp.ToArray();
        }

        /// <summary>
        /// A DateTime.MinValue bound means that side is open. With both set, the range on
        /// last_update is half-open, from d1 inclusive to d2 exclusive; with neither set, all
        /// patients are returned.
        /// </summary>
        public Patient[] getPats(DateTime d1, DateTime d2, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string sql = "select " + getPatientStr() + " from patients";
            if (!d1.Equals(DateTime.MinValue))
            {
                if (!d2.Equals(DateTime.MinValue))
                    sql = new StringBuilder().Append(sql).Append(" where last_update>=").Append(validateDateTime(d1)).Append(" and last_update<").Append(validateDateTime(d2)).ToString();
                else
                    sql = new StringBuilder().Append(sql).Append(" where last_update>=").Append(validateDateTime(d1)).ToString();
            }
            else if (!d2.Equals(DateTime.MinValue))
                sql = new StringBuilder().Append(sql).Append(" where last_update<").Append(validateDateTime(d2)).ToString();
            return getPatients(sql, Patient.CompareLastFirstMiddleName(), out alAddWrap);
        }

        /// <summary>
        /// day alone selects that single day (day to day+1 exclusive), while day with eday includes
        /// eday itself through &lt;=. eday without day is ignored and no filter is applied.
        /// byacctid picks account-id order instead of name order.
        /// </summary>
        public Patient[] getPats(DateTime? day, DateTime? eday, bool byacctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string s = "select " + getPatientStr() + " from patients";
            if (day != null)
            {
                if (eday == null)
                    s = new StringBuilder().Append(s).Append(" where day>=").Append(validateDate(day)).Append(" and day<").Append(validateDate(((DateTime)day).AddDays(1))).ToString();
                else
                    s = new StringBuilder().Append(s).Append(" where day>=").Append(validateDate(day)).Append(" and day<=").Append(validateDate(eday)).ToString();
            }

            IComparer<Patient> comparer = null;
            if (byacctid)
            {
                comparer = Patient.CompareAcctid();
            }
            else
            {
                comparer = Patient.CompareLastFirstMiddleName();
            }
            return getPatients(s, comparer, out alAddWrap);
        }

        public Patient[] getPatsChunk(int chunksize, int chunkIndex, string where, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            StringBuilder s = new StringBuilder().Append("select ").Append(getPatientStr()).Append(" from patients");
            if (!string.IsNullOrEmpty(where)) s.Append(" WHERE " + where);
            // chunkIndex is written straight into OFFSET, so it counts rows, not chunks: chunksize
            // 50 with chunkIndex 100 returns rows 100 to 149. The where text is inserted as given.
            s.Append(" LIMIT ").Append(chunksize).Append(" OFFSET ").Append(chunkIndex);
            return getPatients(s.ToString(), Patient.CompareLastFirstMiddleName(), out alAddWrap);
        }

        /// <summary>
        /// Counts patients matching the raw where fragment and returns 0 when there is no row or a
        /// NULL count.
        /// </summary>
        public long getPatsNum(string where)
        {
            string s = "select count(*) from patients";
            if (!string.IsNullOrEmpty(where)) s += " WHERE " + where;
            AuditLog_RecordAction.add(0, true, null, "patients", 0, DataType.Patient, s, DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(s);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return 0;
            }
            long count = 0;
            if (dr[0] != null && !dr[0].Equals(System.DBNull.Value))
                count = long.Parse(getString(dr, 0));
            dr.Close();
            return count;
        }

        /// <summary>
        /// An empty string skips a filter, and each later condition is prefixed with AND only if an
        /// earlier one was added. firstInitial is passed to validateStr without an added wildcard.
        /// </summary>
        public Patient[] getPatsWhere(string firstInitial, string lastName, int age, string phone, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string sql = "select "+getPatientStr()+" from patients";
            string s = "";
            if (firstInitial != "")
            {
                s += " patient_first_name LIKE " + validateStr(firstInitial);
            }
            if (lastName != "")
            {
                if (firstInitial != "")
                    s += " AND ";
                s += " patient_last_name LIKE " + validateStr(lastName);
            }
            if (age > 0)
            {
                if (firstInitial != "" || lastName != "")
                    s += " AND ";
                // The age test compares year digits taken from the text of now() and birthday. If
                // the month difference is negative, 1 is added to age; otherwise 1 is added when
                // the day difference is negative. Example: now in month 3, birthday in month 5
                // with a year gap of 24 gives a match for age 23. A year gap above 100 matches
                // regardless of age.
                s += " (((mid(now(), 1, 4) - mid(patients.birthday, 1, 4))=" + age.ToString() + " + if((mid(now(), 6, 2) - mid(patients.birthday, 6, 2))<0,1,if((mid(now(), 9, 2) - mid(patients.birthday, 9, 2))<0,1,0))) OR ((mid(now(), 1, 4) - mid(patients.birthday, 1, 4)) > 100))";
            }

            if (phone != "")
            {
                if (firstInitial != "" || lastName != "" || age>0)
                    s += " AND ";
                // Spaces, hyphens and parentheses are stripped from the stored home phone, and
                // non-digits from the input, before they are compared for equality.
                s += " replace(replace(replace(replace(patient_home_phone, ' ', ''), '-', ''),'(',''),')','') =" + validateStr(NORMETOAdmin.formatRemoveNonDigits(phone));
            }

            if(s!="") sql += " WHERE" + s;
            return getPatients(sql, null, out alAddWrap);
        }

        /// <summary>
        /// A char's ToString always has length 1, so the first-initial LIKE condition is always
        /// added. Every later condition is then joined with AND. The last name and birthday must
        /// match exactly.
        /// </summary>
        public Patient[] getPatsWhere(char firstInitial, string lastName, DateTime? birthday, string phone, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string sql = "select "+getPatientStr()+" from patients";
            string s = "";
            if (!string.IsNullOrEmpty(firstInitial.ToString()))
            {
                s += " patient_first_name LIKE " + validateStr(firstInitial + "%");
            }
            if (lastName != "")
            {
                if (!string.IsNullOrEmpty(firstInitial.ToString()))
                    s += " AND ";
                s += " patient_last_name = " + validateStr(lastName);
            }
            if (birthday != null)
            {
                if (!string.IsNullOrEmpty(firstInitial.ToString()) || lastName != "")
                    s += " AND ";
                s += " birthday=" + validateDate(birthday);
            }
            if (phone != "")
            {
                if (!string.IsNullOrEmpty(firstInitial.ToString()) || lastName != "" || birthday != null)
                    s += " AND ";
                s += " replace(replace(replace(replace(patient_home_phone, ' ', ''), '-', ''),'(',''),')','') =" + validateStr(NORMETOAdmin.formatRemoveNonDigits(phone));
            }


            if (s != "") sql += " WHERE" + s;
            return getPatients(sql, null, out alAddWrap);
        }

        /// <summary>
        /// Conditions are collected in a list and joined with AND. The first value matches either
        /// the first name or the nickname exactly.
        /// </summary>
        public Patient[] getPatsWhere(string first, string lastName, DateTime? birthday, string phone, bool onlyActive, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            string sql = "select " + getPatientStr() + " from patients";
            List<string> where = new List<string>();
            if (onlyActive)
                where.Add("active=1");

            if (!string.IsNullOrEmpty(first))
            {
                where.Add("(patient_first_name=" + validateStr(first) + " OR patient_nickname=" + validateStr(first) + ")");
            }
            if (!string.IsNullOrEmpty(lastName))
            {
                where.Add("patient_last_name=" + validateStr(lastName));
            }
            if (birthday != null)
            {
                where.Add("birthday=" + validateDate(birthday));
            }
            // The phone matches the home phone, or the text between the first <MM> and </MM> in
            // xml. Both sides have spaces, hyphens and parentheses stripped, and the input is
            // reduced to digits.
            if (phone != "")
            {
                where.Add("(replace(replace(replace(replace(patient_home_phone, ' ', ''), '-', ''), '(', '') ,')' ,'') = " +
                    validateStr(NORMETOAdmin.formatRemoveNonDigits(phone)) + " OR " +
                    "replace(replace(replace(replace(MID(xml, INSTR(xml, BINARY('<MM>')) + LENGTH('<MM>'), INSTR(xml,BINARY('</MM>'))-(INSTR(xml, BINARY('<MM>')) + LENGTH('<MM>'))), ' ', ''), '-', ''), '(', '') ,')' ,'') = " +
                    validateStr(NORMETOAdmin.formatRemoveNonDigits(phone)) + " )");
            }
            if (where.Count > 0)
            {
                sql += " WHERE ";
                for (int i = 0; i < where.Count; i++)
                {
                    if (i != 0)
                        sql += " AND";
                    sql += " " + where[i];
                }
            }
            return getPatients(sql, null, out alAddWrap);
        }

        /// <summary>
        /// Sums pat_bal over trans_data rows with type below 999, joined to this account's invoices
        /// dated on or after startdate that are neither voided nor quotes. Both tables get an audit
        /// entry. No rows or a NULL sum, which SUM gives when nothing matches, returns 0.
        /// </summary>
        public long getPatTotals(int acctid, DateTime startdate, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sql =     new StringBuilder().Append("select sum(td.pat_bal) from trans_data as td, invoice as i where td.type<999 and i.invoiceid=td.invoiceid and i.acctid=").
                Append(acctid).Append(" and i.day>=").Append(validateDate(startdate)).Append(" and i.void_day is null and i.quote=0").ToString();
            AuditLog_RecordAction.AddWrapper alAdd= AuditLog_RecordAction.add(acctid, null, "trans_data", 0, DataType.TransactionData, sql, DataActionType.Query);
            AuditLog_RecordAction.add(acctid, null, "invoice", 0, DataType.Invoice, sql, DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return 0;
            }
            long sum = 0;
            if(dr[0]!=null&&!dr[0].Equals(System.DBNull.Value))
                sum = long.Parse(getString(dr, 0));
            dr.Close();
            alAddWrap = alAdd;
            return sum;
        }

        /// <summary>
        /// Reads the mcrx rows for one account and builds the MedComp objects in parallel over the
        /// buffered table dr.dt. The result is sorted by start time, newest first. Any exception
        /// ends in an empty array.
        /// </summary>
        public MedComp[] getPersDates(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            try
            {
                StringBuilder sb = new StringBuilder().Append("select medical_record_date,empid,xml,mr_start_time,mr_end_datetime from mcrx where acctid=").Append(acctid);
                AuditLog_RecordAction.AddWrapper alAdd = null;
                if (AuditLog_Status.auditLogIsEnabled())
                    alAdd = AuditLog_RecordAction.add(acctid, null, "mcrx", 0, DataType.MedCompRx, sb.ToString(), DataActionType.Query);

                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sb.ToString());
                if (dr == null || !dr.Read())
                {
                    DatabaseReader.close(dr);
                    return new MedComp[] { };
                }
                // A null setting leaves Parallel.For with its default degree of parallelism.
                int? degreeOfParallelism = Admin.MaxDegreeOfParallelism;
                var mcBag = new ConcurrentBag<MedComp>();
                if (EvvoNixTable.NotNullOrEmpty(dr.dt))
                {
                    ParallelOptions po = new ParallelOptions();
                    if (degreeOfParallelism != null)
                        po.MaxDegreeOfParallelism = degreeOfParallelism.Value;
                    Parallel.For(0, dr.dt.Rows.Count, po, row =>
                    {
                        MedComp mc = new MedComp(acctid, getDate(dr, 0, row), dr.GetInt32(1, row), getString(dr, 2, row));
                        DateTime dtOrg = mc.startDateTime.Value;
                        DateTime? time = getTime(getString(dr, 3, row));
                        // The date from column 0 is combined with the time of day parsed from
                        // column 3: a date on the 5th plus 14:30:00 gives 14:30:00 on the 5th. If
                        // the time does not parse, the value from column 0 is kept.
                        if (time != null) mc.startDateTime = new DateTime(dtOrg.Year, dtOrg.Month, dtOrg.Day, time.Value.Hour, time.Value.Minute, time.Value.Second);
                        mc.endDateTime = getDate(dr, 4, row);
                        mcBag.Add(mc);
                    }
                    ); // end parallel for
                }
                // ConcurrentBag keeps no insertion order, so the sort that follows is what fixes
                // the order of the result.
                List<MedComp> mcs = mcBag.ToList<MedComp>();
                // Sort by start date New to Old
                ValneVo.Parallel<MedComp> clParallel = new ValneVo.Parallel<MedComp>();
                mcs = clParallel.Sort(mcs, MedComp.CompareStartDateTimeDesc(), null, degreeOfParallelism);
                dr.Close();

                // The audit wrapper is handed out only when at least one record was built.
                if (ValneVo.NotNullOrEmpty<MedComp>(mcs))
                    alAddWrap = alAdd;
                return mcs.ToArray();
            }
            catch (Exception) { }
            return new MedComp[] { };
        }

        /// <summary>
        /// Returns the xml column of the post_letter row matching letternum and type, read through
        /// getXMLfromRset.
        /// </summary>
        public string getPostLetter(int num, int type)
        {
            string sql = new StringBuilder().Append("select xml from post_letter where letternum=").Append(num).Append(" and type=").Append(type).ToString();
            return getXMLfromRset(sql);
        }
    }
}
#endregion
