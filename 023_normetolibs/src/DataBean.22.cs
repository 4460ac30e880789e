/*
 * Reads and writes INI files, chart templates and insurance records, and works out insurance
 * balances and payments for patients, by building SQL text and running it through the main
 * database handler or, when asked, through an external connection. Every lookup follows the same
 * pattern: build the query, run it, return a fallback (empty string, zero, null or empty list)
 * when the reader is null or has no first row, and otherwise read columns by position and close
 * the reader. The balance and insurance-list methods query trans_data and trans_pay separately,
 * joined to non-void, non-quote invoices, then add or merge the two results. Patient-related
 * queries record an audit entry through AuditLog_RecordAction, and some hand the entry back to the
 * caller through an out parameter only when data was actually found.
 */
using static normeto.libs.NORMETOAdmin;
namespace normeto.libs
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Text;
    using normeto.opti.utilities;

    public partial class DataBean
    {
        #region ini

        /// <summary>
        /// Returns the data column of the INI row with the given fid, or an empty string when there
        /// is no row. When useCbean is true the query goes through Admin.getCbean(false) against
        /// externalDb, so externalDb must then have a value, because .Value on an empty nullable
        /// throws InvalidOperationException.
        /// </summary>
        public string getINIdata(int fid, bool useCbean, NORMETO_SSH_DB.ExternalDB? externalDb)
        {
            string sqlStr = new StringBuilder().Append("select data from ini_files where fid=").Append(fid).ToString();
            DatabaseReader rset = null;
            if (!useCbean)
                rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            else
                rset = Admin.getCbean(false).runQuery(sqlStr, externalDb.Value);
            if (rset == null || !rset.Read())
            {
                // Reached both when the query gave no reader and when it returned no rows, so the
                // close goes through the static helper rather than an instance call on a possibly
                // null reader.
                DatabaseReader.close(rset);
                return "";
            }
            else
            {
                string retString = getString(rset, 0);
                rset.Close();
                return retString;
            }
        }

		/// <summary>
		/// Fetches several INI payloads in one query and places each one at the same index its fid
		/// has in the input array. Slots for fids with no row stay null, and if a fid appears twice
		/// in the input only its first position is filled, because Array.IndexOf returns the first
		/// match.
		/// </summary>
		public string[] getINIdataFromMultiple(int[] fids)
		{
			// With fids {3, 8} this builds "select fid,data from ini_files where fid in (3,8)".
			// The rows come back in database order, which is why each result is placed by looking
			// up its fid rather than by row count.
			StringBuilder sbSql = new StringBuilder("select fid,data from ini_files where fid in (").Append(String.Join<int>(",", fids)).Append(')');
			DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sbSql.ToString());
			// The result always has fids.Length entries, even when nothing matches, so callers can
			// index it in parallel with their input.
			string[] ret = new string[fids.Length];
			if (rset == null || !rset.Read())
			{
				DatabaseReader.close(rset);
				return ret;
			}

			do
			{
				int fid = rset.GetInt32(0, null);
				ret[Array.IndexOf<int>(fids, fid)] = rset.getString(1);
			}
			while (rset.Read());
			rset.Close();
			return ret;
		}

        /// <summary>
        /// Returns the stored version number for the fid, or 0 when no row exists, so 0 also means
        /// "no INI file".
        /// </summary>
        public int getINIversion(int fid)
        {
            string sqlStr = new StringBuilder().Append("select version from ini_files where fid=").Append(fid).ToString();
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return 0;
            }
            else
            {
                int retInt = rset.GetInt32(0, null);
                rset.Close();
                return retInt;
            }
        }

        /// <summary>
        /// Loads the whole INI row (fid, version, timestamp, data) into an INIFile, or returns null
        /// when no row exists.
        /// </summary>
        public INIFile getINIFile(int fid)
        {
            string sqlStr = new StringBuilder().Append("select fid, version, datet, data from ini_files where fid=").Append(fid).ToString();
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return null;
            }
            else
            {
                INIFile iniFile = new INIFile(rset.GetInt32(0, null), rset.GetInt32(1, null), DataBean.getDate(rset, 2), DataBean.getString(rset, 3));
                rset.Close();
                return iniFile;
            }
        }

        /// <summary>
        /// Saves an INI file as an upsert: it first tries to update the row for the fid and, if
        /// that does not touch exactly one row, inserts a new one. Both statements stamp datet with
        /// the database's now(). The result is true only if the statement that ran last affected
        /// exactly one row.
        /// </summary>
        public bool updateINIFile(INIFile iniFile, bool useCbean, NORMETO_SSH_DB.ExternalDB? externalDb)
        {
            string sqlStr = new StringBuilder().Append("update ini_files set version=")
                .Append(iniFile.version).Append(", datet=now(), data=")
                .Append(validateStr(iniFile.data)).Append(" where fid=").Append(iniFile.fid).ToString();
            int rowsAffected;
            // The same connection choice as getINIdata applies here and to the insert below, so
            // both statements always go to the same database.
            if (!useCbean)
                rowsAffected = SqlHandler.MainDatabaseHandler().runUpdate(sqlStr);
            else
                rowsAffected = Admin.getCbean(false).runUpdate(sqlStr, externalDb.Value);
            // For a fid with no existing row the update affects 0 rows, so control falls through
            // to the insert; any count other than 1 also falls through.
            if (rowsAffected == 1) return true;
            // Column order in the values list is fid, version, now(), data, matching the insert
            // column list.
            sqlStr = new StringBuilder().Append("insert into ini_files (fid,version,datet,data) values (")
                .Append(iniFile.fid).Append(',').Append(iniFile.version).Append(",now(),")
                .Append(validateStr(iniFile.data)).Append(')').ToString();
            if (!useCbean)
                rowsAffected = SqlHandler.MainDatabaseHandler().runUpdate(sqlStr);
            else
                rowsAffected = Admin.getCbean(false).runUpdate(sqlStr, externalDb.Value);
            return rowsAffected == 1;
        }

        #endregion

        /// <summary>
        /// Loads one template by its id into a MedRecTemplate carrying the field, page and F9 XML
        /// strings, or returns null when the id is unknown.
        /// </summary>
        public MedRecTemplate getTemplate(string templateid)
        {
            string sqlStr = new StringBuilder().Append("select tfields, pages, f9s from templates where templateid=").Append(validateStr(templateid)).ToString();
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return null;
            }
            else
            {
                string FieldXML = getString(rset, 0);
                string PageXML = getString(rset, 1);
                string F9sXML = getString(rset, 2);
                // The reader is closed before the object is built since all three values have
                // already been copied into locals.
                rset.Close();
                MedRecTemplate template = new MedRecTemplate();
                template.FieldXML = FieldXML;
                template.PageXML = PageXML;
                template.F9sXML = F9sXML;
                // The id is taken from the argument, not from the database, since it was not
                // selected.
                template.templateid = templateid;
                return template;
            }
        }

        /// <summary>
        /// Returns every template, newest datet first, as an array; with no rows it returns an
        /// empty array, not null.
        /// </summary>
        public MedRecTemplate[] getTemplates()
        {
            string sqlStr = "select tfields, pages, f9s, templateid from templates order by datet desc";
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            List<MedRecTemplate> tList = new List<MedRecTemplate>();
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return tList.ToArray();
            }
            else
            {
                // A do/while is used because the first row was already consumed by the Read call
                // in the test above.
                do
                {
                    string FieldXML = getString(rset, 0);
                    string PageXML = getString(rset, 1);
                    string F9sXML = getString(rset, 2);
                    string templateid = getString(rset, 3);
                    MedRecTemplate template = new MedRecTemplate();
                    template.FieldXML = FieldXML;
                    template.PageXML = PageXML;
                    template.F9sXML = F9sXML;
                    template.templateid = templateid;
                    tList.Add(template);
                } while (rset.Read() == true);
                rset.Close();
                return tList.ToArray();
            }
        }

        /// <summary>
        /// Returns just the id and timestamp of every template, newest first, for listings that do
        /// not need the XML bodies.
        /// </summary>
        public MedRecTemplateDate[] getTemplatesDates()
        {
            string sqlStr = "select templateid, datet from templates order by datet desc";
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            List<MedRecTemplateDate> tList = new List<MedRecTemplateDate>();
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return tList.ToArray();
            }
            else
            {
                do
                {
                    DateTime? datet = getDate(rset, 1);
                    string templateid = getString(rset, 0);
                    MedRecTemplateDate template = new MedRecTemplateDate();
                    // A null datet in the database becomes default(DateTime), that is
                    // DateTime.MinValue, since MedRecTemplateDate.datet is assigned a non-nullable
                    // value here.
                    template.datet = datet.GetValueOrDefault();
                    template.templateid = templateid;
                    tList.Add(template);
                } while (rset.Read() == true);
                rset.Close();
                return tList.ToArray();
            }
        }

        /// <summary>
        /// Inserts a new template row with the current database time and reports success only when
        /// exactly one row was inserted. It never updates an existing row.
        /// </summary>
        public bool saveTemplate(MedRecTemplate template)
        {
            // String.Join puts the four validated values in the order templateid, tfields, pages,
            // f9s, and the trailing ",now()" supplies the fifth column, datet.
            string sqlStr = new StringBuilder().Append("insert into templates (templateid, tfields, pages, f9s,datet) values (").Append(String.Join(", ", validateStr(template.templateid), validateStr(template.FieldXML), validateStr(template.PageXML), validateStr(template.F9sXML))).Append(",now())").ToString();
            int rowsAffected = SqlHandler.MainDatabaseHandler().runUpdate(sqlStr);
            return rowsAffected == 1;
        }

        #region insurance

        /// <summary>
        /// Loads the insurance with the given insid into an Insurance built from its XML, HL7 payer
        /// type code and HIE reference list, or returns null when it does not exist.
        /// </summary>
        public Insurance getIns(int insid)
        {
            string sqlStr = new StringBuilder().Append("select xml,insurance_hl7_payer_type_code,hie_int_reference_list from insurance where insid=").Append(insid).ToString();
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return null;
            }
            else
            {
                string insXML = getString(rset, 0);
                string payerTypeCode = getString(rset, 1);
                string hieIntRefList = getString(rset, 2);
                rset.Close();
                return new Insurance(insid, insXML, payerTypeCode, hieIntRefList);
            }
        }


        /// <summary>
        /// Finds an insurance by name by searching its XML for the name wrapped in &lt;b&gt; and
        /// &lt;/b&gt;, so the name must appear exactly that way in the stored XML. Because there is
        /// no order by clause, when several rows match, the one returned is whichever the database
        /// gives first.
        /// </summary>
        public Insurance getIns(string name)
        {
            // The name is put inside a LIKE pattern, so with name "Acme" the pattern is
            // %<b>Acme</b>%; any % or _ in the name also acts as a LIKE wildcard.
            string sqlStr = new StringBuilder().Append("select insid,xml,insurance_hl7_payer_type_code,hie_int_reference_list from insurance where xml like ").Append(validateStr(new StringBuilder().Append("%<b>").Append(name).Append("</b>%").ToString())).ToString();
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return null;
            }
            else
            {
                int insid = rset.GetInt32(0, null);
                string insXML = getString(rset, 1);
                string payerTypeCode = getString(rset, 2);
                string hieIntRefList = getString(rset, 3);
                rset.Close();
                return new Insurance(insid, insXML, payerTypeCode, hieIntRefList);
            }
        }

        /// <summary>
        /// Looks up an insurance by its company and plan ids under the ecl_imw columns and returns
        /// the one with the lowest insid, or null. An empty company id returns null without
        /// querying.
        /// </summary>
        public Insurance getIns_eclImwIds(string eclImwCompId, string eclImwPlanId)
        {
            if (String.IsNullOrEmpty(eclImwCompId))
                return null;
            StringBuilder sbSql = new StringBuilder().Append("select insid,xml,insurance_hl7_payer_type_code,hie_int_reference_list from insurance where ecl_imw_ins_comp_id=").Append(validateStr(eclImwCompId));
            // A non-empty plan id must match exactly; an empty or null plan id instead requires
            // the stored plan id to be NULL, so "" and null behave the same.
            if (!String.IsNullOrEmpty(eclImwPlanId))
                sbSql.Append("and ecl_imw_ins_plan_id=").Append(validateStr(eclImwPlanId));
            else
                sbSql.Append("and ecl_imw_ins_plan_id is null");
            // "limit 1" together with the ascending insid sort makes the result deterministic when
            // several rows share the same ids.
            sbSql.Append(" order by insid asc limit 1");
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sbSql.ToString());
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return null;
            }
            else
            {
                int insid = getInt32(rset, 0);
                string insXML = getString(rset, 1);
                string payerTypeCode = getString(rset, 2);
                string hieIntRefList = getString(rset, 3);
                rset.Close();
                Insurance ins = new Insurance(insid, insXML, payerTypeCode, hieIntRefList);
                // The returned object carries the ids exactly as passed in, so an empty plan
                // argument is kept as given rather than read back from the database.
                ins.EclImwInsCompId = eclImwCompId;
                ins.EclImwInsPlanId = eclImwPlanId;
                return ins;
            }
        }

        /// <summary>
        /// Same lookup as getIns_eclImwIds but against the mi7 company and plan id columns; an
        /// empty company id returns null and an empty plan id requires a NULL plan id.
        /// </summary>
        public Insurance getIns_mi7Ids(string mi7CompId, string mi7PlanId)
        {
            if (String.IsNullOrEmpty(mi7CompId))
                return null;
            StringBuilder sbSql = new StringBuilder().Append("select insid,xml,insurance_hl7_payer_type_code,hie_int_reference_list from insurance where mi7_ins_comp_id=").Append(validateStr(mi7CompId));
            if (!String.IsNullOrEmpty(mi7PlanId))
                sbSql.Append("and mi7_ins_plan_id=").Append(validateStr(mi7PlanId));
            else
                sbSql.Append("and mi7_ins_plan_id is null");
            sbSql.Append(" order by insid asc limit 1");
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sbSql.ToString());
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return null;
            }
            else
            {
                int insid = getInt32(rset, 0);
                string insXML = getString(rset, 1);
                string payerTypeCode = getString(rset, 2);
                string hieIntRefList = getString(rset, 3);
                rset.Close();
                Insurance ins = new Insurance(insid, insXML, payerTypeCode, hieIntRefList);
                ins.Mi7InsCompId = mi7CompId;
                ins.Mi7InsPlanId = mi7PlanId;
                return ins;
            }
        }

        /// <summary>
        /// Returns one non-deleted insurance (insdeleted = 0) whose HL7 payer type code equals the
        /// argument, or null when the code is empty or nothing matches. There is no sort, so which
        /// matching row comes back is up to the database.
        /// </summary>
        public Insurance getFirstInsuranceWithPayerTypeCode(string payerTypeCode)
        {
            if (String.IsNullOrEmpty(payerTypeCode))
                return null;
            StringBuilder sbSql = new StringBuilder(
                "select insid,xml,hie_int_reference_list,insurance_hl7_payer_type_code from insurance where insurance_hl7_payer_type_code = ");
            sbSql.Append(validateStr(payerTypeCode));
            sbSql.Append(" and insdeleted = 0");
            sbSql.Append(" limit 1");
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sbSql.ToString());
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return null;
            }
            else
            {
                // This query selects the reference list before the payer type code, the reverse of
                // the other getIns methods, so the two values are swapped back into constructor
                // order below.
                int insid = rset.GetInt32(0, null);
                string insXML = getString(rset, 1);
                string refList = getString(rset, 2);
                string paytypecode = getString(rset, 3);
                DatabaseReader.close(rset);
                return new Insurance(insid, insXML, paytypecode, refList);
            }
        }

        /// <summary>
        /// Reads the ins_balance column stored on the patient row and returns 0 when the patient is
        /// not found. The audit entry is created before the query runs, but it is handed back
        /// through alAddWrap only when a row was read; otherwise the out value stays null.
        /// </summary>
        public long getInsBalance(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            string sqlStr = string.Concat("select ins_balance from patients where acctid=", acctid.ToString());
            AuditLog_RecordAction.AddWrapper alAddWrap2 = AuditLog_RecordAction.add(acctid, null, "patients", 0, NORMETOAdmin.DataType.Patient, sqlStr, NORMETOAdmin.DataActionType.Query);
            // Labels the audit entry as a demographics-level read of the patient's insurance
            // balance.
            AuditLog_RecordAction.AddWrapper.set(alAddWrap2, "Patient Insurance Balance", new List<NORMETOAdmin.SubDataType>(new SubDataType[] { SubDataType.Demographics }));
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            long ins_bal = 0;
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return ins_bal;
            }
            else
            {
                ins_bal = rset.GetInt64(0, null);
                rset.Close();
                alAddWrap = alAddWrap2;
                return ins_bal;
            }
        }

        #endregion

        /// <summary>
        /// Finds patients whose home or work phone, or a phone held between &lt;MM&gt; tags in the
        /// patient XML, contains the given number. Input shorter than 14 characters returns null,
        /// and longer input is cut to its first 14 characters before matching, so "(555) 123-4567
        /// x9" is searched as "(555) 123-4567".
        /// </summary>
        public List<Patient> getPatientsMatchingPhoneNumber(string phoneNumber)
        {
            List<Patient> pList = null;
            if (String.IsNullOrEmpty(phoneNumber))
                return null;
            if (phoneNumber.Length < 14)
                return null;
            if (phoneNumber.Length > 14)
                phoneNumber = phoneNumber.Substring(0, 14);
            // The same %number% pattern is used for both phone columns; the XML pattern
            // additionally requires the number to follow <MM> and come before </MM>.
            string phoneLike = validateStr(new StringBuilder().Append('%').Append(phoneNumber).Append('%').ToString());
            StringBuilder sqlStr = new StringBuilder().Append("select acctid,patient_last_name,patient_first_name,patient_middle_name,")
                .Append("patient_home_phone,patient_work_phone from patients where patient_home_phone like ")
                .Append(phoneLike)
                .Append(" or patient_work_phone like ").Append(phoneLike)
                .Append(" or xml like ").Append(validateStr(new StringBuilder().Append("%<MM>").Append(phoneNumber).Append("%</MM>%").ToString()));
            // The search is logged for account 0 with the boolean flag set, since it is not tied
            // to one patient.
            AuditLog_RecordAction.add2(0, true, null, "patients", 0, NORMETOAdmin.DataType.Patient, new List<NORMETOAdmin.SubDataType>(new SubDataType[] { SubDataType.Demographics }), sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                // pList is still null here, so a search with no matches returns null, not an empty
                // list.
                return pList;
            }
            else
            {
                do
                {
                    Patient patient = new Patient();
                    patient.acctid = rset.GetInt32(0, null);
                    patient.patient_last_name = rset.GetString(1, null);
                    patient.patient_first_name = rset.GetString(2, null);
                    patient.patient_middle_name = rset.GetString(3, null);
                    patient.patient_home_phone = rset.GetString(4, null);
                    patient.patient_work_phone = rset.GetString(5, null);
                    // pList is passed by reference so ValneVo.Add can work on the same list across
                    // iterations of the loop.
                    ValneVo.Add<Patient>(ref pList, patient);

                } while (rset.Read());
                rset.Close();
                return pList;
            }
        }

        /// <summary>
        /// Computes a patient's outstanding insurance balance from transactions rather than from
        /// the stored column: the sum of ins_bal over charge rows in trans_data of types 0, 2 and 5
        /// plus the sum over trans_pay rows with type below 999. Only invoices of this account that
        /// are not voided and not quotes count. For example, charges summing to 15000 and payments
        /// summing to -4000 give 11000.
        /// </summary>
        public long getInsBalPatient(int acctid)
        {
            long ins_bal = 0;
            StringBuilder sqlStr = new StringBuilder().Append("select sum(t.ins_bal) from trans_data as t, invoice as i").Append(" where i.acctid=").Append(acctid).Append(" and i.invoiceid=t.invoiceid").Append(" and i.void_day is null and i.quote=0 and (t.type=0 or t.type=2 or t.type=5)");
            AuditLog_RecordAction.add(acctid, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionData, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            // SUM returns one row holding NULL when nothing matches, so the DBNull check keeps a
            // patient with no rows at 0 instead of failing in long.Parse.
            if (rset != null && rset.Read())
                if (rset[0] != null && !rset[0].Equals(System.DBNull.Value)) ins_bal += long.Parse(getString(rset, 0));
            // The first reader is closed before rset is reused for the second query.
            DatabaseReader.close(rset);

            // The type bound is appended as a number, giving "t.type<999" in the SQL.
            sqlStr = new StringBuilder().Append("select sum(t.ins_bal) from trans_pay as t, invoice as i").Append(" where i.acctid=").Append(acctid).Append(" and i.invoiceid=t.invoiceid").Append(" and i.void_day is null and i.quote=0 and t.type<").Append(999);
            AuditLog_RecordAction.add(acctid, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            if (rset != null && rset.Read())
                if (rset[0] != null && !rset[0].Equals(DBNull.Value)) ins_bal += long.Parse(getString(rset, 0));
            DatabaseReader.close(rset);
            return ins_bal;
        }

        /// <summary>
        /// Same two-part balance as the single-argument overload but limited to transactions for
        /// one insurance (t.insid). Each query creates a trans_data or trans_pay audit entry, and
        /// an entry is added to alAddWrapList only when b2 is true after that query; if neither sum
        /// has data the out list stays null.
        /// </summary>
        public long getInsBalPatient(int insid, int acctid, out List<AuditLog_RecordAction.AddWrapper> alAddWrapList)
        {
            alAddWrapList = null;
            long ins_bal = 0;
            StringBuilder sqlStr = new StringBuilder().Append("select sum(t.ins_bal) from trans_data as t, invoice as i")
                .Append(" where i.acctid=").Append(acctid).Append(" and i.invoiceid=t.invoiceid and t.insid=").Append(insid)
                .Append(" and i.void_day is null and i.quote=0 and (t.type=0 or t.type=2 or t.type=5)");
            AuditLog_RecordAction.AddWrapper alAddWrap2 = AuditLog_RecordAction.add(acctid, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionData, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            // b2 records whether a non-null sum was read and decides whether the wrapper just
            // created goes into the out list.
            bool b2 = false;
            if (rset != null && rset.Read())
            {
                if (rset[0] != null && !rset[0].Equals(DBNull.Value))
                {
                    b2 = true;
                    ins_bal += long.Parse(getString(rset, 0));
                }
            }
            DatabaseReader.close(rset);
            if (b2)
                ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref alAddWrapList, alAddWrap2);

            // A fresh builder is needed because the first query text was already passed to the
            // audit calls and the database handler.
            sqlStr = new StringBuilder();
            sqlStr.Append("select sum(t.ins_bal) from trans_pay as t, invoice as i");
            sqlStr.Append(" where i.acctid=").Append(acctid).Append(" and i.invoiceid=t.invoiceid and t.insid=").Append(insid);
            sqlStr.Append(" and i.void_day is null and i.quote=0 and t.type<").Append(999);
            alAddWrap2 = AuditLog_RecordAction.add(acctid, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            if (rset != null && rset.Read())
            {
                if (rset[0] != null && !rset[0].Equals(DBNull.Value))
                {
                    b2 = true;
                    ins_bal += long.Parse(getString(rset, 0));
                }
            }
            DatabaseReader.close(rset);
            if (b2)
                ValneVo.Add<AuditLog_RecordAction.AddWrapper>(ref alAddWrapList, alAddWrap2);

            return ins_bal;
        }

        /// <summary>
        /// Returns the sum of ins_bal in trans_pay for one insurance and account, counting only
        /// rows of types 3, 21 and 22 on non-void, non-quote invoices with type below 999. Either
        /// date bound may be null; a given bound is inclusive on the invoice day. With no matching
        /// rows it returns 0.
        /// </summary>
        public long getInsPaid(int insid, int acctid, DateTime? sdate, DateTime? edate)
        {
            long paid = 0;
            StringBuilder sqlStr = new StringBuilder();
            sqlStr.Append("select sum(t.ins_bal) from trans_pay as t, invoice as i");
            sqlStr.Append(" where i.acctid=").Append(acctid).Append(" and i.invoiceid=t.invoiceid and t.insid=").Append(insid);
            sqlStr.Append(" and i.void_day is null and i.quote=0 and t.type<").Append(999);
            // Only bounds that have a value add a condition, so passing two nulls sums over all
            // dates.
            if (sdate.HasValue)
                sqlStr.Append(" and i.day>=").Append(validateDate(sdate));
            if (edate.HasValue)
                sqlStr.Append(" and i.day<=").Append(validateDate(edate));
            // These three appends build "and (t.type=3 or t.type=22 or t.type=21)".
            sqlStr.Append(" and (t.type=").Append(3);
            sqlStr.Append(" or t.type=").Append(22);
            sqlStr.Append(" or t.type=").Append(21).Append(')');
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            if (rset != null && rset.Read())
                if (rset[0] != null && !rset[0].Equals(DBNull.Value)) paid += long.Parse(getString(rset, 0));
            DatabaseReader.close(rset);
            return paid;
        }

        /// <summary>
        /// Returns the stored photo bytes for one side of one insurance card of a patient, or null
        /// when none exists. The audit entry is always created but is handed back through alAddWrap
        /// only when a photo row was found.
        /// </summary>
        public byte[] getInsCard(int acctid, int index, int fb, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            alAddWrap = null;
            // Because fb is fixed in the where clause, the order by fb only matters if several
            // rows share the same acctid, id and fb, and then the first is returned.
            string sqlStr = new StringBuilder().Append("select photo,fb from pat_ins_card where acctid=").Append(acctid).Append(" and id=").Append(index).Append(" and fb=").Append(fb).Append(" order by fb asc").ToString();
            AuditLog_RecordAction.AddWrapper alAddWrap2 = AuditLog_RecordAction.add(acctid, null, "pat_ins_card", 0, NORMETOAdmin.DataType.PatientInsuranceCard, sqlStr, NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap2, "Patient Insurance Card");
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr);
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return null;
            }
            else
            {
                byte[] ins_card = getBlob(rset, 0);
                rset.Close();
                alAddWrap = alAddWrap2;
                return ins_card;
            }
        }

        /// <summary>
        /// Returns every insurance id that still has a non-zero balance for the account, with no
        /// date limits.
        /// </summary>
        public int[] getInsFromPat(int acctid)
        {
            return this.getInsFromPat(acctid, null, null);
        }

        /// <summary>
        /// Collects the distinct insids with a non-zero ins_bal for the account from charge rows
        /// (types 0, 2, 5) and from payment rows (type below 999) on non-void, non-quote invoices.
        /// The date bounds, when given, are inclusive on the invoice day and are applied to the
        /// trans_data query. Ids from the first query come first, followed by any new ones from the
        /// second.
        /// </summary>
        public int[] getInsFromPat(int acctid, DateTime? sday, DateTime? eday)
        {
            List<int> li = new List<int>();
            StringBuilder sqlStr = new StringBuilder();
            sqlStr.Append("select t.insid from trans_data as t, invoice as i")
                    .Append(" where i.acctid=").Append(acctid)
                    .Append(" and i.invoiceid=t.invoiceid")
                    .Append(" and i.void_day is null and i.quote=0")
                    .Append(" and (t.type=0 or t.type=2 or t.type=5) and t.ins_bal!=0");
            // addcond starts as true because the fixed where clause already has conditions, so
            // each optional condition is joined with " and".
            bool addcond = true;
            if (sday.HasValue)
            {
                if (addcond) sqlStr.Append(" and");
                sqlStr.Append(" i.day >= ")
                    .Append(validateDateTime(sday.Value));
                addcond = true;
            }
            if (eday.HasValue)
            {
                if (addcond) sqlStr.Append(" and");
                sqlStr.Append(" i.day <= ")
                    .Append(validateDateTime(eday.Value));
                addcond = true;
            }
            // Grouping by insid makes each id appear once within this query's results.
            sqlStr.Append(" group by t.insid");
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            AuditLog_RecordAction.add(acctid, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionData, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            if (rset != null && rset.Read())
            {
                do
                {
                    li.Add(rset.GetInt32(0));
                } while (rset.Read());
            }
            DatabaseReader.close(rset);

            // The payment query is built without the sday and eday conditions.
            sqlStr = new StringBuilder();
            sqlStr.Append("select t.insid from trans_pay as t, invoice as i")
                    .Append(" where i.acctid=").Append(acctid)
                    .Append(" and i.invoiceid=t.invoiceid")
                    .Append(" and t.ins_bal!=0")
                    .Append(" and i.void_day is null and i.quote=0 and t.type<").Append(999);
            sqlStr.Append(" group by t.insid");
            AuditLog_RecordAction.add(acctid, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(acctid, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            if (rset != null && rset.Read())
            {
                do
                {
                    // A linear scan over the ids already collected keeps the combined list free of
                    // duplicates; for example, ids {2, 5} from charges and {5, 9} from payments
                    // give {2, 5, 9}.
                    bool b1 = false;
                    int tInt = rset.GetInt32(0);
                    for (int i = 0; i < li.Count; i++)
                    {
                        if (li[i] == tInt)
                        {
                            b1 = true;
                        }
                    }
                    if (!b1)
                    {
                        li.Add(tInt);
                    }
                } while (rset.Read());
            }
            DatabaseReader.close(rset);
            return li.ToArray();
        }

        /// <summary>
        /// Returns one TransIns per insurance that has a non-zero balance, carrying an invoice id,
        /// account, location and day taken from the row the database returns for that insurance.
        /// Every filter is optional: a null acctid searches all accounts, and locid only filters
        /// when it is greater than 0. Results from trans_data come first; trans_pay rows are added
        /// only for insurances not already present.
        /// </summary>
        public TransIns[] getTransInsFromPat(int? acctid, int? locid, DateTime? sday, DateTime? eday)
        {
            List<TransIns> liTrans = new List<TransIns>();
            StringBuilder sqlStr = new StringBuilder();
            sqlStr.Append("select i.invoiceid, i.acctid, i.locid, t.insid, i.day from trans_data as t, invoice as i")
                   .Append(" where i.invoiceid=t.invoiceid and i.void_day is null and i.quote=0")
                   .Append(" and (t.type=0 or t.type=2 or t.type=5) and t.ins_bal!=0");
            bool addcond = true;
            if (acctid != null)
            {
                if (addcond) sqlStr.Append(" and");
                sqlStr.Append(" i.acctid=").Append(acctid.Value.ToString());
                addcond = true;
            }
            // Zero or negative locid values are treated like null and add no location condition;
            // this filter is applied only to the trans_data query.
            if (locid != null)
                if (locid > 0)
                {
                    if (addcond) sqlStr.Append(" and");
                    sqlStr.Append(" i.locid=").Append(locid.Value.ToString());
                    addcond = true;
                }
            if (sday != null)
            {
                if (addcond) sqlStr.Append(" and");
                sqlStr.Append(" i.day>=").Append(validateDateTime(sday.Value));
                addcond = true;
            }
            if (eday != null)
            {
                if (addcond) sqlStr.Append(" and");
                sqlStr.Append(" i.day<=").Append(validateDateTime(eday.Value));
                addcond = true;
            }
            sqlStr.Append(" group by t.insid");
            // A missing or non-positive account is logged as account 0 with badmin set to true,
            // marking the query as a search over several patients rather than a single one.
            int uacctid = (acctid.HasValue && acctid.Value > 0) ? acctid.Value : 0;
            bool badmin = uacctid == 0;
            AuditLog_RecordAction.add(uacctid, badmin, null, "trans_data", 0, NORMETOAdmin.DataType.TransactionData, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(uacctid, badmin, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            if (rset != null && rset.Read())
            {
                do
                {
                    int invoiceid = rset.GetInt32(0);
                    int acctid2 = rset.GetInt32(1);
                    int locid2 = rset.GetInt32(2);
                    int insid = rset.GetInt32(3);
                    DateTime day = rset.GetDateTime(4);
                    TransIns pi = new TransIns(invoiceid, locid2, acctid2, insid, day);
                    liTrans.Add(pi);
                } while (rset.Read());
            }
            DatabaseReader.close(rset);

            // The payment query repeats the account and date filters but has no location filter.
            sqlStr = new StringBuilder();
            sqlStr.Append("select i.invoiceid, i.acctid, i.locid, t.insid, i.day from trans_pay as t, invoice as i")
                    .Append(" where i.invoiceid=t.invoiceid and t.ins_bal!=0 and i.void_day is null and i.quote=0 and t.type<").Append(999);
            addcond = true;
            if (acctid != null)
            {
                if (addcond) sqlStr.Append(" and");
                sqlStr.Append(" i.acctid=").Append(acctid.Value.ToString());
                addcond = true;
            }
            if (sday != null)
            {
                if (addcond) sqlStr.Append(" and");
                sqlStr.Append(" i.day >= ")
                    .Append(validateDateTime(sday.Value));
                addcond = true;
            }
            if (eday != null)
            {
                if (addcond) sqlStr.Append(" and");
                sqlStr.Append(" i.day <= ")
                    .Append(validateDateTime(eday.Value));
                addcond = true;
            }

            sqlStr.Append(" group by t.insid");
            AuditLog_RecordAction.add(uacctid, badmin, null, "trans_pay", 0, NORMETOAdmin.DataType.TransactionPayment, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            AuditLog_RecordAction.add(uacctid, badmin, null, "invoice", 0, NORMETOAdmin.DataType.Invoice, sqlStr.ToString(), NORMETOAdmin.DataActionType.Query);
            rset = SqlHandler.MainDatabaseHandler().runQuery(sqlStr.ToString());
            if (rset != null && rset.Read())
            {
                do
                {
                    bool b1 = false;
                    int invoiceid = rset.GetInt32(0);
                    int acctid2 = rset.GetInt32(1);
                    int locid2 = rset.GetInt32(2);
                    int insid = rset.GetInt32(3);
                    DateTime day = rset.GetDateTime(4);
                    TransIns pi = new TransIns(invoiceid, locid2, acctid2, insid, day);
                    // Duplicates are judged by insid alone, so a payment row for an insurance
                    // already present from trans_data is dropped even if its invoice differs.
                    for (int j = 0; j < liTrans.Count; j++)
                        if (liTrans[j].insid == insid) b1 = true;
                    if (!b1) liTrans.Add(pi);
                } while (rset.Read());
            }
            DatabaseReader.close(rset);
            return liTrans.ToArray();
        }

        /// <summary>
        /// Returns all known insight file names
        /// </summary>
        public string[] getInsightFiles()
        {
            // Delegates to getXMLsfromRset, which returns the first column of each row of the
            // query.
            const string sqlStr = "select name from insight_files";
            return getXMLsfromRset(sqlStr);
        }

        /// <summary>
        /// Lists all insight files by name, sorted by file name, and when getMd5 is true also gets
        /// the MD5 of each file's data computed by the database. The file contents themselves are
        /// never loaded; data is passed as null to each InsightFile.
        /// </summary>
        public List<InsightFile> getInsightFileList(bool getMd5 = false)
        {
            List<InsightFile> insightFiles = new List<InsightFile>();
            StringBuilder sqlBuilder = new StringBuilder("select name");
            // The MD5 column is only selected when asked for, which keeps the default query down
            // to names only.
            if (getMd5)
                sqlBuilder.Append(", MD5(data)");
            sqlBuilder.Append(" from insight_files");
            DatabaseReader rset = SqlHandler.MainDatabaseHandler().runQuery(sqlBuilder.ToString());
            if (rset == null || !rset.Read())
            {
                DatabaseReader.close(rset);
                return insightFiles;
            }
            else
            {
                do
                {
                    string name = rset.getString(0);
                    string md5sum = null;
                    if (getMd5)
                        md5sum = rset.getString(1);
                    InsightFile insightFile = new InsightFile(name, null, md5sum);
                    // Each file is inserted at its sorted position as it is read, so the list is
                    // ordered by InsightFile.CompareFileName regardless of the order rows come
                    // back in.
                    ValneVo.InsertIntoSortedList<InsightFile>(ref insightFiles, insightFile, InsightFile.CompareFileName());
                } while (rset.Read() == true);
                rset.Close();
            }
            return insightFiles;
        }
    }
}
