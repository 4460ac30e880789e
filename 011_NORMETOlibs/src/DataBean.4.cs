/*
 * Reads patient, appointment, recall, reminder and related records from a MySQL database through
 * runQuery, and turns each result row into domain objects for callers of DataBean. Most methods
 * build a SQL string, run it, and return an empty array or null when the reader is null or has no
 * first row. Otherwise they loop with do/while, because the first Read has already used up row
 * one, then close the reader. Row mapping is shared by column position: getPatient(reader) reads
 * the leading patient columns and the private getSchedule(reader, offset) reads fourteen
 * appointment columns, so every query's select order must match them. Reports such as getPatNot
 * and getRecalls(d1, d2) combine several queries in memory.
 */
using System;
using System.Collections;
using System.Text;
using MySqlX = MySql.Data.MySqlClient;
using NORMETO.CDate;

namespace normeto.libs{
    public partial class DataBean{
        /// <summary>
        /// Builds one call list from up to six sources, each tagged with a kind number from 1 to 6.
        /// Kinds 1 and 2 are appointments in the d1..d2 and d3..d4 ranges, 3 and 4 are frame
        /// orders, and 5 and 6 are contact orders. For kinds 3 to 6 the state filter comes from
        /// getPhoneTypeStatus with the same number. Entries keep source order, with appointments
        /// first. A date range is used only when both of its ends have a value; a single open end
        /// skips that source.
        /// </summary>
        public virtual PhoneCallReport[] getPatNot(DateTime? d1, DateTime? d2,bool frames,bool contacts,DateTime? d3,DateTime? d4,bool frames_tb, bool contacts_tb){
            ArrayList repts = new ArrayList();
            if (d1.HasValue && d2.HasValue){
                Schedule[] scheds = getAllScheds(d1, d2, -1);
                for (int i = 0; i < scheds.Length; i++){
                    // Rows whose acctid is below 10 are skipped. getPatient runs before the status
                    // test, so it is called for every kept row, even one that the next check then
                    // drops.
                    if (scheds[i].acctid >= 10){
                        Patient pat = getPatient(scheds[i].acctid);
                        // An appointment is listed only when confirmed, showed, signedin and
                        // signedout are all false; any one of them set removes it.
                        if (!scheds[i].confirmed && !scheds[i].showed && !scheds[i].signedin && !scheds[i].signedout){
                            repts.Add(new PhoneCallReport(1, pat, scheds[i], null, null));
                        }
                    }
                }
            }
            if (d3.HasValue && d4.HasValue){
                Schedule[] scheds = getAllScheds(d3, d4, -1);
                for (int i = 0; i < scheds.Length; i++){
                    if (scheds[i].acctid >= 10){
                        Patient pat = getPatient(scheds[i].acctid);
                        if (!scheds[i].confirmed && !scheds[i].showed && !scheds[i].signedin && !scheds[i].signedout){
                            // The second range goes through the same filtering as the first; only
                            // the kind number 2 differs, so a caller can tell which range produced
                            // each entry.
                            repts.Add(new PhoneCallReport(2, pat, scheds[i], null, null));
                        }
                    }
                }
            }
            if (frames)
            {
                // Only the state string and the report kind differ from the frames_tb block below;
                // the other getFramesPage arguments are identical in both blocks.
                string state = this.getPhoneTypeStatus(3);
                FramePageData[] frs = getFramesPage(0, null, null, state, false);
                for (int i = 0; i < frs.Length; i++)
                {
                    Patient pat = getPatient(frs[i].acctid);
                    // Frame entries carry the frame and no schedule or contact order, so report
                    // consumers must check which of the three slots is filled by its kind number.
                    repts.Add(new PhoneCallReport(3, pat, null, frs[i], null));
                }
            }
            if (frames_tb)
            {
                string state = this.getPhoneTypeStatus(4);
                FramePageData[] frs = getFramesPage(0, null, null, state, false);
                for (int i = 0; i < frs.Length; i++)
                {
                    Patient pat = getPatient(frs[i].acctid);
                    repts.Add(new PhoneCallReport(4, pat, null, frs[i], null));
                }
            }

            if (contacts)
            {
                string state = this.getPhoneTypeStatus(5);
                // Contact orders are selected only through the state string; blocks 5 and 6 differ
                // only in the number passed to getPhoneTypeStatus and stored in the report.
                ContactOrder[] conts = getContOrders(-1, null, null, state);
                for (int i = 0; i < conts.Length; i++)
                {
                    Patient pat = getPatient(conts[i].acctid);
                    repts.Add(new PhoneCallReport(5, pat, null, null, conts[i]));
                }
            }


            if (contacts_tb)
            {
                string state = this.getPhoneTypeStatus(6);
                ContactOrder[] conts = getContOrders(-1, null, null, state);
                for (int i = 0; i < conts.Length; i++)
                {
                    Patient pat = getPatient(conts[i].acctid);
                    repts.Add(new PhoneCallReport(6, pat, null, null, conts[i]));
                }
            }

            // Type.GetType resolves the element type by its full name string, so that string must
            // track the class name and namespace. ArrayList.ToArray throws when it is given the
            // null that Type.GetType returns for an unknown name.
            return (PhoneCallReport[])repts.ToArray(Type.GetType("normeto.libs.PhoneCallReport"));
        }
        /// <summary>
        /// Returns the photo blob from the first matching pat_photos row. A caller gets null both
        /// when the account has no photo and when runQuery returns no reader.
        /// </summary>
        public virtual byte[] getPatPhoto(int acctid){
            string query = "select photo from pat_photos where acctid=" + acctid;
            MySqlX.MySqlDataReader rset = runQuery(query);

            if (rset == null || !rset.Read()){
                close(rset);
                return null;
            }
            byte[] data = getBlob(rset, 0);
            rset.Close();
            return data;
        }
        /// <summary>
        /// Returns patients whose day falls in the inclusive sdate..edate range and whose xml
        /// contains at least one of the three closing tags in the like clauses. The day column is
        /// appended as index 26, after the 26 columns that getPatient reads.
        /// </summary>
        public virtual Patient[] getPatReferral(DateTime? sdate, DateTime? edate){
            string query = 
                "select acctid, family_id, patient_last_name,patient_first_name, patient_middle_name, patient_address1,patient_address2,patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone,patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type,active,eppointid,last_update,ws_updated, day from patients where day>=" 
                + CDate.validateDate(sdate) + 
                " and day<=" + CDate.validateDate(edate) + 
                " and (xml like '%</D>%' or xml like '%</I>%' or xml like '%</s>%')";


            MySqlX.MySqlDataReader rset = runQuery(query);
            if (rset == null || !rset.Read()){
                close(rset);
                return new Patient[0];
            }
            ArrayList values = new ArrayList();
            do{
                Patient pat = getPatient(rset);
                // birthday is overwritten with the day column, so callers of this report see that
                // date in the birthday field, not the stored birth date.
                pat.birthday = getDate(rset.GetMySqlDateTime(26));
                values.Add(pat);
            }
            while (rset.Read());
            rset.Close();
            return (Patient[])values.ToArray(Type.GetType("normeto.libs.Patient"));
        }
        /// <summary>
        /// DateTime.MinValue stands for an open bound. With both bounds the filter is d1 &lt;=
        /// last_update &lt; d2; with only d1 it is last_update &gt;= d1; with only d2 it is
        /// last_update &lt; d2; with neither, every patient is returned. Results are sorted by last
        /// name, then first name.
        /// </summary>
        public virtual Patient[] getPats(DateTime d1, DateTime d2){
            string str = "select acctid, family_id, patient_last_name,patient_first_name, patient_middle_name, patient_address1,patient_address2,patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone,patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type,active,eppointid,last_update,ws_updated,last_exam,last_paid,last_frame,last_cl from patients";
            if (!d1.Equals(DateTime.MinValue)){
                if (!d2.Equals(DateTime.MinValue)){
                    str = str + " where last_update>=" + this.validateDateTime(d1) + " and last_update<" + this.validateDateTime(d2);
                }
                else{
                    str = str + " where last_update>=" + this.validateDateTime(d1);
                }
            }
            else if (!d2.Equals(DateTime.MinValue)){
                str = str + " where last_update<" + this.validateDateTime(d2);
            }
            str = str + " order by patient_last_name asc, patient_first_name asc";
            return this.getPatients(str);
        }
        /// <summary>
        /// With only day set, the range is one calendar day; with both set, it is inclusive from
        /// day to eday. An eday without a day is ignored and no where clause is added. byacctid
        /// switches the sort from name order to acctid order.
        /// </summary>
        public virtual Patient[] getPats(DateTime? day, DateTime? eday, bool byacctid){
            string str = "select acctid, family_id, patient_last_name,patient_first_name, patient_middle_name, patient_address1,patient_address2,patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone,patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type,active,eppointid,last_update,ws_updated,last_exam,last_paid,last_frame,last_cl from patients";
            if (day.HasValue){
                if (!eday.HasValue){
                    // The upper bound is exclusive and one day later, so for a day D the filter
                    // reads day >= D and day < D+1 and covers exactly that date.
                    str = str + " where day>=" + CDate.validateDate(day) + " and day<" + CDate.validateDate(new DateTime?(day.Value.AddDays(1)));
                }
                else{
                    str = str + " where day>=" + CDate.validateDate(day) + " and day<=" + CDate.validateDate(eday);
                }
            }
            if (byacctid){
                str = str + " order by acctid asc";
            }
            else{
                str = str + " order by patient_last_name asc, patient_first_name asc";
            }
            return this.getPatients(str);
        }
        /// <summary>
        /// Sums trans_data.pat_bal for rows with type below 999 whose invoice belongs to the
        /// account, is dated on or after startdate, and has no void_day.
        /// </summary>
        public virtual long getPatTotals(int acctid, DateTime startdate){
            string query = "select sum(td.pat_bal) from trans_data as td, invoice as i where td.type<999 and i.invoiceid=td.invoiceid and i.acctid=" + acctid + " and i.day>=" + CDate.validateDate(startdate) + " and i.void_day is null";
            MySqlX.MySqlDataReader rset = runQuery(query);
            if (rset == null || !rset.Read()){
                close(rset);
                return 0L;
            }
            // The sum arrives as a double and the cast truncates it toward zero, so a total of
            // 12.75 is returned as 12.
            long cost = (long)rset.GetDouble(0);
            rset.Close();
            return cost;
        }
        /// <summary>
        /// Returns the account's mcrx records newest first, by record date and then start time. Any
        /// exception inside the try, including one from a row mapping, is swallowed and yields the
        /// same empty array as no rows.
        /// </summary>
        public virtual MedComp[] getPersDates(int acctid){
            try{
                string query = "select medical_record_date,empid,xml from mcrx where acctid=" + acctid + " order by medical_record_date desc, mr_start_time desc";
                MySqlX.MySqlDataReader rset = runQuery(query);
                if (rset == null || !rset.Read()){
                    close(rset);
                    return new MedComp[0];
                }
                
                ArrayList values = new ArrayList();
                do{
                    MedComp comp = new MedComp(acctid, getDate(rset.GetMySqlDateTime(0)), rset.GetInt32(1), rset.GetString(2));
                    values.Add(comp);
                }while (rset.Read());
                
                rset.Close();
                Type type = Type.GetType("normeto.libs.MedComp");
                return (MedComp[])values.ToArray(type);
            }catch (Exception){
            }
            return new MedComp[0];
        }
        public virtual string getPostLetter(int num, int type)
        {

            // The letter is selected by both letternum and type, so the same number can hold
            // different texts for different types.
            string query = "select xml from post_letter where letternum=" + num + " and type=" + type;
            return getXMLfromRset(query);
        }
        /// <summary>
        /// Joins the non-deleted appointments in the inclusive sdate..edate range with their
        /// patients. Each appointment produces one RecallReport, so a patient with several
        /// appointments in the range appears several times.
        /// </summary>
        public virtual RecallReport[] getRecallAppts(DateTime? sdate, DateTime? edate){
            string query ="select p.acctid, p.family_id, p.patient_last_name,p.patient_first_name, p.patient_middle_name, p.patient_address1,p.patient_address2,p.patient_city, p.patient_state, p.patient_zip, p.patient_sex, p.patient_suffix, p.patient_title, p.patient_home_phone, p.patient_work_phone,p.patient_nickname, p.ssn, p.birthday, p.balance, p.xml, p.ins_balance, p.recall_type,p.active,p.eppointid,p.last_update,p.ws_updated,a.schedid, a.Acctid, a.empid, a.mdate, a.mtime, a.XML, a.showed, a.si, a.reschedid, a.signedout, a.yearout,a.deleted,a.eppointid,a.locid from appts as a, patients as p where a.mdate>="
                          + CDate.validateDate(sdate) + " and a.mdate<=" +
                          CDate.validateDate(edate) + " and a.acctid=p.acctid and a.deleted=0";

            MySqlX.MySqlDataReader rset = runQuery(query);

            if (rset == null || !rset.Read()){
                close(rset);
                return new RecallReport[0];
            }

            ArrayList val = new ArrayList();
            

            do{
                Patient pat = getPatient(rset);    // requires 26 to start. 
                // Patient fields occupy columns 0 to 25, so the appointment fields are read from
                // offset 26 on. Adding a column to the patient part of the select would shift
                // every schedule field.
                Schedule sched = getSchedule(rset, 26);
                val.Add(new RecallReport(pat, sched));
            }
            while (rset.Read());
            rset.Close();
            return (RecallReport[])val.ToArray(Type.GetType("normeto.libs.RecallReport"));
        }
        /// <summary>
        /// Returns schedule days for active employees whose xml contains the &lt;u&gt;1&lt;/u&gt;
        /// element and whose empschedday xml is null, within the inclusive d1..d2 range. Rows are
        /// ordered by employee and then by day.
        /// </summary>
        public virtual EmpSchedDay[] getEmpSchedDaysOffs(DateTime? d1, DateTime? d2){


            string query = "select e.empid, e.day, e.xml, e.locid from empschedday as e, employees as emp where emp.active=1 and e.day>="
                + validateDate(d1) + " and e.day<=" + validateDate(d2) + " and emp.xml like '%<u>1</u>%' and emp.empid=e.empid and e.xml is null order by e.empid,e.day";
            
            MySqlX.MySqlDataReader rset = runQuery(query);

            if (rset == null || !rset.Read())
            {
                close(rset);
                return new EmpSchedDay[0];
            }

            // A generic list is used here, so ToArray needs no type name string.
            var ex = new System.Collections.Generic.List<EmpSchedDay>();
            do
            {

                ex.Add(new EmpSchedDay(rset.GetInt32(0), getDate(rset.GetMySqlDateTime(1)), rset.GetString(2),  rset.GetInt32(3)));
            }
            while (rset.Read());
            

            return ex.ToArray();
        }
        /// <summary>
        /// Returns active patients whose last exam day lies in d..d2. When noFutureAppts is set, it
        /// also drops patients who have a future exam. The future flag on each Recall acts as a
        /// reject mark; only unmarked entries are turned into patients.
        /// </summary>
        public virtual Patient[] getRecallPatsLastExam(DateTime? d, DateTime? d2, bool noFutureAppts){
            Recall[] lastExamRecalls = this.getAllLastExams();
            int[] futureAppts = new int[0];
            if (noFutureAppts)
            {
                futureAppts = this.getAllFutureExams();
            }

            int num;
            for (num = 0; num < lastExamRecalls.Length; num++){
                // A lifted comparison against a null d or d2 is false, so a missing bound never
                // rejects. A day earlier than d, or later than d2, marks the entry and drops the
                // patient.
                if ((lastExamRecalls[num].day < d) || (lastExamRecalls[num].day > d2)){
                    lastExamRecalls[num].future = true;
                }else{
                    int num2;
                    // futureAppts stays empty unless noFutureAppts is set, so this search rejects
                    // nothing otherwise. A matching acctid marks the entry and ends the search.
                    for (num2 = 0; num2 < futureAppts.Length; num2++){
                        if (lastExamRecalls[num].acctid == futureAppts[num2]){
                            lastExamRecalls[num].future = true;
                            break;
                        }
                    }
                }
            }
            ArrayList values = new ArrayList();
            for (num = 0; num < lastExamRecalls.Length; num++){
                if (!lastExamRecalls[num].future){
                    Patient pat = this.getPatient(lastExamRecalls[num].acctid);
                    // birthday is replaced by the last exam day, so callers read that date from
                    // this field.
                    pat.birthday = lastExamRecalls[num].day;
                    // getPatient runs before the active test, so inactive patients still cost a
                    // lookup but are not returned.
                    if (pat.active){
                        values.Add(pat);
                    }
                }
            }
            return (Patient[])values.ToArray(Type.GetType("normeto.libs.Patient"));
        }
        /// <summary>
        /// Scans every mcrx row, grouped by account with the newest record first. It returns, as
        /// strings, the account ids whose newest record date lies in d..d2 inclusive and that are
        /// not excluded by spec_only. Because of the descending sort, the date kept for each
        /// account comes from its first row, which is its newest record.
        /// </summary>
        public virtual string[] getRecallPatsLastRX(DateTime? d, DateTime? d2, Char spec_only)
        {
            string query = "select acctid, medical_record_date,xml from mcrx";
            query = query + " order by acctid,medical_record_date desc";
            var rset = this.runQuery(query);
            if ((rset == null) || !rset.Read()){
                this.close(rset);
                return new string[0];
            }
            int acctid = rset.GetInt32(0);
            var values = new ArrayList();
            var flag = true;
            // The first row fixes the starting account and its date before the loop. The loop then
            // processes that same row again for the spec_only test.
            DateTime? day = this.getDate(rset.GetMySqlDateTime(1));
            do
            {
                if (rset.GetInt32(0) != acctid)
                {
                    // A change of acctid closes the previous account, which is tested before the
                    // current row is checked. Equality with a bound compares the ToString forms,
                    // so a time of day must also match. The strict > and < comparisons are false
                    // when a bound is null.
                    if (flag && ((day.ToString() == d.ToString()) || (day.ToString() == d2.ToString()) || ((day > d) && (day < d2)))){
                        values.Add("" + acctid);
                    }
                    else{
                        // flag is reset only in this branch. When the account was added, flag was
                        // already true, so each new account starts with flag true either way.
                        flag = true;
                    }
                    acctid = rset.GetInt32(0);
                    day = this.getDate(rset.GetMySqlDateTime(1));
                }

                // With 'Y', an account is excluded once any of its records contains <CL>; with
                // 'N', once any contains <SP>. 'B' and any other character never exclude.
                if (flag && spec_only != 'B' && ((spec_only == 'Y' && rset.GetString(2).IndexOf("<CL>") != -1) || (spec_only == 'N' && rset.GetString(2).IndexOf("<SP>") != -1)))
                {
                    flag = false;
                }
            }
            while (rset.Read());
            // The last account never meets a change of acctid inside the loop, so it is tested
            // here with the same rule.
            if (flag && ((day.ToString() == d.ToString()) || (day.ToString() == d2.ToString()) || ((day > d) && (day < d2)))){
                values.Add("" + acctid);
            }
            rset.Close();
            if (values.Count == 0){
                return new string[0];
            }
            return (string[])values.ToArray(Type.GetType("System.String"));
        }
        /// <summary>
        /// Returns every recall row for the account, in the order the database returns them.
        /// </summary>
        public virtual PatRecall[] getRecalls(int acctid){
            string query = "select acctid, recid, day, rtid from recall where acctid=" + acctid;
            MySqlX.MySqlDataReader rset = this.runQuery(query);
            if ((rset == null) || !rset.Read()){
                close(rset);
                return new PatRecall[0];
            }
            ArrayList values = new ArrayList();
            do{
                values.Add(new PatRecall(rset.GetInt32(0), rset.GetInt32(1), getDate(rset.GetMySqlDateTime(2)), rset.GetInt32(3)));
            }
            while (rset.Read());
            rset.Close();
            return (PatRecall[])values.ToArray(Type.GetType("normeto.libs.PatRecall"));
        }
        /// <summary>
        /// Loads the recall types and their contact lists once. For each recall of an active
        /// patient, it then picks a template through RecallType.getRecallTemplate, using the recall
        /// day and the d1..d2 range. Recalls whose rtid matches no loaded type are dropped.
        /// Finally, accounts with future non-deleted appointments are removed by a merge over two
        /// lists sorted by acctid.
        /// </summary>
        public virtual PatRecall[] getRecalls(DateTime? d1, DateTime? d2){
            RecallType[] recTypes = this.getRecallTypes();
            int num = recTypes.Length;
            RecallContact[][] contacts = new RecallContact[num][];
            for (int i = 0; i < recTypes.Length; i++){
                contacts[i] = recTypes[i].getRecallContacts();
            }
            string query = "select p.acctid, p.family_id, p.patient_last_name, p.patient_first_name, p.patient_middle_name, p.patient_address1,p.patient_address2,p.patient_city, p.patient_state, p.patient_zip, p.patient_sex, p.patient_suffix, p.patient_title, p.patient_home_phone, p.patient_work_phone,p.patient_nickname, p.ssn, p.birthday, p.balance, p.xml, p.ins_balance, p.recall_type,p.active,p.eppointid,p.last_update,p.ws_updated,r.recid, r.day, r.rtid from recall as r, patients as p where r.acctid = p.acctid and p.active=1 order by p.acctid,r.day";
            MySqlX.MySqlDataReader rset = runQuery(query);
            if ((rset == null) || !rset.Read()){
                close(rset);
                return new PatRecall[0];
            }
            ArrayList values = new ArrayList();
            do{
                Patient pat = getPatient(rset);
                // The recall columns recid, day and rtid follow the 26 patient columns, at indexes
                // 26, 27 and 28.
                int rType = rset.GetInt32(28);
                int index = -1;
                // This linear search maps rtid to its position in recTypes, so contacts[index]
                // holds that type's contact list.
                for (int i = 0; i < recTypes.Length; i++){
                    if (rType == recTypes[i].rtid){
                        index = i;
                        break;
                    }
                }
                var day = this.getDate(rset.GetMySqlDateTime(27));
                if (index != -1){
                    int template = RecallType.getRecallTemplate(contacts[index], day, d1, d2);
                    if (rType >= 0){
                        values.Add(new PatRecall(pat.getAcctid(), rset.GetInt32(26), day, rType, template, pat));
                    }
                }
            }
            while (rset.Read());
            rset.Close();
            // Distinct acctids with non-deleted appointments after now, in ascending order. This
            // matches the acctid order of values, which lets both lists be walked forward only
            // once.
            query = "select acctid from appts where mdate>now() and deleted=0 group by acctid order by acctid";
            rset = this.runQuery(query);
            int position = 0;
            if ((rset != null) && rset.Read()){
                do
                {
                    // Once every recall has been passed, the remaining future ids cannot match, so
                    // reading stops.
                    if (position >= values.Count){
                        break;
                    }
                    int acctid = rset.GetInt32(0);
                    // position marks the first recall not yet passed. A smaller acctid advances
                    // it, a larger one stops the scan, and an equal one removes that entry. Since
                    // position and j move together, index position is the matching entry. Only one
                    // recall is removed per future account, so a second recall row of the same
                    // patient is passed over by the next scan and kept.
                    for (int j = position; j < values.Count; j++){
                        var recall = (PatRecall)values[j];
                        if (recall.acctid == acctid){
                            values.RemoveAt(position);
                            break;
                        }
                        if (recall.acctid > acctid){
                            break;
                        }
                        position++;
                    }
                }
                while (rset.Read());
            }
            this.close(rset);
            return (PatRecall[])values.ToArray(Type.GetType("normeto.libs.PatRecall"));
        }
        public virtual RecallTemplate[] getRecallTemplates(){
            string query = "select rcid, type, xml from recalltemplates";
            MySqlX.MySqlDataReader rset = runQuery(query);
            if ((rset == null) || !rset.Read()){
                close(rset);
                return new RecallTemplate[0];
            }
            ArrayList values = new ArrayList();
            do{
                // The type column is read as a 16-bit integer, so the RecallTemplate constructor
                // receives a short.
                values.Add(new RecallTemplate(rset.GetInt32(0), rset.GetInt16(1), rset.GetString(2)));
            }
            while (rset.Read());
            rset.Close();
            return (RecallTemplate[])values.ToArray(Type.GetType("normeto.libs.RecallTemplate"));
        }
        /// <summary>
        /// Returns null when no recall type has this rtid.
        /// </summary>
        public virtual RecallType getRecallType(int rtid)
        {
            var query = "select rtid, name, days, weeks, months, years, xml from recalltypes where rtid=" + rtid;
            var rset = this.runQuery(query);
            if ((rset == null) || !rset.Read()){
                this.close(rset);
                return null;
            }
            var type = new RecallType(rset.GetInt32(0), rset.GetString(1), rset.GetInt32(2), rset.GetInt32(3), rset.GetInt32(4), rset.GetInt32(5), rset.GetString(6));
            rset.Close();
            return type;
        }
        /// <summary>
        /// Returns all recall types; getRecalls(d1, d2) relies on each one's rtid to match recall
        /// rows.
        /// </summary>
        public virtual RecallType[] getRecallTypes()
        {
            var query = "select rtid, name, days, weeks, months, years, xml from recalltypes";
            MySqlX.MySqlDataReader rset = this.runQuery(query);
            if ((rset == null) || !rset.Read()){
                this.close(rset);
                return new RecallType[0];
            }
            ArrayList values = new ArrayList();
            do{
                values.Add(new RecallType(rset.GetInt32(0), rset.GetString(1), rset.GetInt32(2), rset.GetInt32(3), rset.GetInt32(4), rset.GetInt32(5), rset.GetString(6)));
            }
            while (rset.Read());
            rset.Close();
            return (RecallType[])values.ToArray(Type.GetType("normeto.libs.RecallType"));
        }
        public virtual RecForProc[] getRecForProcs()
        {
            string query = "select id,name,billc,diagc,xml from recbyproc";
            MySqlX.MySqlDataReader rset = this.runQuery(query);
            if ((rset == null) || !rset.Read()){
                this.close(rset);
                return new RecForProc[0];
            }
            ArrayList values = new ArrayList();
            do{
                int id = rset.GetInt32(0);
                string name = rset.GetString(1);
                string bill = rset.GetString(2);
                string diag = rset.GetString(3);
                string xml = rset.GetString(4);
                values.Add(new RecForProc(id, name, bill, diag, xml));
            }
            while (rset.Read());
            rset.Close();
            // The empty result has already returned, so values holds at least one element and
            // values[0] exists. Its runtime type becomes the element type of the array.
            return (RecForProc[])values.ToArray(values[0].GetType());
        }
        /// <summary>
        /// Maps a reader row laid out as remid, day, text, signoff, soempid, recid. Column 1 is not
        /// read: the reminder's day is set to the current time when the row is mapped. Column 3 is
        /// parsed as a time string through getTime.
        /// </summary>
        public virtual Reminder getReminder(MySqlX.MySqlDataReader dr)
        {
            int remid = dr.GetInt32(0);
            DateTime? day = new DateTime?(DateTime.Now);
            string text = dr.GetString(2);
            DateTime? signoffTime = getTime(dr.GetString(3));
            int signoff = dr.GetInt32(4);
            return new Reminder(remid, day, text, signoffTime, signoff, dr.GetInt32(5));
        }
        /// <summary>
        /// Returns reminders dated on the given day, plus those with soempid -3 dated on or before
        /// it. No rows gives an empty array, but an exception gives null, so callers must handle
        /// both.
        /// </summary>
        public virtual Reminder[] getRems(DateTime? date){
            try{
                string query = "select remid,day,text,signoff,soempid,recid from reminders where day="+CDate.validateDate(date)+" or (soempid=-3 and day<="+CDate.validateDate(date)+")";
                MySqlX.MySqlDataReader rset = this.runQuery(query);
                if ((rset == null) || !rset.Read()){
                    close(rset);
                    return new Reminder[0];
                }
                ArrayList values = new ArrayList();
                do{
                    values.Add(this.getReminder(rset));
                }
                while (rset.Read());
                rset.Close();
                return (Reminder[])values.ToArray(Type.GetType("normeto.libs.Reminder"));
            }catch (Exception){
            }
            return null;
        }
        /// <summary>
        /// Returns the account's open slip from the first row with open=1, or null when none
        /// exists.
        /// </summary>
        public virtual Rslip getRslip(int acctid){
            string query = "select acctid, rslipid, day, open, bill_codes, diag_codes, notes, invoiceid,empid,optiid from rslip where acctid="+acctid+" and open=1";
            MySqlX.MySqlDataReader rset = runQuery(query);
            if (rset == null || !rset.Read()){
                this.close(rset);
                return null;
            }
            // A stored open value counts as open only when it equals 1.
            Rslip slip = new Rslip(rset.GetInt32(0), rset.GetInt32(1), getDate(rset.GetMySqlDateTime(2)), rset.GetInt16(3) == 1, rset.GetString(4), rset.GetString(5), rset.GetString(6), rset.GetInt32(7), rset.GetInt32(8),rset.GetInt32(9));
            rset.Close();
            return slip;
        }
        /// <summary>
        /// An empid of 0 means no employee filter in the two-argument overload.
        /// </summary>
        public virtual Schedule[] getSched(DateTime? date)
        {
            return this.getSched(date, 0);
        }
        /// <summary>
        /// The query must return the appts columns in the select order used by getSched, because
        /// getSchedule reads them by position from offset 0.
        /// </summary>
        private Schedule[] getScheds(string query){
            var rset = this.runQuery(query);
            if ((rset == null) || !rset.Read()){
                close(rset);
                return new Schedule[0];
            }
            var value = new ArrayList();
            do{
                value.Add(this.getSchedule(rset, 0));
            }
            while (rset.Read());
            rset.Close();
            return (Schedule[])value.ToArray(Type.GetType("normeto.libs.Schedule"));
        }
        public virtual Schedule[] getSched(DateTime? date, int empid){
            // The date text is built without zero padding, so month 3 and day 5 give "-3-5". A
            // null date falls back to the default DateTime, which is year 1, month 1, day 1.
            String mydate = date.GetValueOrDefault().Year + "-" + date.GetValueOrDefault().Month + "-" + date.GetValueOrDefault().Day;
            String query = "select schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid,signedout,yearout,deleted,eppointid,locid from appts where mdate='" + mydate + "' and deleted=0";
            if (empid != 0){
                query = query + " and empid=" + empid;
            }
            query = query + " order by mtime";
            return this.getScheds(query);
        }
        /// <summary>
        /// Reads fourteen consecutive columns, from num to num+13, by position. A flag becomes true
        /// only when its stored value is 1.
        /// </summary>
        private Schedule getSchedule(MySqlX.MySqlDataReader dr, int num){
            int schedid = dr.GetInt32(0 + num);
            int acctid = dr.GetInt32(1 + num);
            int empid = dr.GetInt32(2 + num);
            var mdate = this.getDate(dr.GetMySqlDateTime(3 + num));
            DateTime? mtime = this.getTime(dr.GetString(4 + num));
            string xml = dr.GetString(5 + num);
            bool showed = dr.GetInt16(6 + num) == 1;
            bool si = dr.GetInt16(7 + num) == 1;
            int reschedid = dr.GetInt32(8 + num);
            bool signedin = dr.GetInt16(9 + num) == 1;
            bool signedout = dr.GetInt16(10 + num) == 1;
            bool deleted = dr.GetInt16(11 + num) == 1;
            int eppointid = dr.GetInt32(13 + num);

            var sched = new Schedule(schedid, acctid, mdate, mtime, empid, showed, si, xml, reschedid, signedin, signedout, deleted,dr.GetInt32(12 + num),eppointid);
            
            return sched;
        }
        /// <summary>
        /// DateTime.MinValue stands for an open bound on last_updated. With end alone the filter is
        /// last_updated &lt; end. With both bounds it is start &lt;= last_updated &lt; end, and
        /// ws_updated must also be null or differ from last_updated. With start alone it is
        /// last_updated &gt;= start, with no ws_updated test.
        /// </summary>
        public virtual Schedule[] getScheds(DateTime start, DateTime end){
            
            string query = "select schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid,signedout,yearout,deleted,eppointid,locid from appts";
            if (!end.Equals(DateTime.MinValue)){
                query = query + " where last_updated < " + validateDateTime(end);
                if (!start.Equals(DateTime.MinValue)){
                    query = query + " and last_updated >=" + validateDateTime(start)+" and (ws_updated is null or last_updated != ws_updated)";
                }
            }
            else if (!start.Equals(DateTime.MinValue))
            {
                query = query + " where last_updated >=" + this.validateDateTime(start);
            }
            query = query + " order by mdate,mtime asc";
            MySqlX.MySqlDataReader rset = runQuery(query);
            if ((rset == null) || !rset.Read())
            {
                
                this.close(rset);
                return new Schedule[0];
            }
            ArrayList values = new ArrayList();
            do{
                int offset = 0;
                int schedid = rset.GetInt32(0 + offset);
                int acctid = rset.GetInt32(1 + offset);
                // Rows with an acctid below 2 are read past and not returned.
                if (acctid >= 2){
                    int empid = rset.GetInt32(2 + offset);
                    var mdate = this.getDate(rset.GetMySqlDateTime(3 + offset));
                    DateTime? mtime = this.getTime(rset.GetString(4 + offset));
                    string xml = rset.GetString(5 + offset);
                    bool showed = rset.GetInt16(6 + offset) == 1;
                    bool si = rset.GetInt16(7 + offset) == 1;
                    int reschedid = rset.GetInt32(8 + offset);
                    bool signedin = rset.GetInt16(9 + offset) == 1;
                    bool signedout = rset.GetInt16(10 + offset) == 1;
                    bool deleted = rset.GetInt16(11 + offset) == 1;
                    int eppointid = rset.GetInt32(12 + offset);
                    int locid = rset.GetInt32(13 + offset);
                    var sched = new Schedule(schedid, acctid, mdate, mtime, empid, showed, si, xml, reschedid, signedin, signedout, deleted, eppointid, locid);
                    sched.deleted = deleted;
                    sched.eppointid = eppointid;
                    values.Add(sched);
                }
            }
            while (rset.Read());
            rset.Close();
            return (Schedule[])values.ToArray(Type.GetType("normeto.libs.Schedule"));
        }
        public virtual Schedule[] getSchedSignedIn(){
            // Returns signed-in, non-deleted appointments whose mdate equals now(), ordered by
            // time.
            string query = "select schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid,signedout,yearout,deleted,eppointid,locid from appts where si=1 and mdate=now() and deleted=0 order by mtime asc";
            return getScheds(query);
        }
        public virtual Patient[] getSkippedPatients(){
            string query = "select acctid, family_id, patient_last_name,patient_first_name, patient_middle_name, patient_address1,patient_address2,patient_city, patient_state, patient_zip, patient_sex, patient_suffix, patient_title, patient_home_phone, patient_work_phone,patient_nickname, ssn, birthday, balance, xml, ins_balance, recall_type,active,eppointid,last_update,ws_updated,last_exam,last_paid,last_frame,last_cl from patients";
            query = query + " where eppointid=0 and patient_last_name!='' and patient_first_name!=''";
            return this.getPatients(query);
        }
        public virtual Schedule[] getSkippedScheds(){
            // Selects appointments with eppointid 0 and acctid above 2.
            string query = "select schedid, acctid, empid, mdate, mtime, xml, showed, si, reschedid,signedout,yearout,deleted,eppointid,locid from appts where eppointid=0 and acctid>2";
            return this.getScheds(query);
        }
        public virtual string[] getStations(){
            // group by collapses repeated computer names, so each station appears once.
            string query = "select computer from user_log group by computer";
            return this.getXMLsfromRset(query);
        }
        /// <summary>
        /// Returns an empty array rather than null when there is no row, unlike getPatPhoto.
        /// </summary>
        public virtual byte[] getSysFile(int fid){
            string query = "select data from sys_files where fid=" + fid;
            var rset = this.runQuery(query);
            if ((rset == null) || !rset.Read()){
                this.close(rset);
                return new byte[0];
            }
            byte[] blob = this.getBlob(rset, 0);
            rset.Close();
            return blob;
        }
        /// <summary>
        /// A null MySqlDateTime gives null. Otherwise, only the time of day is kept: it is
        /// formatted as HH:mm:ss and parsed back through CDate.valueOf.
        /// </summary>
        public virtual DateTime? getTime(MySql.Data.Types.MySqlDateTime temp)
        {
            if (temp.IsNull){
                return null;
            }
            return new DateTime?(CDate.valueOf(temp.GetDateTime().ToString("HH:mm:ss")));
        }
    }
}
