/*
 * Selects patient account ids by building SQL queries from optional filters, and loads patient and
 * transaction rows. getAllPatIdsReport assembles one SELECT from many filters, most of them LIKE
 * tests against tagged text in the patients xml column. getPatIdsRx and getPatIdsCLRx fetch
 * candidate mcrx rows with a coarse SQL test, then check each row's numbered segments in memory
 * through the meetsCriteria overloads, which rely on compare and EqualsIgnoreCase. When the audit
 * log is enabled, the query methods record their SQL text through AuditLog_RecordAction before
 * running it, and getPatients2 and getTransByAcctid hand an extra audit wrapper back through an
 * out parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Linq;
using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class DataBean
    {
        /// <summary>
        /// Builds a single SELECT of p.acctid whose WHERE clause grows with each filter that is
        /// set. Most char flags use 'B' for "no filter", 'Y' for "must match" and any other value
        /// for the negated test. Null strings, a zip of "%", locid 0 and an empty diags array also
        /// leave their filters out. diags, withINS and withoutINS must be non-null, and so must
        /// empid, because their Length or Count is read.
        /// </summary>
        public List<int> getAllPatIdsReport(DateTime? start, DateTime? end, char sex, char clSpec, String zip, char newsletter, char statements, String[] diags, DateTime? d1, DateTime? d2, char validAddress, int[] withINS, bool withinsOR, int[] withoutINS, DateTime? bdays, DateTime? bdaye, char valid_email, List<int> empid, int[] notEmpids, string employer, string misc, string misc2, DateTime? sinvoice, DateTime? einvoice, DateTime? sadded, DateTime? eadded, string occupation, int locid, String primaryCarePhy, String profReferral, string preferredContact, NORMETOAdmin.activeStatus astatus, NORMETOAdmin.deceasedStatus dstatus, bool privatePayOnly, char declinedSMS)
        {
            // Extra tables are added as comma joins; the conditions that tie them to p.acctid are
            // appended later, inside the filters that use them.
            StringBuilder sql = new StringBuilder("SELECT p.acctid FROM patients AS p");
            // mcrx is joined only when a CL/SP filter is requested; the join condition itself is
            // added in the clSpec 'C' and 'S' branches further down.
            if (clSpec != 'B')
            {
                sql.Append(", mcrx as m");
            }
            // The diagnosis filter and the invoice date filter share the alias i, so when both are
            // set the same invoice row has to satisfy both date ranges.
            if (diags.Length > 0 || (sinvoice != null && einvoice != null))
            {
                sql.Append(", invoice as i");
            }
            // A WHERE clause is always emitted here, which lets every later filter start with "
            // and". For any other status, active>=0 accepts every non-negative value.
            if (astatus == NORMETOAdmin.activeStatus.Active) sql.Append(" WHERE p.active=1");
            else if (astatus == NORMETOAdmin.activeStatus.Inactive) sql.Append(" WHERE p.active=0");
            else sql.Append(" WHERE p.active>=0");
            // Same three-way pattern for the deathIndicator column. An unrecognised status matches
            // any non-negative value.
            if (dstatus == NORMETOAdmin.deceasedStatus.Deceased) sql.Append(" and p.deathIndicator=1");
            else if (dstatus == NORMETOAdmin.deceasedStatus.Alive) sql.Append(" and p.deathIndicator=0");
            else sql.Append(" and p.deathIndicator>=0");
            // 'Y' keeps patients whose xml has an '@' somewhere between <AA> and </AA>; any other
            // non-'B' value keeps the rest.
            if (valid_email != 'B')
            {
                if (valid_email == 'Y')
                {
                    sql.Append(" and p.xml like '%<AA>%@%</AA>%'");
                }
                else
                {
                    sql.Append(" and p.xml not like '%<AA>%@%</AA>%'");
                }
            }
            // Only sadded is tested, but eadded.Value is then read, so eadded must be set whenever
            // sadded is. The upper bound is one day past eadded: an eadded on the 10th gives
            // p.day<= the 11th.
            if (sadded != null)
            {
                sql.Append(" and p.day >=").Append(validateDate(sadded)).Append(" and p.day<=").Append(validateDate(eadded.Value.AddDays(1)));
            }
            // Needs an invoice dated from d1 through d2 whose xml contains any one of the listed
            // codes inside <a>…</a>. The codes are ORed inside one parenthesised group.
            if (diags.Length > 0)
            {
                sql.Append(" and i.acctid=p.acctid and i.day>=").Append(validateDate(d1)).Append(" and i.day<=").Append(validateDate(d2));
                sql.Append(" and (");
                for (int i = 0; i < diags.Length; i++)
                {
                    if (i != 0) sql.Append(" or ");
                    // The whole LIKE pattern, including the % wildcards, goes through validateStr,
                    // so a diagnosis string can itself carry % or _ wildcards.
                    sql.Append("i.xml like ").Append(validateStr("%<a>" + diags[i] + "</a>%"));
                }
                sql.Append(')');
            }
            // Both invoice bounds must be set for this filter. A single bound is ignored.
            if (sinvoice != null && einvoice != null)
            {
                sql.Append(" and i.acctid=p.acctid and i.day>=").Append(validateDate(sinvoice)).Append(" and i.day<=").Append(validateDate(einvoice));
            }
            // 'C' requires a joined mcrx row containing <CL>, and 'S' one containing <SP>.
            if (clSpec == 'C')
            {
                sql.Append(" and m.acctid=p.acctid and (m.xml like '%<CL>%')");
            }
            else if (clSpec == 'S')
            {
                sql.Append(" and m.acctid=p.acctid and (m.xml like '%<SP>%')");
            }
            // The upper birthday bound is applied only when a lower bound is also given.
            if (start != null)
            {
                sql.Append(" and p.birthday>=").Append(validateDate(start));
                if (end != null)
                {
                    sql.Append(" and p.birthday<=").Append(validateDate(end));
                }
            }
            // 'U' keeps patients whose sex is neither F nor M. Any other non-'B' char is matched
            // exactly.
            if (sex != 'B')
            {
                if (sex == 'U') sql.Append(" and p.patient_sex!=").Append(validateStr('F')).Append(" and p.patient_sex!=").Append(validateStr('M'));
                else sql.Append(" and p.patient_sex=").Append(validateStr(sex));
            }
            // zip is used as a LIKE pattern, so partial patterns such as "12%" work. Exactly "%"
            // skips the test.
            if (!string.Equals(zip, "%"))
            {
                sql.Append(" and p.patient_zip like ").Append(validateStr(zip));
            }
            // The element name comes from Patient.getPattern. 'N' negates the match on a Y value,
            // and any other non-'B' value requires it.
            if (declinedSMS != 'B')
            {
                string not = "";
                if (declinedSMS == 'N') not = "not ";
                sql.Append(" and p.xml ").Append(not).Append("like '%<" + Patient.getPattern(Patient.pfields.chkDoNotSMS) + ">Y</" + Patient.getPattern(Patient.pfields.chkDoNotSMS) + ">%'");
            }
            // Same negation scheme as above, applied to the <BB> element and to <A> below.
            if (newsletter != 'B')
            {
                string not = "";
                if (newsletter == 'N')
                {
                    not = "not ";
                }
                sql.Append(" and p.xml ").Append(not).Append("like '%<BB>Y</BB>%'");
            }
            if (statements != 'B')
            {
                string not = "";
                if (statements == 'N')
                {
                    not = "not ";
                }
                sql.Append(" and p.xml ").Append(not).Append("like '%<A>Y</A>%'");
            }
            // The negation here is inverted. 'Y' adds "not" and so keeps patients whose address1,
            // city, state and zip are all non-empty and whose zip is not '0'. Other non-'B' values
            // keep patients with at least one such gap.
            if (validAddress != 'B')
            {
                string not = "";
                if (validAddress == 'Y')
                {
                    not = "not ";
                }
                sql.Append(" and ").Append(not).Append("(p.patient_address1 ='' or p.patient_city='' or p.patient_state='' or p.patient_zip='' or p.patient_zip='0')");
            }
            // Only null skips these element filters. An empty string still adds a test, matching
            // only an empty element such as <q></q>.
            if (employer != null)
            {
                sql.Append(" and p.xml like ").Append(validateStr("%<q>" + employer + "</q>%"));
            }
            if (occupation != null)
            {
                sql.Append(" and p.xml like ").Append(validateStr("%<r>" + occupation + "</r>%"));
            }
            if (misc != null)
            {
                sql.Append(" and p.xml like ").Append(validateStr("%<GG>" + misc + "</GG>%"));
            }
            if (misc2 != null)
            {
                sql.Append(" and p.xml like ").Append(validateStr("%<JJ>" + misc2 + "</JJ>%"));
            }
            // Unlike the filters just above, an empty preferredContact is also skipped.
            if (!string.IsNullOrEmpty(preferredContact)) sql.Append(" and p.xml like ").Append(validateStr("%<LL>" + preferredContact + "</LL>%"));
            if (bdays != null)
            {
                // Compares month and day only, ignoring the year. With bdays = Mar 5 and bdaye =
                // Apr 10, it emits (month>3 or (month=3 and day>=5)) and (month<4 or (month=4 and
                // day<=10)). The two halves are ANDed, so the window is read within one calendar
                // year. A null bdaye reads as the default date, month 1 day 1.
                int startM = bdays.GetValueOrDefault().Month, startD = bdays.GetValueOrDefault().Day, endM = bdaye.GetValueOrDefault().Month, endD = bdaye.GetValueOrDefault().Day;
                sql.Append(" and ((month(birthday)>").Append(startM).Append(" or (month(birthday)=").Append(startM).Append(" and dayofmonth(birthday)>=").Append(startD).Append("))");
                sql.Append(" and (month(birthday)<").Append(endM).Append(" or (month(birthday)=").Append(endM).Append(" and dayofmonth(birthday)<=").Append(endD).Append(")))");
            }
            // Matches a <u> element holding any of the given ids; the ints are appended directly,
            // so no quoting is needed.
            if (empid.Count > 0)
            {
                sql.Append(" and (p.xml like '%<u>").Append(empid[0]).Append("</u>%'");
                for (int i = 1; i < empid.Count; i++) sql.Append(" or p.xml like '%<u>").Append(empid[i]).Append("</u>%'");
                sql.Append(")");
            }
            // Each id in notEmpids adds its own NOT LIKE, so the patient must have none of them.
            if (notEmpids != null)
            {
                for (int i = 0; i < notEmpids.Length; i++) sql.Append(" and p.xml not like '%<u>").Append(notEmpids[i]).Append("</u>%'");
            }
            if (locid != 0) sql.Append(" and p.locid=" + locid);
            if (!String.IsNullOrEmpty(primaryCarePhy))
            {
                string field = Patient.getPattern(Patient.pfields.primaryCareDoc);
                sql.Append(" and p.xml like ").Append(validateStr("%<" + field + ">" + primaryCarePhy + "</" + field + ">%"));
            }
            if (!String.IsNullOrEmpty(profReferral))
            {
                string field = Patient.getPattern(Patient.pfields.Professional_Referral);
                sql.Append(" and p.xml like ").Append(validateStr("%<" + field + ">" + profReferral + "</" + field + ">%"));
            }
            // Private-pay mode ignores withINS and withoutINS. For each of the 12 prefixes a…l,
            // the xml must lack an <?a> element or hold 0 in it: i=0 tests <aa>, i=11 tests <la>.
            // The column is referenced as xml without the p. alias.
            if (privatePayOnly)
            {
                sql.Append(" and (");
                for (int i = 0; i < 12; i++)
                {
                    if (i > 0) sql.Append(" and ");
                    char insPort = (char)('a' + i);
                    sql.Append("(xml not like '%<").Append(insPort).Append("a>%' or xml like '%<").Append(insPort).Append("a>0</").Append(insPort).Append("a>%')");
                }
                sql.Append(')');
            }
            else
            {
                // The insurance list is loaded so that each requested id can be widened to include
                // every insurance whose ParentId equals it.
                Insurance[] iss = getInsurances(true, null, false, null, null, false, null, null);
                // Outer parenthesis that wraps all of the per-insurance groups.
                if (withINS.Length > 0) sql.Append(" and (");
                for (int i = 0; i < withINS.Length; i++)
                {
                    List<int> ss = new List<int>();
                    ss.Add(withINS[i]);
                    foreach (Insurance iii in iss) if (iii.ParentId == withINS[i]) ss.Add(iii.insid);
                    // num 0 uses suffix 'a' and num 1 uses 'u', so each insurance is searched in
                    // 24 tags, <aa>…<la> and <au>…<lu>. Every id in ss is ORed within each tag.
                    for (int num = 0; num < 2; num++)
                    {
                        for (int k = 0; k < 12; k++)
                        {
                            char c = (char)('a' + k);
                            char c2 = 'a';
                            if (num == 1) c2 = 'u';
                            // The first tag of each insurance opens that insurance's group. Groups
                            // after the first are joined by OR when withinsOR is true, and by AND
                            // otherwise. For example, withINS {5,7} without withinsOR yields " and
                            // ((…5…) and (…7…))".
                            if (k == 0 && num == 0)
                            {
                                if (i != 0)
                                    if (withinsOR) sql.Append(" or (");
                                    else sql.Append(" and (");
                                else sql.Append('(');
                            }
                            else sql.Append(" or ");
                            for (int e = 0; e < ss.Count; e++)
                            {
                                sql.Append("p.xml like ").Append(validateStr("%<" + c + c2 + ">" + ss[e] + "</" + c + c2 + ">%"));
                                if (e + 1 < ss.Count) sql.Append(" or ");
                            }
                        }
                    }
                    sql.Append(')');
                }
                if (withINS.Length > 0) sql.Append(")");
                // Each excluded insurance, widened by its child ids, adds two groups: one for the
                // 'a' tags and one for the 'u' tags. Each group ANDs a NOT LIKE for every tag and
                // id. The patient must therefore carry none of those ids in any of the 24 tags.
                for (int i = 0; i < withoutINS.Length; i++)
                {
                    List<int> ss = new List<int>();
                    ss.Add(withoutINS[i]);
                    foreach (Insurance iii in iss) if (iii.ParentId == withoutINS[i]) ss.Add(iii.insid);
                    for (int num = 0; num < 2; num++)
                    {
                        for (int k = 0; k < 12; k++)
                        {
                            char c = (char)('a' + k);
                            char c2 = 'a';
                            if (num == 1) c2 = 'u';
                            if (k == 0) sql.Append(" and (");
                            else sql.Append(" and ");
                            for (int e = 0; e < ss.Count; e++)
                            {
                                sql.Append("p.xml not like ").Append(validateStr("%<" + c + c2 + ">" + ss[e] + "</" + c + c2 + ">%"));
                                if (e + 1 < ss.Count) sql.Append(" and ");
                            }
                        }
                        sql.Append(')');
                    }
                }
            }
            // Whenever a table is joined, one patient can come back once per matching joined row.
            // Grouping by acctid collapses those rows back to one id each.
            if ((clSpec != 'B' || diags.Length > 0) || (sinvoice != null && einvoice != null))
            {
                sql.Append(" group by p.acctid");
            }
            // All three tables are logged with the same SQL text, whether or not the query
            // actually joined mcrx or invoice.
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction.add(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, sql.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(0, true, null, "mcrx", 0, NORMETOAdmin.DataType.MedCompRx, sql.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(0, true, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sql.ToString(), NORMETOAdmin.DataActionType.Query);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            List<int> acctids = new List<int>();
            // A null reader or an empty result leaves the list empty.
            if (dr != null && dr.Read())
            {
                do
                {
                    acctids.Add(dr.GetInt32(0, null));
                } while (dr.Read());
            }
            DatabaseReader.close(dr);
            return acctids;
        }

        /// <summary>
        /// Numeric criteria at or above 1000 are switched off. If power, cylinder and axis are all
        /// switched off, the method returns an empty list before querying, even when the second set
        /// of values is active.
        /// </summary>
        public List<int> getPatIdsRx(decimal power, int greaterthan, decimal cylinder, int cylgreaterthan, decimal axis, int axisgreaterthan, decimal power2, int greaterthan2, decimal cylinder2, int cylgreaterthan2, decimal axis2, int axisgreaterthan2)
        {
            List<int> acctids = new List<int>();
            if (power > 999 && cylinder > 999 && axis > 999) return acctids;
            // SQL only narrows the rows to active patients whose mcrx xml contains <SP0>. The real
            // criteria are checked in C# on each segment.
            StringBuilder sql = new StringBuilder("SELECT p.acctid, m.xml FROM patients AS p, mcrx as m WHERE p.active=1 and m.acctid=p.acctid and LOCATE( \"<SP0>\", m.xml) > 0;");
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction.add(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, sql.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(0, true, null, "mcrx", 0, NORMETOAdmin.DataType.MedCompRx, sql.ToString(), NORMETOAdmin.DataActionType.Query);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            try
            {
                if (dr != null && dr.Read())
                {
                    do
                    {
                        int acctid = dr.GetInt32(0, null);
                        String xml = dr.GetString(1, null);
                        // Checks segments <SP0>…<SP4> in order and stops at the first one that is
                        // missing. A tag found at index 0 also counts as missing. Each segment
                        // runs from its opening tag up to, but not including, its closing tag.
                        for (int i = 0; i < 5; i++)
                        {
                            int ip = xml.IndexOf("<SP" + i + ">");
                            if (ip > 0)
                            {
                                if (meetsCriteria(xml.Substring(ip, xml.IndexOf("</SP" + i + ">") - ip), power, greaterthan, cylinder, cylgreaterthan, axis, axisgreaterthan, power2, greaterthan2, cylinder2, cylgreaterthan2, axis2, axisgreaterthan2))
                                {
                                    acctids.Add(acctid);
                                    // One matching segment is enough for a row, so each row adds
                                    // its acctid at most once. A patient with several matching
                                    // mcrx rows appears once per such row.
                                    break;
                                }
                            }
                            else break;
                        }
                    } while (dr.Read());
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // The reader is closed in finally. An exception while reading is swallowed, and
                // the ids collected so far are returned.
                DatabaseReader.close(dr);
            }
            return acctids;
        }

        /// <summary>
        /// Same scan as getPatIdsRx, but over contact-lens segments &lt;CL0&gt;…&lt;CL2&gt; of mcrx
        /// rows whose medical_record_date falls within clrxStart through clrxEnd. String criteria
        /// are off when null or empty, and numeric ones when at or above 1000.
        /// </summary>
        public List<int> getPatIdsCLRx(string manufacturer, string series, string type, int gt, decimal power, int gtCyl, decimal cyl, int gtAxis, decimal axis, int gtAdd, decimal add, string bc, string diam, DateTime? clrxStart, DateTime? clrxEnd)
        {
            List<int> acctids = new List<int>();
            // Returns no ids when no criterion at all is active; clrxStart and clrxEnd alone do
            // not trigger a search.
            if (string.IsNullOrEmpty(manufacturer) && string.IsNullOrEmpty(series) && string.IsNullOrEmpty(type) && power > 999 && cyl > 999 && axis > 999 && add > 999 && string.IsNullOrEmpty(bc) && string.IsNullOrEmpty(diam)) return acctids;
            StringBuilder sql = new StringBuilder("SELECT p.acctid, m.xml FROM patients AS p, mcrx as m WHERE m.medical_record_date>=").Append(validateDate(clrxStart)).Append(" and m.medical_record_date<=").Append(validateDate(clrxEnd)).Append(" and p.active=1 and m.acctid=p.acctid and LOCATE( \"<CL0>\", m.xml) > 0;");
            if (AuditLog_Status.auditLogIsEnabled())
            {
                AuditLog_RecordAction.add(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, sql.ToString(), NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(0, true, null, "mcrx", 0, NORMETOAdmin.DataType.MedCompRx, sql.ToString(), NORMETOAdmin.DataActionType.Query);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
            try
            {
                if (dr != null && dr.Read())
                {
                    do
                    {
                        int acctid = dr.GetInt32(0, null);
                        String xml = dr.GetString(1, null);
                        // The first missing <CLn> tag, or one at index 0, ends the scan of that
                        // row.
                        for (int i = 0; i < 3; i++)
                        {
                            int ip = xml.IndexOf("<CL" + i + ">");
                            if (ip > 0)
                            {
                                if (meetsCriteria(xml.Substring(ip, xml.IndexOf("</CL" + i + ">") - ip), manufacturer, series, type, gt, power, gtCyl, cyl, gtAxis, axis, gtAdd, add, bc, diam))
                                {
                                    acctids.Add(acctid);
                                    break;
                                }
                            }
                            else break;
                        }
                    } while (dr.Read());
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                DatabaseReader.close(dr);
            }
            return acctids;
        }

        /// <summary>
        /// Reads the value stored under pattern and compares it, as a float, with power.
        /// greaterthan 0 tests equality, a positive value tests value &gt; power, and a negative
        /// value tests value &lt; power. A missing value makes the test fail.
        /// </summary>
        private bool compare(decimal power, int greaterthan, String xml, string pattern)
        {
            try
            {
                if (CNIcomponent.getStrFromXML(xml, pattern) == null) return false;
                else if (greaterthan == 0) return CNIcomponent.getFloatFromXML(xml, pattern) == (float)power;
                else if (greaterthan > 0) return CNIcomponent.getFloatFromXML(xml, pattern) > (float)power;
                else return CNIcomponent.getFloatFromXML(xml, pattern) < (float)power;
            }
            catch (Exception)
            {
                // When reading the value throws, the result depends only on power. The equality
                // case is true when power is 0, and both other cases are true when power is above
                // 0.
                if (greaterthan == 0) return 0 == (float)power;
                else if (greaterthan > 0) return (float)power > 0;
                return 0 < (float)power;
            }
        }
        /// <summary>
        /// Equal references, including two nulls, match. Exactly one null does not. Otherwise both
        /// strings are lower-cased before comparing.
        /// </summary>
        private static bool EqualsIgnoreCase(string s1, string s2)
        {
            if (s1 == s2) return true;
            if (s1 == null || s2 == null) return false;
            return s1.ToLower().Equals(s2.ToLower());
        }
        /// <summary>
        /// Normalises the segment with MedComp.converToFieldXML and applies each active criterion
        /// to the OD and OS fields: either eye may satisfy it. Any failing criterion returns false
        /// at once. r turns true only when at least one criterion was checked, so a call with every
        /// criterion off returns false.
        /// </summary>
        private bool meetsCriteria(String segment, string manufacturer, string series, string material, int gt, decimal power, int gtCyl, decimal cyl, int gtAxis, decimal axis, int gtAdd, decimal add, string bc, string diam)
        {
            String newxml = MedComp.converToFieldXML(segment);
            bool r = false;
            if (!string.IsNullOrEmpty(manufacturer))
            {
                if (EqualsIgnoreCase(manufacturer, CNIcomponent.getStrFromXML(newxml, "OD_MANUFACTURER")) || EqualsIgnoreCase(manufacturer, CNIcomponent.getStrFromXML(newxml, "OS_MANUFACTURER"))) r = true;
                else return false;
            }
            if (!string.IsNullOrEmpty(series))
            {
                if (EqualsIgnoreCase(series, CNIcomponent.getStrFromXML(newxml, "OD_SERIES")) || EqualsIgnoreCase(series, CNIcomponent.getStrFromXML(newxml, "OS_SERIES"))) r = true;
                else return false;
            }
            if (!string.IsNullOrEmpty(material))
            {
                if (EqualsIgnoreCase(material, CNIcomponent.getStrFromXML(newxml, "OD_MATERIAL")) || EqualsIgnoreCase(material, CNIcomponent.getStrFromXML(newxml, "OS_MATERIAL"))) r = true;
                else return false;
            }

            // Here the else belongs to the inner if, so an active numeric criterion that neither
            // eye meets returns false. For example, power 1000 skips the sphere test entirely.
            if (power < 1000) if (compare(power, gt, newxml, "OD_SPHERE") || compare(power, gt, newxml, "OS_SPHERE")) r = true; else return false;
            if (cyl < 1000) if (compare(cyl, gtCyl, newxml, "OD_CYLINDER") || compare(cyl, gtCyl, newxml, "OS_CYLINDER")) r = true; else return false;
            if (axis < 1000) if (compare(axis, gtAxis, newxml, "OD_AXIS") || compare(axis, gtAxis, newxml, "OS_AXIS")) r = true; else return false;
            if (add < 1000) if (compare(add, gtAdd, newxml, "OD_ADD") || compare(add, gtAdd, newxml, "OS_ADD")) r = true; else return false;
            if (!string.IsNullOrEmpty(bc))
            {
                if (EqualsIgnoreCase(bc, CNIcomponent.getStrFromXML(newxml, "OD_BASE_CURVE")) || EqualsIgnoreCase(bc, CNIcomponent.getStrFromXML(newxml, "OS_BASE_CURVE"))) r = true;
                else return false;
            }
            if (!string.IsNullOrEmpty(diam))
            {
                if (EqualsIgnoreCase(diam, CNIcomponent.getStrFromXML(newxml, "OD_DIAMETER")) || EqualsIgnoreCase(diam, CNIcomponent.getStrFromXML(newxml, "OS_DIAMETER"))) r = true;
                else return false;
            }
            return r;
        }
        /// <summary>
        /// Works on the raw segment, reading tags "1", "2" and "3" on the first pass and "11", "12"
        /// and "13" on the second. Every active criterion must hold on both passes. power and
        /// power2 test the same tag, so together they can form a range: power 1 with greaterthan 1
        /// and power2 3 with greaterthan2 -1 keep values strictly between 1 and 3. With no active
        /// criterion the result is true.
        /// </summary>
        private bool meetsCriteria(String segment, decimal power, int greaterthan, decimal cylinder, int cylgreaterthan, decimal axis, int axisgreaterthan, decimal power2, int greaterthan2, decimal cylinder2, int cylgreaterthan2, decimal axis2, int axisgreaterthan2)
        {
            for (int i = 0; i < 2; i++)
            {
                int offset = 0;
                if (i == 1) offset = 10;
                if (power < 1000 && !compare(power, greaterthan, segment, (1 + offset) + "")) return false;
                if (power2 < 1000 && !compare(power2, greaterthan2, segment, (1 + offset) + "")) return false;
                if (cylinder < 1000 && !compare(cylinder, cylgreaterthan, segment, (2 + offset) + "")) return false;
                if (cylinder2 < 1000 && !compare(cylinder2, cylgreaterthan2, segment, (2 + offset) + "")) return false;
                if (axis < 1000 && !compare(axis, axisgreaterthan, segment, (3 + offset) + "")) return false;
                if (axis2 < 1000 && !compare(axis2, axisgreaterthan2, segment, (3 + offset) + "")) return false;
            }
            return true;
        }

        /// <summary>
        /// Collects patients whose last_exam falls in the range. With noFutureAppts set, it drops
        /// those that have a non-deleted appointment after today.
        /// </summary>
        public List<int> getRecallPatIdsLastExam(DateTime? start, DateTime? end, bool noFutureAppts)
        {
            String sql = "select acctid from patients where last_exam >=" + validateDate(start) + " and last_exam<=" + validateDate(end);
            if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, sql, NORMETOAdmin.DataActionType.Query);
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            List<int> r = new List<int>();
            if (dr != null && dr.Read())
            {
                do
                {
                    r.Add(dr.GetInt32(0, null));
                } while (dr.Read());
            }
            DatabaseReader.close(dr);

            if (noFutureAppts)
            {
                // acctid!=0 leaves out appointments with no patient, and the grouping yields each
                // future patient once.
                sql = "select acctid from appts where mdate>CURRENT_DATE and acctid!=0 and deleted=0 group by acctid";
                if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(0, true, null, "appts", 0, NORMETOAdmin.DataType.Appointment, sql, NORMETOAdmin.DataActionType.Query);
                dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
                List<int> fTimes = new List<int>();
                if (dr != null && dr.Read())
                {
                    do
                    {
                        fTimes.Add(dr.GetInt32(0, null));
                    } while (dr.Read());
                }
                DatabaseReader.close(dr);
                // Each future-appointment id removes only the first matching entry in r.
                for (int i = 0; i < fTimes.Count; i++)
                {
                    int pos = r.IndexOf(fTimes[i]);
                    if (pos != -1) r.RemoveAt(pos);
                }
            }
            return r;
        }
        /// <summary>
        /// Every diagnosis must appear, since the groups are ANDed, and each may appear in any one
        /// of the fields whose link_row is 0, since the fields are ORed. Empty diags or fields give
        /// an empty list without querying.
        /// </summary>
        internal List<int> getPatIdsMedRecDiags(DateTime? start, DateTime? end, string[] diags, Field[] fields)
        {
            StringBuilder sql = new StringBuilder("SELECT acctid FROM mcs WHERE xml<>''");
            if (start != null) sql.Append(" AND medical_record_date>=" + validateDate(start));
            if (end != null) sql.Append(" AND medical_record_date<=" + validateDate(end));
            if (diags.Length == 0 || fields.Length == 0) return new List<int>();
            else
            {
                for (int j = 0; j < diags.Length; j++)
                {
                    sql.Append(" AND (");
                    for (int i = 0; i < fields.Length; i++)
                    {
                        if (fields[i].link_row == 0)
                        {
                            sql.Append("xml LIKE " + validateStr("%<" + fields[i].fid + ">" + diags[j] + "</" + fields[i].fid + ">%"));
                            // The separator depends on the field's position in the whole array,
                            // not among the fields actually used. It can therefore be left
                            // dangling when the last fields are skipped.
                            if (i != fields.Length - 1)
                                sql.Append(" OR ");
                        }
                    }
                    // Trims a trailing " OR ", which is 4 characters, left by a skipped final
                    // field before the group is closed.
                    if (sql.ToString().EndsWith(" OR "))
                        sql.Length = sql.Length - 4;
                    sql.Append(')');
                }
                AuditLog_RecordAction al = null;
                if (AuditLog_Status.auditLogIsEnabled())
                {
                    al = new AuditLog_RecordAction(0, null, true, null, null, "mcs", 0, sql.ToString(), NORMETOAdmin.DataType.MedComp, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Query, false, null, null, null);
                    AuditLog_RecordAction.add(al);
                }
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
                List<int> acctids = new List<int>();
                if (dr != null && dr.Read())
                {
                    do
                    {
                        acctids.Add(dr.GetInt32(0, null));
                    } while (dr.Read());
                }
                DatabaseReader.close(dr);
                return acctids;
            }
        }
        /// <summary>
        /// Loads full patient rows in batches of 100 ids. For example, 250 ids give 250/100+1 = 3
        /// groups, and 200 ids give 3 minus 1 = 2 because the remainder is 0.
        /// </summary>
        public Patient[] getPatients2(int[] acctids, BackgroundWorker bw, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            int groups = acctids.Length / 100 + 1;
            if (acctids.Length % 100 == 0) groups--;
            List<Patient> patients = new List<Patient>();
            // An empty id array returns before any query or audit entry.
            if (acctids.Length == 0) return patients.ToArray();
            for (int j = 0; j < groups; j++)
            {
                // Cancellation is checked before each batch. A cancelled load returns an empty
                // array and discards batches already read.
                if (bw != null && bw.CancellationPending)
                {
                    return new Patient[0];
                }
                StringBuilder sql = new StringBuilder().Append("select " + getPatientStr(null) + " from patients ");
                for (int i = 0; i < 100; i++)
                {
                    if (j * 100 + i >= acctids.Length) break;
                    if (i == 0) sql.Append(" WHERE acctid in (");
                    if (i != 0) sql.Append(",");
                    sql.Append(acctids[j * 100 + i]);
                }
                // Sorting is by last name and then first name within each batch only. The combined
                // array keeps batch order.
                sql.Append(") order by patient_last_name asc, patient_first_name asc");
                // The query record lists every requested acctid, not only the ids in this batch.
                if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(0, NORMETOArray.ToList(acctids, false), false, null, null, "patients", 0, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType> { NORMETOAdmin.SubDataType.Demographics }, sql.ToString(), NORMETOAdmin.DataActionType.Query);
                DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql.ToString());
                bool hasRead = false;
                if (dr != null && dr.Read())
                {
                    hasRead = true;
                    do
                    {
                        Patient p = getPatient(dr, null);
                        patients.Add(p);
                    } while (dr.Read());
                }
                // The view record is built only when a batch returned rows, and a later batch
                // replaces it. The caller gets it through alAddWrap, which stays null when logging
                // is off or no rows were read.
                if (AuditLog_Status.auditLogIsEnabled() && hasRead && NORMETOArray.NotNullOrEmpty(acctids))
                {
                    List<int> acctidList = NORMETOArray.ToList(acctids, false);
                    AuditLog_RecordAction al = new AuditLog_RecordAction(0, acctidList, false, null, null, "patients", 0, null, NORMETOAdmin.DataType.Patient, NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View, false, null, null, null);
                    al.subDataTypeList = new List<NORMETOAdmin.SubDataType>() { NORMETOAdmin.SubDataType.Demographics };
                    alAddWrap = new AuditLog_RecordAction.AddWrapper(al);
                }
                DatabaseReader.close(dr);
                // Progress is reported after each batch as j*100/groups, so 3 groups report 0, 33
                // and 66.
                if (bw != null) bw.ReportProgress(j * 100 / groups);
            }
            return patients.ToArray();
        }

        /// <summary>
        /// Returns the transactions on this patient's invoices that are neither voided nor quotes.
        /// Each Trans also receives its invoice's empid and day.
        /// </summary>
        public Trans[] getTransByAcctid(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            String sql = new StringBuilder().Append("select td.transid, td.invoiceid, td.pat_bal, td.ins_bal, td.insid, td.bc, td.optiid, td.xml, td.type, i.empid,i.day from trans_data as td, invoice as i where i.invoiceid=td.invoiceid and i.void_day is null and i.quote=0 and i.acctid=").Append(acctid).ToString();
            AuditLog_RecordAction.AddWrapper al = null;
            if (AuditLog_Status.auditLogIsEnabled())
            {
                // Only the wrapper from the trans_data record is kept. It is handed back through
                // alAddWrap only when at least one row is read.
                al = AuditLog_RecordAction.add(acctid, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionData, sql, NORMETOAdmin.DataActionType.Query);
                AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sql, NORMETOAdmin.DataActionType.Query);
            }
            DatabaseReader dr = SqlHandler.MainDatabaseHandler().runQuery(sql);
            List<Trans> Trans = new List<Trans>();
            if (dr == null || !dr.Read())
            {
                DatabaseReader.close(dr);
                return new Trans[0];
            }
            alAddWrap = al;
            do
            {
                Trans tr = getTransData(dr, null);
                // Columns 9 and 10 are i.empid and i.day, which come after the td columns that
                // getTransData reads.
                tr.in_empid = dr.GetInt32(9, null);
                tr.invoicedt = getDate(dr, 10, null);
                Trans.Add(tr);
            } while (dr.Read());

            dr.Close();
            return Trans.ToArray();
        }
    }


}
