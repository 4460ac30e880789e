/*
 * Provides the data-access queries for recalls, recall types and templates, reminders, and lists
 * of patient account ids. Each method builds a SQL string and, when audit logging is enabled,
 * records that query. It then runs the query through the main database handler and maps the rows
 * to objects or account ids. Several methods convert rows in parallel into a ConcurrentBag, so
 * their results come back in no fixed order. Methods with an out AddWrapper set it to the audit
 * entry only when rows were found, and leave it null otherwise. getPatRecalls chains
 * getRecallTypes, the contacts of each type and a second appointment query to filter the recall
 * list it builds.
 */
using System ;
using System.Collections.Concurrent ;
using System.Collections.Generic ;
using System.Data ;
using System.Linq ;
using System.Text ;
using System.Threading.Tasks ;
using static normeto.libs.NORMETOAdmin ;
using normeto.opti.allscript ;
using normeto.opti.topconrdx ;
using normeto.opti.uts ;
using normeto.opti.utilities ;

namespace normeto.libs
{
  public partial class DataBean
  {
    /**Gets a recall by date for a patient, as long as they don't have a future appointment.
     * @param d, d2 - Min/Max dates
     * @param noFutureAppts - If true, patients with future appointments will be filtered out
     * @return An array of the active patients
     */
    public Patient [] getRecallPatsLastExam ( DateTime ? d , DateTime ? d2 , bool noFutureAppts , out AuditLog_RecordAction.AddWrapper alAddWrap )
    {
      // Stays null unless the patient list below yields at least one account id, so callers get an
      // audit entry only for a non-empty result.
      alAddWrap = null ;
      AuditLog_RecordAction.AddWrapper alLE = null ;
      // The rows from getAllLastExams are filtered below by day and by future appointment; their
      // audit wrapper, if any, becomes the base entry handed to the caller.
      Recall [ ] recs = getAllLastExams ( out alLE ) ;
      // An empty array when noFutureAppts is false, so the inner matching loop below does nothing.
      int [ ] futureExams = new int[0];
      if ( noFutureAppts )
      {
        futureExams = getAllFutureExams () ;
      }
      for ( int i = 0 ; i < recs.Length ; i ++ )
      {
        // Nullable comparisons are false when either side is null, so a null d means no lower
        // limit, a null d2 means no upper limit, and a null day is never out of range. With d=Jan
        // 1, d2=Mar 31 and day=Apr 2, day > d2 is true and the record is flagged.
        if ( recs[i].day < d || recs[i].day > d2 )
        {
          // The future flag serves as the exclusion marker that the second loop reads.
          recs[i].future = true ;
          continue ;
        }
        // Linear scan of every future-exam id for each record in range.
        for ( int j = 0 ; j < futureExams.Length ; j ++ )
        {
          if ( recs[i].acctid == futureExams[j] )
          {
            recs[i].future = true ;
            break ;
          }
        }
      }
      List <Patient> pats = new List <Patient>() ;
      List<int> acctids = null;
      AuditLog_RecordAction.AddWrapper alPat = null ;
      for ( int i = 0 ; i < recs.Length ; i ++ )
      {
        if ( recs[i].future ) continue ;//skip
        // Each kept record costs one patient lookup, and each lookup may produce its own audit
        // wrapper.
        Patient pat = getPatient ( recs[i].acctid , out alPat ) ;
        // A missing patient is skipped before its wrapper is considered.
        if ( pat == null ) continue ;
        // Used only when getAllLastExams gave no wrapper; then the first patient lookup's wrapper
        // stands in, and wrappers from later lookups are dropped.
        if ( alPat != null && alLE == null ) alLE = alPat ;
        // The returned Patient carries the record's day in its birthday field.
        pat.birthday = recs[i].day ;
        // Inactive patients are dropped after the lookup, so their ids never reach acctids.
        if ( ! pat.active ) continue ;
        pats.Add ( pat ) ;
        // acctids starts null and is passed by ref; ids of zero or below are not collected.
        if ( recs[i].acctid > 0 ) ValneVo.AddValue ( ref acctids , recs[i].acctid ) ;
      }
      // Turns the wrapper into one multi-patient entry that lists every included account id,
      // instead of a single acctid or all patients.
      if ( AuditLog_Status.auditLogIsEnabled ( ) && alLE != null && alLE.auditLog != null && acctids.NotNullOrEmpty ( ) )
      {
        alLE.auditLog.acctid = 0 ;
        alLE.auditLog.allPatients = false ;
        alLE.auditLog.acctidList = acctids ;
        alAddWrap = alLE ;
      }
      return pats.ToArray ( ) ;
    }
    public int [ ] getRecallPatsLastRX ( DateTime ? d , DateTime ? d2 , char spec_only )
    {
      // Sorting by account, then by newest date, makes the first row of each account its most
      // recent record, which the loop below relies on.
      StringBuilder sq = new StringBuilder ( "select acctid, medical_record_date,xml from mcrx" ) ;
      sq.Append ( " order by acctid asc,medical_record_date desc" ) ;
      // The audit entry is recorded but not returned to the caller.
      if ( AuditLog_Status.auditLogIsEnabled ( ) ) AuditLog_RecordAction.add ( 0 , true , null , "mcrx" , 0 , DataType.MedCompRx , sq.ToString ( ) , DataActionType.Query ) ;
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ( ).runQuery ( sq.ToString ( ) ) ;
      if ( dr == null || ! dr.Read ( ) )
      {
        DatabaseReader.close ( dr ) ;
        return new int [ 0 ] ;
      }
      // Starting at 0 means rows with acctid 0 always match and are skipped.
      int cur_acctid = 0 ;
      List <int> pats = new List<int>() ;
      do
      {
        // In a do-while, continue jumps to the Read condition, so the reader still advances.
        if ( dr.GetInt32 ( 0 ) == cur_acctid ) continue ;//Skip the second of the duplicates in this dataset
        cur_acctid = dr.GetInt32 ( 0 ) ;
        DateTime ? day       = getDate ( dr , 1 ) ;
        string     medcomprx = getString ( dr , 2 ) ;
        // If d or d2 is null, the comparison is false and every row is skipped, so both bounds are
        // needed. Only each account's newest record is tested; an older record in range is never
        // used once the newest falls outside.
        if ( ! ( day >= d && day <= d2 ) ) continue ;
        // 'B' keeps every in-range account, 'Y' keeps records without "<CL>", 'N' keeps records
        // without "<SP>", and any other character keeps none.
        if (
            ( spec_only == 'B' ) ||
            ( spec_only == 'Y' && medcomprx.IndexOf ( "<CL>" ) == - 1 ) ||
            ( spec_only == 'N' && medcomprx.IndexOf ( "<SP>" ) == - 1 )
        ) pats.Add ( dr.GetInt32 ( 0 ) ) ;
      } while ( dr.Read ( ) ) ;
      dr.Close ( ) ;
      return pats.ToArray ( ) ;
    }
    /**Gets a list of comments between a range of dates.
     * @param d, d2 - dates
     * @return An array of acctids from patients that have comments.
     */
    public int [ ] getAllCommentsBetweenDates ( DateTime ? d , DateTime ? d2 )
    {
      // Grouping by acctid returns each account once, however many comments fall between the two
      // inclusive bounds.
      string sq = "select acctid from comments where day>=" + validateDate ( d ) +
      " and day<=" + validateDate ( d2 ) + " group by acctid" ;
      return getIntArrayFromQuery ( sq ) ;
    }
		/**Gets a list of last appts between a range of dates.
       * @param d, d2 - dates
       * @return An array of acctids from patients with appts.
       */
		public int [ ] getAllLastApptBetweenDates ( DateTime ? d , DateTime ? d2 , bool ignoreMissedCanceled )
		{
			// Anti-join: row a survives only when no row b of the same account and deleted state
			// has a later mdate, so each account's latest appointment is tested against the date
			// range. Accounts 0 and 1 are excluded. With ignoreMissedCanceled, only b rows with
			// the same showed value and without "<l>1</l>" count as later.
			string sq = "select a.acctid from appts a left join appts b on a.acctid = b.acctid and a.deleted=b.deleted and a.mdate < b.mdate"+(ignoreMissedCanceled? " and a.showed=b.showed and !(b.xml like '%<l>1</l>%')":"")+" where b.mdate is null and a.acctid>1 and a.deleted=0 and a.mdate>="+validateDate(d) +" and a.mdate <=" + validateDate ( d2 );
      // With the flag, the latest appointment itself must also have showed=0 and lack "<l>1</l>".
      if(ignoreMissedCanceled) sq+=" and a.showed=0 and !(a.xml like '%<l>1</l>%')";
      // The descending account order carries into the returned array because rows are added in
      // reader order.
      sq+=" order by a.acctid desc";
			if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(0,true, null,"appts",0,DataType.Appointment,sq,DataActionType.Query);

			DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
			if (dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return new int[0];
			}
			List<int> pats = new List<int>();
			do {
        pats.Add(dr.getInt32(0));
			} while ( dr.Read ( ) ) ;
			return pats.ToArray ( ) ;
		}
    /** Every patient's recalls.
    */
    public PatRecall [ ] getRecalls ( )
    {
      // Reads every recall row unfiltered and records no audit entry.
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ( ).runQuery ( "select acctid, recid, day, rtid from recall" ) ;
      if ( dr == null || ! dr.Read ( ) ) {
        DatabaseReader.close ( dr ) ;
        return new PatRecall [ 0 ] ;
      }
      List <PatRecall> recalls = new List<PatRecall>();
      // Sequential reading, so the array follows the reader's row order.
      do
        recalls.Add(new PatRecall(dr.GetInt32(0), dr.GetInt32(1), getDate(dr, 2), dr.GetInt32(3)));
      while ( dr.Read ( ) ) ;
      dr.Close ( ) ;
      return recalls.ToArray ( ) ;
    }
    /**@see #getRecalls(int,int?)
    */
    public PatRecall [ ] getRecalls ( int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // A null recid means the query filters on acctid alone.
      return getRecalls(acctid,null, out alAddWrap);
    }
    /**Method takes in the acctid and rtid designated to grab
     * a recent recall from the database. 
     * @param acctid
     * @param recid - An acctid (usually)
     * @return recent recall from the database. returns an empty array if not found
     */
    public PatRecall [ ] getRecalls ( int acctid , int ? recid,  out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      alAddWrap =null;
      StringBuilder sq = new StringBuilder ( ).Append ( "select acctid, recid, day, rtid from recall where acctid=" ).Append ( acctid ) ;

      if ( recid != null) sq.Append ( " and recid=" ).Append ( recid ) ;

      AuditLog_RecordAction.AddWrapper alBase = null ;
      // The entry is created before the query runs but is passed out only if rows come back.
      if ( AuditLog_Status.auditLogIsEnabled ( ) ) alBase = AuditLog_RecordAction.add ( acctid , null , "recall" , 0 , DataType.PatRecall , sq.ToString ( ) , DataActionType.Query ) ;

      DatabaseReader dr = SqlHandler.MainDatabaseHandler ( ).runQuery ( sq.ToString ( ) ) ;
      if ( dr == null || ! dr.Read ( ) ) {
        DatabaseReader.close ( dr ) ;
        return new PatRecall [ 0 ] ;
      }
      // The rows are read by index from dr.dt, so the row already consumed by Read is still
      // included; the bag gives no fixed order.
      ConcurrentBag <PatRecall> pats = new ConcurrentBag<PatRecall>();
      if ( dr.dt.NotNullOrEmpty ( ) )
      {
        ParallelOptions po = new ParallelOptions ( ) ;
        // Admin.MaxDegreeOfParallelism caps the worker count; when it is null the Parallel default
        // applies.
        if ( Admin.MaxDegreeOfParallelism != null ) po.MaxDegreeOfParallelism = ( int ) Admin.MaxDegreeOfParallelism ;
        Parallel.For ( 0 , dr.dt.Rows.Count , po , ( int row ) =>
        {
          pats.Add(new PatRecall(
            dr.GetInt32(0, row),
            dr.GetInt32(1, row),
            getDate(dr, 2, row),
            dr.GetInt32(3, row)));
        } ) ;
      }
      dr.Close ( ) ;
      // No rows means no audit wrapper for the caller.
      if ( pats.Count > 0 ) alAddWrap = alBase ;
      return pats.ToArray ( ) ;
    }
    /** Queries the database of Recall to find the object's associated with the dates. 
     * Will NOT filter out patients with future appointments or different recallType.
     * @param d1,d2 - The dates. If one or both are null, then the query will assume no haves to their predicates.
     * @return Array of Recall.
     */
    public Recall [ ] getRecalls ( DateTime ? d1 , DateTime ? d2 , out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // Always queries inside the range.
      return getRecalls(d1,d2,true, out alAddWrap);
    }
    public List<int> getNoRecalls(){
      // The left join with r.day null returns patients with no recall row, plus any whose joined
      // recall row has a null day; each such joined row gives one id, so an account can repeat.
      string sq = "select p.acctid from patients as p left join recall as r on r.acctid=p.acctid where (r.day is null);";
      if (AuditLog_Status.auditLogIsEnabled()){
        // Two audit entries, one per table; neither is returned.
        AuditLog_RecordAction.add(0,true, null,"recall",0,DataType.PatRecall,sq,DataActionType.Query);
        AuditLog_RecordAction.add(0,true, null,"patients",0,DataType.Patient,sq,DataActionType.Query);
      }
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      List<int> acctids = new List<int>();
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return acctids ;
      }
      // Filled in parallel, so the returned list has no fixed order.
      ConcurrentBag <int> patAcctids = new ConcurrentBag<int>();
      if ( dr.dt.NotNullOrEmpty ( ) )
      {
        ParallelOptions po = new ParallelOptions ( ) ;
        if ( Admin.MaxDegreeOfParallelism != null ) po.MaxDegreeOfParallelism = ( int ) Admin.MaxDegreeOfParallelism ;
        Parallel.For ( 0 , dr.dt.Rows.Count , po , ( int row ) =>
        {
          patAcctids.Add(dr.GetInt32(0, row));
        } ) ;
      }
      
      dr.Close ( ) ;
      return patAcctids.ToList();
    }
    public List<int> getNoRecallsOfType(int num){
      // rtid sits in the join condition rather than in WHERE, so a patient holding only other
      // recall types still joins to nulls. With num=3, a patient with only rtid 2 is returned.
      string sq = "select p.acctid from patients as p left join recall as r on r.acctid=p.acctid and r.rtid="+num+" where (r.day is null);";
      if(AuditLog_Status.auditLogIsEnabled()){
        AuditLog_RecordAction.add(0,true, null,"recall",0,DataType.PatRecall,sq,DataActionType.Query);
        AuditLog_RecordAction.add(0,true, null,"patients",0,DataType.Patient,sq,DataActionType.Query);
      }
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return new List<int>() ;
      }
      ConcurrentBag <int> patAcctids = new ConcurrentBag<int>();
      if ( dr.dt.NotNullOrEmpty ( ) )
      {
        ParallelOptions po = new ParallelOptions ( ) ;
        if ( Admin.MaxDegreeOfParallelism != null ) po.MaxDegreeOfParallelism = ( int ) Admin.MaxDegreeOfParallelism ;
        Parallel.For ( 0 , dr.dt.Rows.Count , po , ( int row ) =>
        {
          patAcctids.Add(dr.GetInt32(0, row));
        } ) ;
      }
      
      dr.Close ( ) ;
      return patAcctids.ToList();
    }
    public List<int> getNumRecalls(int num){
      // Counts recall rows per account and keeps accounts with at least num rows, largest count
      // first. With num=2, an account with three recalls is kept and one with a single recall is
      // not. Recall rows without a matching patient are excluded by the join.
      string sq = "select r.acctid,count(r.rtid) as c from recall as r, patients as p where p.acctid=r.acctid group by (r.acctid) having c>="+num+" order by c desc";
      if (AuditLog_Status.auditLogIsEnabled()){
        AuditLog_RecordAction.add(0,true, null,"recall",0,DataType.PatRecall,sq,DataActionType.Query);
        AuditLog_RecordAction.add(0,true, null,"patients",0,DataType.Patient,sq,DataActionType.Query);
      }
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      List<int> acctids = new List<int>();
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return acctids ;
      }
      
      do {
          acctids.Add(dr.GetInt32(0));
      } while ( dr.Read ( ) ) ;
      dr.Close ( ) ;
      return acctids;
    }
    public List<int> getDuplicateRecalls(){
      // Grouping by account and type returns an id once per type that repeats, so an account with
      // two duplicated types appears twice.
      string sq = "select r.acctid,count(r.rtid) as c from recall as r, patients as p where p.acctid=r.acctid group by p.acctid,r.rtid having c>1 order by c desc";
      if (AuditLog_Status.auditLogIsEnabled()){
        AuditLog_RecordAction.add(0,true, null,"recall",0,DataType.PatRecall,sq,DataActionType.Query);
        AuditLog_RecordAction.add(0,true, null,"patients",0,DataType.Patient,sq,DataActionType.Query);
      }
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      List<int> acctids = new List<int>();
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return acctids ;
      }
      
      do {
          acctids.Add(dr.GetInt32(0));
      } while ( dr.Read ( ) ) ;
      dr.Close ( ) ;
      return acctids;
    }
    /**Queries the database of Recall to find the object's associated with the dates. 
     * @param d1,d2 - The dates. If one or both are null, then the query will assume no haves to their predicates.
     * @param insideDateRange - If true, gets all recalls within the dates. Otherwise, it gets all Recalls outside the dates
     * @return Array of Recall.
     */
    public Recall [ ] getRecalls ( DateTime ? d1 , DateTime ? d2 , bool insideDateRange, out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      // Stays null unless rows are found.
      alAddWrap = null;
      string sq = "SELECT acctid, day, rtid FROM recall WHERE " ;
      string d1Str = " >= ";
      string d2Str = " <= ";
      string link = " AND ";
      // Outside the range, the operators and the link flip. With both dates, inside gives "day >=
      // d1 AND day <= d2", and outside gives "day < d1 OR day > d2".
      if ( ! insideDateRange)
      {
        d1Str = " < ";
        d2Str = " > ";
        link = " OR ";
      }
      // The link is appended only when d2 follows; with only d1 inside the range, the clause is
      // "day >= d1".
      if ( d1 != null ){
        sq += "day" + d1Str + validateDate ( d1 ) ;
        if ( d2 != null) sq += link;
      }
      if ( d2 != null) {
        sq += "day"+ d2Str + validateDate ( d2 ) ;
      }
      // "day = day" is true only for non-null days under SQL comparison rules, so rows with a null
      // day are still left out.
      if( d1 == null && d2 == null) {
        //If no dates, gets everything
        sq += "day = day";
      }
      AuditLog_RecordAction.AddWrapper alBase = null ;
      if ( AuditLog_Status.auditLogIsEnabled ( ) ) alBase = AuditLog_RecordAction.add ( 0 , true , null , "recall" , 0 , DataType.PatRecall , sq , DataActionType.Query ) ;

      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return new Recall[0] ;
      }
      // Parallel conversion, so the returned array has no fixed order.
      ConcurrentBag <Recall> recalls = new ConcurrentBag<Recall>();
      if ( dr.dt.NotNullOrEmpty ( ) )
      {
        ParallelOptions po = new ParallelOptions ( ) ;
        if ( Admin.MaxDegreeOfParallelism != null ) po.MaxDegreeOfParallelism = ( int ) Admin.MaxDegreeOfParallelism ;
        Parallel.For ( 0 , dr.dt.Rows.Count , po , ( int row ) =>
        {
          recalls.Add(new Recall(
            dr.GetInt32(0, row),
            getDate(dr,1, row),
            dr.GetInt32(2, row)));
        } ) ;
      }
      dr.Close ( ) ;
      if ( recalls.Count > 0 ) alAddWrap = alBase ;
      return recalls.ToArray ( ) ;
    }
    /** 
     * @param d1 - d1
     * @param d2 - d2
     * @param type - The type needed
     * @param typeindex - Index of the type in the body of the XML  (0=first type, 1=2nd type, etc)
     * @result Recall list of patients
     */
    public PatRecall [ ] getPatRecalls ( DateTime ? d1 , DateTime ? d2 , RecallReportType type , int typeindex , out AuditLog_RecordAction.AddWrapper alAddWrap)
    {
      alAddWrap = null;
      // rcs[i] holds the contacts of rts[i], so a type's index also selects its contacts.
      RecallType [ ] rts = getRecallTypes ( ) ;
      int numRTs = rts.Length ;
      RecallContact [ ] [ ] rcs = new RecallContact [ numRTs ] [];
      for ( int i = 0 ; i < rts.Length ; i ++ ) rcs [ i ] = rts [ i ].getRecallContacts ( ) ;
      // The count of patient columns; recid, day and rtid follow at num, num+1 and num+2.
      int num = getPatientStrNum ( ) ;
      StringBuilder sq = new StringBuilder ( "select "+getPatientStr ( "p" )+", r.recid, r.day, r.rtid from recall as r, patients as p where r.acctid = p.acctid and p.active=1" ) ;//can't do days and weeks cuz of leap days & variable lengths of weeks
      AuditLog_RecordAction.AddWrapper alBase = null ;
      if ( AuditLog_Status.auditLogIsEnabled ( ) )
      {
        alBase = AuditLog_RecordAction.add ( 0 , true , null , "recall" , 0 , DataType.PatRecall , sq.ToString ( ) , DataActionType.Query ) ;
        AuditLog_RecordAction.add2 ( 0 , true , null , "patients" , 0 , DataType.Patient , new List<SubDataType>() { SubDataType.Demographics } , sq.ToString ( ) , DataActionType.Query ) ;
      }
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery ( sq.ToString ( ) ) ;
      if ( dr == null || ! dr.Read ( ) )
      {
        DatabaseReader.close ( dr ) ;
        return new PatRecall [ 0 ] ;
      }
      // Read once and reused for the conversion and the removal pass.
      int ? maxDegreeOfParallelism = Admin.MaxDegreeOfParallelism ;
			ConcurrentBag <PatRecall> patRecallBag = new ConcurrentBag<PatRecall>();
      if ( dr.dt.NotNullOrEmpty ( ) )
      {
        ParallelOptions po = new ParallelOptions ( ) ;
        if ( maxDegreeOfParallelism != null ) po.MaxDegreeOfParallelism = ( int ) maxDegreeOfParallelism ;
        Parallel.For ( 0 , dr.dt.Rows.Count , po , ( int row ) =>
        {
					// Built from the row's leading patient columns.
					Patient pat = getPatient ( dr, row ) ;
          int rtid = dr.GetInt32 ( num + 2 , row ) ;
          int rt_index = - 1 ;
          // Linear search for the row's recall type; rt_index stays -1 if none matches.
          for ( int j = 0 ; j < rts.Length ; j ++ ){
            if(rtid==rts[j].rtid)  {
              rt_index = j ;
              break ;
            }
          }
        
          DateTime ? day = getDate (dr,num+1, row);
          //Filter out if rtid isn't found (-1)
          if ( rt_index == - 1 ) return ;
          // The template index for this type's contacts, computed from the recall day and the
          // report bounds, is stored on the PatRecall.
          int rc_index = RecallType.getRecallTemplate(rcs[rt_index], day, d1, d2);
          if ( rtid < 0 ) return ;
				  patRecallBag.Add(new PatRecall(pat.getAcctid(), dr.GetInt32(num, row), day, rtid, rc_index, pat));
        } ) ;
      }
			List <PatRecall> patRecallList= patRecallBag.ToList();
			ValneVo.Parallel <PatRecall> para = new ValneVo.Parallel <PatRecall>();
			// Sorted by acctid with the same comparer that RemoveAllMatching uses below.
			patRecallList = para.Sort(patRecallList, PatRecall.CompareAcctid(), null, maxDegreeOfParallelism);
      // Closed here because dr is reassigned to the appointment query.
      dr.Close ( ) ;
			////------------- removing patients based on report type and index ----------
			if(type!=RecallReportType.ignoreAll){
        //Gets all patients with future appointments
        string sq2 = null;
  			// Each type selects accounts with a future appointment that is not deleted, not showed
  			// and lacks "<l>1</l>". ignoreType also skips appointments whose xml holds
  			// "<n>typeindex+1</n>", so with typeindex 0 a patient whose only future appointments
  			// contain "<n>1</n>" keeps the recall. ignoreEmp skips appointments with empid equal
  			// to typeindex.
  			if(type==RecallReportType.removeAll)
  				sq2 = "select acctid from appts where mdate>CURRENT_DATE and deleted=0 and showed=0 && !(xml like '%<l>1</l>%') group by acctid order by acctid";
  			else if(type==RecallReportType.ignoreType)
  				sq2 = "select acctid from appts where mdate>CURRENT_DATE and deleted=0 and showed=0 && !(xml like '%<l>1</l>%') and xml not like '%<n>"+(1+typeindex)+"</n>%' group by acctid order by acctid";
  			else if(type==RecallReportType.ignoreEmp)
  				sq2 = "select acctid from appts where mdate>CURRENT_DATE and deleted=0 and showed=0 && !(xml like '%<l>1</l>%') and empid!="+typeindex+" group by acctid order by acctid";
  			if (AuditLog_Status.auditLogIsEnabled()) AuditLog_RecordAction.add(0,true, null,"appts",0,DataType.Appointment,sq2,DataActionType.Query);

  			dr = SqlHandler.MainDatabaseHandler ().runQuery (sq2) ;
  			// Read consumes the first row, but the loop walks dr.dt by index, so that account is
  			// still processed.
  			if (dr != null && dr.Read() && dr.dt.NotNullOrEmpty()) {
          // The list is not thread-safe, so every removal runs under this lock.
          object patRecallList_lockObj = new object ( ) ;
          ParallelOptions po = new ParallelOptions ( ) ;
          if ( maxDegreeOfParallelism != null ) po.MaxDegreeOfParallelism = ( int ) maxDegreeOfParallelism ;
          Parallel.For ( 0 , dr.dt.Rows.Count , po , ( int row ) =>
          {
            int acctid = dr.GetInt32 ( 0 , row ) ;
            // Create fake PatRecall with the account id we want to remove and call FindAll to get the list of patrecall
            // that needs to be removed bc of the acct id
            PatRecall lookup = new PatRecall() ;
            lookup.acctid = acctid ;
            // Removes every PatRecall of that account, not just one.
            lock ( patRecallList_lockObj ) ValneVo.RemoveAllMatching ( lookup , patRecallList , PatRecall.CompareAcctid ( ) ) ;
          } ) ;
        }
				DatabaseReader.close(dr);
      }
			// The wrapper is passed out only if recalls remain after the removals.
			if(AuditLog_Status.auditLogIsEnabled() && patRecallList.NotNullOrEmpty()) alAddWrap = alBase ;

			return patRecallList.ToArray();
    }
    public RecallTemplate[] getRecallTemplates(){
      // Template rows are read without an audit entry.
      string sq = "select rcid, type, xml from recalltemplates";
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return new RecallTemplate[0];
      }
      List<RecallTemplate> rcts = new List<RecallTemplate>();
      do {
          // The type column is read as a 16-bit integer.
          rcts.Add(new RecallTemplate(dr.GetInt32(0), dr.GetInt16(1), getString(dr,2)));
          
      } while ( dr.Read ( ) ) ;
      dr.Close ( ) ;
      return rcts.ToArray();
    }
    /**Gets the recall object associated with the MySQL query.
     * @param rtid - The unique identifier of the RecallType.
     * @return RecallType
     */
    public RecallType getRecallType(int rtid){
      // Returns null when no type matches, unlike the array methods, which return empty arrays.
      string sq = new StringBuilder().Append("select rtid, name, days, weeks, months, years, xml from recalltypes where rtid=").Append(rtid).ToString();
      
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return null ;
      }

      // Arguments follow the select's column order: rtid, name, days, weeks, months, years, xml.
      RecallType rt = new RecallType(
                  dr.GetInt32(0), 
                  getString(dr,1), 
                  dr.GetInt32(2), 
                  dr.GetInt32(3), 
                  dr.GetInt32(4), 
                  dr.GetInt32(5), 
                  getString(dr,6));
      dr.Close ( ) ;
      return rt;
    }
    /**Queries the RecallType table for all recalltypes. 
     * @return RecallTypes[]
     */
    public RecallType[] getRecallTypes(){
      string sq = "select rtid, name, days, weeks, months, years, xml from recalltypes";
      
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return new RecallType[0];
      }
      List<RecallType> rts = new List<RecallType>();
      do {
          rts.Add(new RecallType(
                                      dr.GetInt32(0), 
                                      getString(dr,1), 
                                      dr.GetInt32(2), 
                                      dr.GetInt32(3), 
                                      dr.GetInt32(4), 
                                      dr.GetInt32(5), 
                                      getString(dr,6)));
      } while ( dr.Read ( ) ) ;
      dr.Close ( ) ;
      return rts.ToArray();
    }
    /**Gets the RecForProcs.
     * @return RecForProc[]
     */
    public RecForProc[] getRecForProcs(){
      // Reads id through the getInt32 helper rather than the reader's GetInt32.
      string sq = "select id,name,billc,diagc,xml from recbyproc";
      
      DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq) ;
      if (dr == null || !dr.Read()) {
        DatabaseReader.close(dr);
        return new RecForProc[0];
      }
      List<RecForProc> rfps = new List<RecForProc>();
      do{
        int id              = getInt32(dr,0);
        string name         = getString(dr,1);
        string billc        = getString(dr,2);
        string diagc        = getString(dr,3);
        string xml          = getString(dr,4);
        
        rfps.Add(new RecForProc(id, name, billc, diagc, xml));
        
      }while(dr.Read());
      dr.Close ( ) ;
      return rfps.ToArray();
    }
		/**  Method that retrieves a Reminder object from a query
		 * @param row - Row to start getting the query
		 * @param dr - DatabaseReader to read from.
		 * @result Reminder
		 */
		public Reminder getReminder ( DatabaseReader dr, int ? row = null )
		{
			// Positions 0 to 13 must match the column order of the select in getRems; reordering
			// either one breaks the mapping.
			int remid = dr.GetInt32 ( 0 , row ) ;
			DateTime ? day = getDate ( dr , 1 , row ) ;
			string text_ = getString ( dr , 2 , row );
			// signoff is read as a string and then converted by getTime.
			DateTime ? signoff = getTime (getString ( dr , 3 , row));
			int soempid = dr.GetInt32 ( 4 , row ) ;
			DateTime ? reminders_due_date = null;
			// Columns 5, 10 and 11 are checked for DBNull and left null; the integer and string
			// columns are read directly.
			if(!dr.IsDBNull(5,row)) reminders_due_date = dr.GetDateTime ( 5 , row ) ;
			int recid = dr.GetInt32 ( 6 , row ) ;
			string rem_xml = dr.GetString ( 7 , row ) ;
			int acctid = dr.GetInt32 ( 8 , row ) ;
			int locid = dr.GetInt32( 9 , row ) ;
			DateTime ? createdt = null;
			if(!dr.IsDBNull(10,row)) createdt = dr.GetDateTime ( 10 , row ) ;
			DateTime ? last_modified = null;
			if(!dr.IsDBNull(11,row)) last_modified = dr.GetDateTime ( 11 , row ) ;
			int empid = dr.GetInt32 ( 12 , row ) ;
			DateTime ? msg_datetime = getDate ( dr , 13 , row ) ;
			
			Reminder rem= new Reminder(remid,day,text_,signoff,soempid,reminders_due_date,recid,acctid,locid,empid,rem_xml,createdt,last_modified,msg_datetime);
			return rem;
		}
    /**Gets all reminders for a patient.
     * @param acctid, the patient 
     * @return Reminder[]
     */
		public Reminder [ ] getRems ( int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap )
		{
			alAddWrap = null;
			// Returns null, not an empty array, for acctid below 1 and when no rows come back, so
			// callers must check for null.
			if(acctid<1) return null;
			StringBuilder sq = new StringBuilder("select remid,day,text,signoff,soempid,reminders_due_date,recid,rem_xml,acctid,locid,createdt,last_modified,empid,msg_datetime from reminders where acctid=").Append(acctid);

			AuditLog_RecordAction.AddWrapper alBase = null ;
			// Logged against this patient's acctid, unlike the all-patient queries above.
			if ( AuditLog_Status.auditLogIsEnabled ( ) ) alBase = AuditLog_RecordAction.add ( acctid , false , null , "reminders" , 0 , DataType.Reminder , sq.ToString ( ) , DataActionType.Query ) ;

			DatabaseReader dr = SqlHandler.MainDatabaseHandler ().runQuery (sq.ToString()) ;
			if (dr == null || !dr.Read()) {
				DatabaseReader.close(dr);
				return null ;
			}
			ConcurrentBag <Reminder> rems = new ConcurrentBag<Reminder>();
			if ( dr.dt.NotNullOrEmpty ( ) )
			{
        ParallelOptions po = new ParallelOptions ( ) ;
        if ( Admin.MaxDegreeOfParallelism != null ) po.MaxDegreeOfParallelism = ( int ) Admin.MaxDegreeOfParallelism ;
        // Each row index goes through getReminder; the bag gives no fixed order.
        Parallel.For ( 0 , dr.dt.Rows.Count , po , ( int row ) =>
        {
          rems.Add ( getReminder ( dr , row ) ) ;
        } ) ;
			}
      dr.Close ( ) ;
			if(rems.Count>0) alAddWrap = alBase ;
			return rems.ToArray();
		}
  }
}
