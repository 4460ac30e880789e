using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using MySql.Data.MySqlClient;
using System.Text;
using System.Collections.Generic;
using NORMETO.CDate;

namespace normeto.libs{	

  /// <summary>
  /// Wraps access to the database. This is the only part of the application that is should call the database directly.
  /// </summary>
  public partial class DataBean
  {		
    /// <summary>
    /// Creates a new patient.
    /// </summary>
    /// <param name="pat">patient</param>
    /// <returns>acctid for new patient or -1 on error</returns>
    public virtual int createPatWS(Patient pat)
    {
      try
      {
        StringBuilder sql=new StringBuilder();
        sql.Append("insert into patients (");
        if(pat.getAcctid() != 0)
        {
          sql.Append("acctid,");
        }
			
        sql.Append("family_id,patient_last_name, patient_first_name,patient_middle_name, patient_address1, patient_address2,patient_city,patient_state, patient_zip, patient_sex, patient_suffix, patient_title,patient_home_phone,patient_work_phone,patient_nickname,ssn,birthday,balance,xml,day,ins_balance,last_update,eppointid,ws_updated) values (");
        if(pat.getAcctid() != 0)
        {
          sql.Append(pat.getAcctid()).Append(",");
        }
        sql.Append(pat.family_id).Append(",");
        sql.Append(validateStr(pat.patient_last_name)).Append(',');
        sql.Append(validateStr(pat.patient_first_name)).Append(',');
        sql.Append(validateStr(pat.patient_middle_name)).Append(',');
        sql.Append(validateStr(pat.patient_address1)).Append(',');
        sql.Append(validateStr(pat.patient_address2)).Append(',');
        sql.Append(validateStr(pat.patient_city)).Append(',');
        sql.Append(validateStr(pat.patient_state)).Append(',');
        sql.Append(validateStr(pat.patient_zip)).Append(',');
        sql.Append(validateStr(pat.patient_sex)).Append(',');
        sql.Append(validateStr(pat.patient_suffix)).Append(',');
        sql.Append(validateStr(pat.patient_title)).Append(',');
        sql.Append(validateStr(pat.patient_home_phone)).Append(',');
        sql.Append(validateStr(pat.patient_work_phone)).Append(',');
        sql.Append(validateStr(pat.patient_nickname)).Append(',');
        sql.Append(validateStr(pat.ssn)).Append(',');
        sql.Append(CDate.validateDate(pat.birthday)).Append(",0,");
        sql.Append(validateStr(pat.xml)).Append(",now(),0,now(),");
        sql.Append(pat.eppointid).Append(",now())");
			
        if(runUpdate(sql.ToString()) == 1)
        {
          if(pat.getAcctid() != 0)
          {
            return pat.getAcctid();
          }
				
          String sql2= new StringBuilder().Append("select max(acctid) from patients where patient_last_name=").Append(validateStr(pat.patient_last_name)).Append(" and patient_first_name=").Append(validateStr(pat.patient_first_name)).ToString();
          MySqlDataReader r= runQuery(sql2);
          if(r == null || !(r.Read()))
          {
            close(r);
            return -1;
          }
          int ret = r.GetInt32(0);
          r.Close();
          return ret;
        }
      }
      catch(Exception )
      {}
      return -1;
    }
	
    /// <summary>
    /// Creates a new payment.
    /// </summary>
    /// <param name="pay">the new payment</param>
    /// <returns>the id for the new payment</returns>
    public virtual int createPay(Payment pay)
    {
      String sql= new StringBuilder().Append("insert into payment (day,invoiceid,pat_bal,ins_bal,xml) values ('").Append(pay.day).Append("',").Append(pay.invoiceid).Append(",").Append(pay.pat_bal).Append(",").Append(pay.ins_bal).Append(",").Append(validateStr(pay.xml)).Append(")").ToString();
      if(runUpdate(sql) != 1)
      {
        return 0;
      }
      if((pay.pat_bal!=0 || pay.ins_bal!=0) && !updatePatBalance(getAcctidFromInvoice(pay.invoiceid), -pay.pat_bal, -pay.ins_bal, true))
      {
        return 0;
      }
			
      String sql2 = new StringBuilder().Append("select payid from payment where day ='").Append(pay.day).Append("' and invoiceid=").Append(pay.invoiceid).Append(" and xml=").Append(validateStr(pay.xml)).Append(" order by payid desc").ToString();
      MySqlDataReader r = runQuery(sql2);
      if(r == null || !(r.Read()))
      {
        close(r);

        return 0;
      }
      int ret= r.GetInt32(0);
      r.Close();
      return ret;
    }
	
    /// <summary>
    /// Creates a new recall.
    /// </summary>
    /// <param name="r">the new recall</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createRecall(PatRecall r)
    {
      if(r.recid == 0)
			
      {
        String sql= new StringBuilder().Append("insert into recall (acctid, recid, day, rtid) values (").Append(r.acctid).Append(',').Append(r.recid).Append(',').Append(CDate.validateDate(r.date)).Append(',').Append(r.rtid).Append(')').ToString();
        runUpdate(sql);
        String sql2= new StringBuilder().Append("select max(recid) from recall where acctid=").Append(r.acctid).Append(" and day=").Append(CDate.validateDate(r.date)).Append(" and rtid=").Append(r.rtid).ToString();
        MySqlDataReader rs = runQuery(sql2);
        if(rs == null || !(rs.Read()))
        {
          close(rs);
          return false;
        }
        r.recid = rs.GetInt32(0);
        rs.Close();
        return true;
      }
      else
      {
        String sql= new StringBuilder().Append("update recall set day=").Append(CDate.validateDate(r.date)).Append(", rtid=").Append(r.rtid).Append(" where acctid=").Append(r.acctid).Append(" and recid=").Append(r.recid).ToString();
        return runUpdate(sql) == 1;
      }
    }
	
    /// <summary>
    /// Creates a new recall file.
    /// </summary>
    /// <param name="file">the new recall file info</param>
    /// <param name="bytes">the file data</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createRecallFile(File file, byte[] bytes)
    {
      try
      {
        String sql = new StringBuilder().Append("insert into recall_file (fid,filename,description,date) values (0,").Append(validateStr(file.filename)).Append(",").Append(validateStr(file.description)).Append(",now())").ToString();
        if(runUpdate(sql) != 1)
        {
          return false;
        }
        String sql2= new StringBuilder().Append("select max(fid) from recall_file where filename=").Append(validateStr(file.filename)).Append(" and description=").Append(validateStr(file.description)).Append(" and date=now()").ToString();
        MySqlDataReader r=runQuery(sql2);
        if(r == null || !(r.Read()))
        {
          close(r);
          return false;
        }
        int fid=r.GetInt32(0);
        r.Close();
        sql= new StringBuilder().Append("insert into recall_file_data (fid,data) values (").Append(fid).Append(",?)").ToString();
        return runSaveFile(sql, bytes) == 1;
      }
      catch(Exception )
      {}
      return false;
    }
	
    /// <summary>
    /// Creates a new recall template.
    /// </summary>
    /// <param name="rt">the new recall template</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createRecallTemplate(RecallTemplate rt)
    {
      if(rt.tempid == 0)
      {
        String sql = new StringBuilder().Append("insert into recalltemplates (rcid, type, xml) values (0,").Append((int)rt.type).Append(',').Append(validateStr(rt.xml)).Append(')').ToString();
        runUpdate(sql);
        String sql2 = new StringBuilder().Append("select max(rcid) from recalltemplates where type=").Append((int)rt.type).Append(" and xml=").Append(validateStr(rt.xml)).ToString();
        MySqlDataReader r=runQuery(sql2);
        if(r == null || !(r.Read()))
        {
          close(r);
          return false;
        }
        rt.tempid = r.GetInt32(0);
        r.Close();
        return true;
      }
      else
      {
        String sql= new StringBuilder().Append("update recalltemplates set type=").Append((int)rt.type).Append(", xml=").Append(validateStr(rt.xml)).Append(" where rcid=").Append(rt.tempid).ToString();
        return runUpdate(sql) == 1;
      }
    }
	
    /// <summary>
    /// Creates a recall type.
    /// </summary>
    /// <param name="rt">the new recall type</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createRecallType(RecallType rt)
    {
      if(rt.rtid == 0)
      {
        String sql = new StringBuilder().Append("insert into recalltypes (rtid,name,days,weeks,months,years,xml) values (0,").Append(validateStr(rt.name)).Append(',').Append(rt.days).Append(',').Append(rt.weeks).Append(',').Append(rt.months).Append(',').Append(rt.years).Append(',').Append(validateStr(rt.xml)).Append(')').ToString();
        runUpdate(sql);
        String sql2 = new StringBuilder().Append("select max(rtid) from recalltypes where name=").Append(validateStr(rt.name)).Append(" and xml=").Append(validateStr(rt.xml)).ToString();
        MySqlDataReader r=runQuery(sql2);
        if(r == null || !(r.Read()))
        {
          close(r);
          return false;
        }
        rt.rtid = r.GetInt32(0);
        r.Close();
        return true;
      }
      else
      {
        String sql= new StringBuilder().Append("update recalltypes set name=").Append(validateStr(rt.name)).Append(", days=").Append(rt.days).Append(", weeks=").Append(rt.weeks).Append(", months=").Append(rt.months).Append(", years=").Append(rt.years).Append(", xml=").Append(validateStr(rt.xml)).Append(" where rtid=").Append(rt.rtid).ToString();
        return runUpdate(sql) == 1;
      }
    }
    /// <summary>
    /// Creates a new reminder.
    /// </summary>
    /// <param name="rem">the new reminder</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createRem(Reminder rem)
    {
      try
      {
        String sql= new StringBuilder().Append("insert into reminders (remid,day,text,signoff,soempid,recid) values (").Append(rem.remid).Append(",").Append(CDate.validateDate(rem.day)).Append(",").Append(validateStr(rem.text)).Append(",'").Append(!rem.signoff.HasValue ? "null" : rem.signoff.GetValueOrDefault().ToShortTimeString()).Append("',").Append(rem.soempid).Append(",").Append(rem.recid).Append(")").ToString();
        if(runUpdate(sql) != 1 || rem.remid != 0)
        {
          return false;
        }
		
        String sql2= new StringBuilder().Append("select remid from reminders where day=").Append(CDate.validateDate(rem.day)).Append(" and text=").Append(validateStr(rem.text)).Append(" and signoff='").Append(rem.signoff).Append("' and soempid=").Append(rem.soempid).Append(" and recid=").Append(rem.recid).ToString();
        MySqlDataReader rs= runQuery(sql2);
        if(rs == null || !(rs.Read()))
        {
          close(rs);
          return false;
        }
        rem.remid = rs.GetInt32(0);
        rs.Close();
        return true;
      }
      catch(Exception)
      {}
      return false;
    }
	
    /// <summary>
    /// Creates a new rslip.
    /// </summary>
    /// <param name="rs">the rslip</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createRslip(Rslip rs)
    {
      String sql= new StringBuilder().Append("insert into rslip (acctid,day,open,bill_codes,diag_codes,notes,empid,optiid) values (").Append(rs.acctid).Append(',').Append(CDate.validateDate(rs.day)).Append(',').Append(getBool(rs.active)).Append(',').Append(validateStr(rs.bill_codes)).Append(',').Append(validateStr(rs.diag_codes)).Append(',').Append(validateStr(rs.notes)).Append(',').Append(rs.empid).Append(',').Append(rs.optiid).Append(')').ToString();
      if(runUpdate(sql) == 1)
        rs.rslip = getRslip(rs.acctid).rslip;
      else
      {
        return false;
      }
      return true;
    }
	
    /// <summary>
    /// Creates a new schedule.
    /// </summary>
    /// <param name="sched">the schedule</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createSchedule(Schedule sched)
    {
      try
      {
        if(sched.schedid == 0)
        {
          String q = new StringBuilder().Append("insert into appts ( schedid, acctid, empid, mdate, mtime, xml,showed,si,reschedid,signedout,yearout,last_updated,deleted,eppointid) values (").Append(sched.schedid).Append(",").Append(sched.acctid).Append(",").Append(sched.empid).Append(",").Append(CDate.validateDate(sched.date)).Append(",'").Append(CTime.validateTime(sched.time)).Append("','Spot Holder',").Append(getBool(sched.showed)).Append(',').Append(getBool(sched.signedin)).Append(',').Append(sched.reschedid).Append(',').Append(getBool(sched.signedout)).Append(',').Append(getBool(sched.leftMessage)).Append(",now(),0,").Append(sched.eppointid).Append(")").ToString();
          if(runUpdate(q) == 0)
          {
            return false;
          }
          String q2= new StringBuilder().Append("select schedid from appts where xml='Spot Holder' and acctid=").Append(sched.acctid).Append(" and mdate=").Append(CDate.validateDate(sched.date)).ToString();
          MySqlDataReader r = runQuery(q2);
          if(r == null || !(r.Read()))
          {
            close(r);
            return false;
          }
          sched.schedid = r.GetInt32(0);
          r.Close();
        }
        String q= new StringBuilder().Append("update appts set acctid=").Append(sched.acctid).Append(", empid=").Append(sched.empid).Append(", mdate=").Append(CDate.validateDate(sched.date)).Append(",mtime='").Append(CTime.validateTime(sched.time)).Append("',xml=").Append(validateStr(sched.writeXML())).Append(",si=").Append(getBool(sched.signedin)).Append(",showed=").Append(getBool(sched.showed)).Append(",reschedid=").Append(sched.reschedid).Append(",signedout=").Append(getBool(sched.signedout)).Append(",yearout=").Append(getBool(sched.leftMessage)).Append(",last_updated=now(),eppointid=").Append(sched.eppointid).Append(",deleted=").Append(getBool(sched.deleted)).Append(" where schedid=").Append(sched.schedid).ToString();
        return runUpdate(q) == 1;
      }
      catch(Exception )
      {}
      return false;
    }
	
	
    /// <summary>
    /// Creates a new schedule which also updates the webscheduler timestamp.
    /// </summary>
    /// <param name="sched">the schedule</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createScheduleWS(Schedule sched)
    {
      try
      {
        if(sched.schedid == 0)
        {
          String q = new StringBuilder().Append("insert into appts ( schedid, acctid, empid, mdate, mtime, xml,showed,si,reschedid,signedout,yearout,last_updated,deleted,eppointid,ws_updated) values (").Append(sched.schedid).Append(",").Append(sched.acctid).Append(",").Append(sched.empid).Append(",'").Append(sched.date).Append("','").Append(sched.time).Append("','Spot Holder',").Append(getBool(sched.showed)).Append(',').Append(getBool(sched.signedin)).Append(',').Append(sched.reschedid).Append(',').Append(getBool(sched.signedout)).Append(',').Append(getBool(sched.leftMessage)).Append(",now(),0,").Append(sched.eppointid).Append(",now())").ToString();
          if(runUpdate(q) == 0)
          {
            return false;
          }
          String q2= new StringBuilder().Append("select schedid from appts where xml='Spot Holder' and acctid=").Append(sched.acctid).Append(" and mdate=").Append(CDate.validateDate(sched.date)).ToString();
          MySqlDataReader r = runQuery(q2);
          if(r == null || !(r.Read()))
          {
            close(r);
            return false;
          }
          sched.schedid = r.GetInt32(0);
          r.Close();
        }
        String q= new StringBuilder().Append("update appts set acctid=").Append(sched.acctid).Append(", empid=").Append(sched.empid).Append(", mdate='").Append(sched.date).Append("',mtime='").Append(sched.time).Append("',xml=").Append(validateStr(sched.writeXML())).Append(",si=").Append(getBool(sched.signedin)).Append(",showed=").Append(getBool(sched.showed)).Append(",reschedid=").Append(sched.reschedid).Append(",signedout=").Append(getBool(sched.signedout)).Append(",yearout=").Append(getBool(sched.leftMessage)).Append(",last_updated=now(),eppointid=").Append(sched.eppointid).Append(",deleted=").Append(getBool(sched.deleted)).Append(",ws_updated=now()").Append(" where schedid=").Append(sched.schedid).ToString();
        return runUpdate(q) == 1;
      }
      catch(Exception )
      {}
      return false;
    }
    /// <summary>
    /// Creates a new transaction in the transactions table.  To be used with createTransP.
    /// </summary>
    /// <param name="t">the transaction</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool createTrans(Trans t)
    {
      String sql = new StringBuilder().Append("insert into trans_data (transid, invoiceid, pat_bal, ins_bal, insid, bc, optiid, xml,type) values (").Append(t.transid).Append(",").Append(t.invoiceid).Append(",").Append(t.pat_bal).Append(",").Append(t.ins_bal).Append(",").Append(t.insid).Append(",").Append(validateStr(t.bc)).Append(",").Append(t.optiid).Append(",").Append(validateStr(t.xml)).Append(",").Append(t.type).Append(")").ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Creates a new transaction in the transactions table for payments.
    /// </summary>
    /// <param name="t">the transaction</param>
    /// <returns>the transaction id, or -1 if an error occurred.</returns>
    public virtual int createTransP(TransP t)
    {
      String sql= new StringBuilder().Append("insert into trans_pay (transid, day, invoiceid, pat_bal, ins_bal, insid, type, xml) values (").Append(t.transid).Append(",").Append(CDate.validateDate(t.day)).Append(",").Append(t.invoiceid).Append(",").Append(t.pat_bal).Append(",").Append(t.ins_bal).Append(",").Append(t.insid).Append(",").Append(t.type).Append(",").Append(validateStr(t.xml)).Append(")").ToString();
      if(runUpdate(sql) != 1)
      {
        return -1;
      }
      String sql2= new StringBuilder().Append("select max(transid) from trans_pay where invoiceid=").Append(t.invoiceid).Append(" and xml=").Append(validateStr(t.xml)).Append(" and type=").Append(t.type).Append(" and insid=").Append(t.insid).Append(" and pat_bal=").Append(t.pat_bal).Append(" and ins_bal=").Append(t.ins_bal).ToString();
      MySqlDataReader r = runQuery(sql2);
      if(r == null || !(r.Read()))
      {
        close(r);
        return -1;
      }
      int ret= r.GetInt32(0);
      r.Close();
      return ret;
    }
	
    /// <summary>
    /// Deletes an alert from the database.
    /// </summary>
    /// <param name="a">the alert</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteAlert(Alert a)
    {
      string sql= new StringBuilder().Append("delete from alerts where acctid=").Append(a.acctid).Append(" and alertid=").Append(a.alertid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a charge code from the database.
    /// </summary>
    /// <param name="billid">the charge code</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteBill(String billid)
    {
      String sql= new StringBuilder().Append("delete from billing where billid=").Append(validateStr(billid)).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a contact order.
    /// </summary>
    /// <param name="co">the contact order</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteContactOrder(ContactOrder co)
    {
      String sql= new StringBuilder().Append("delete from cl_log where acctid=").Append(co.acctid).Append(" and fpid=").Append(co.fpid).ToString();
      runUpdate(sql);
      sql= new StringBuilder().Append("delete from contorders where acctid=").Append(co.acctid).Append(" and orderid=").Append(co.fpid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a diagCode
    /// </summary>
    /// <param name="dc">the diagCode</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteDiagCode(DiagCode dc)
    {
      String sql= new StringBuilder().Append("delete from diag_code where code=").Append(validateStr(dc.code)).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes all diagCodes
    /// </summary>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteDiagCodes()
    {
      String sql= "delete from diag_code";
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes an employee from the database.
    /// </summary>
    /// <param name="empid">employee id</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteEmp(int empid)
    {
      try
      {
        String sql= new StringBuilder().Append("update employees set active=0,last_updated=now() where empid=").Append(empid).ToString();
        return runUpdate(sql) == 1;
      }
      catch(Exception )
      {}
      return false;
    }
	
    /// <summary>
    /// Deletes an employee schedule for a particular date.
    /// </summary>
    /// <param name="empid">employee id</param>
    /// <param name="day">date</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteEmpSched(int empid, DateTime? day)
    {
      String sql= new StringBuilder().Append("delete from empsched where empid=").Append(empid).Append(" and day=").Append(CDate.validateDate(day)).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes the data empschedday entry. 
    /// </summary>
    /// <param name="empid">the employee's id</param>
    /// <param name="day">the day</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteEmpSchedDay(int empid, DateTime? day)
    {
      String sql= new StringBuilder().Append("delete from empschedday where empid=").Append(empid).Append(" and day=").Append(CDate.validateDate(day)).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a frame.  Note that this is really a move to the discontinued list.
    /// </summary>
    /// <param name="frameid">the frame id</param>
    /// <param name="isDeleted">flags whether the frame should be moved from discontinued to active frame,
    /// or active frame to discontinued</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteFrame(int frameid, bool isDeleted)
    {
      String sql= new StringBuilder().Append("update cniframes set frame_is_deleted = ").Append(Convert.ToInt16(!isDeleted)).Append(" where cniframeid=").Append(frameid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a frame page data.
    /// </summary>
    /// <param name="fpd">the frame page data</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteFramePageData(FramePageData fpd)
    {
      String sql= new StringBuilder().Append("delete from fp_log where acctid=").Append(fpd.acctid).Append(" and fpid=").Append(fpd.fpid).ToString();
      runUpdate(sql);
      sql= new StringBuilder().Append("delete from framepage where acctid=").Append(fpd.acctid).Append(" and fpid=").Append(fpd.fpid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes an insurance from the database.
    /// </summary>
    /// <param name="insid">insurance id</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteIns(int insid)
    {
      String sql= new StringBuilder().Append("delete from insurance where insid=").Append(insid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a lab from the database.
    /// </summary>
    /// <param name="manid">lab id</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteLab(int manid)
    {
      String sql= new StringBuilder().Append("delete from cnilabs where manid=").Append(manid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes all machines.
    /// </summary>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteMachines()
    {
      String sql= "delete from machines";
      return runUpdate(sql) > 0;
    }
	
    /// <summary>
    /// Deletes a manufacturer from the database.
    /// </summary>
    /// <param name="manid">manufacturer id</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteMan(int manid)
    {
      String sql= new StringBuilder().Append("delete from cnimanufacturers where manid=").Append(manid).ToString();
      return runUpdate(sql) == 1;
    }
	
	
    /// <summary>
    /// Deletes a piece of medical records imaging from the database. This is an update, the deleted flag is changed.
    /// </summary>
    /// <param name="f">the file</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteMedRecImage(File f)
    {
      String sql= new StringBuilder().Append("update med_images set deleted=1 where acctid=").Append(f.acctid).Append(" and fid=").Append(f.fid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a file from the database.
    /// </summary>
    /// <param name="fid">file id</param>
    /// <param name="table">table type</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deletePatFile(int fid, int table)
    {
      string tbl= new StringBuilder().Append("").Append(table).ToString();
      if(table == 0)
        tbl= "";
      String sql= new StringBuilder().Append("delete from pat_file where fid=").Append(fid).ToString();
      if(runUpdate(sql) != 1)
        return false;
      return runUpdate(new StringBuilder().Append("delete from pat_file_data").Append(tbl).Append(" where fid=").Append(fid).ToString()) != 0;
    }
	
    /// <summary>
    /// Deletes a post letter.
    /// </summary>
    /// <param name="index">index into letter list.  if zero, deletes all.</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deletePostLetter(int index)
    {
      String sql= "delete from post_letter";
      if(index != 0)
        sql = new StringBuilder().Append(sql).Append(" where letternum=").Append(index).ToString();
      return runUpdate(sql) > 0;
    }
	
    /// <summary>
    /// Deletes a recall.
    /// </summary>
    /// <param name="acctid">the patient's accountid</param>
    /// <param name="recid">the recall id</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteRecall(int acctid, int recid)
    {
      String sql= new StringBuilder().Append("delete from recall where acctid=").Append(acctid).Append(" and recid=").Append(recid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a recall template.
    /// </summary>
    /// <param name="rt">the recall template</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteRecallTemplate(RecallTemplate rt)
    {
      String sql= new StringBuilder().Append("delete from recalltemplates where rcid=").Append(rt.tempid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a recall type.
    /// </summary>
    /// <param name="rt">the recall type</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteRecallType(RecallType rt)
    {
      String sql= new StringBuilder().Append("delete from recalltypes where rtid=").Append(rt.rtid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a record for procedure.
    /// </summary>
    /// <param name="rfp">the record</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteRecForProc(RecForProc rfp)
    {
      String sql= new StringBuilder().Append("delete from recbyproc where id=").Append(rfp.rfid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a recurring schedule for a particular date and after.
    /// </summary>
    /// <param name="reschedid">the reschedid</param>
    /// <param name="date">all after this date (including today) will be deleted</param>
    /// <returns></returns>
    public virtual bool deleteRecurSched(int reschedid, DateTime? date)
    {
      String sql= new StringBuilder().Append("update appts set deleted=1 where reschedid=").Append(reschedid).Append(" and mdate>=").Append(CDate.validateDate(date)).ToString();
      return runUpdate(sql) > 0;
    }
	
    /// <summary>
    /// Deletes a reminder.
    /// </summary>
    /// <param name="remid">reminder id</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteRem(int remid)
    {
      String sql= new StringBuilder().Append("delete from reminders where remid=").Append(remid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Delete recurring reminders beginning at day.
    /// </summary>
    /// <param name="recid">recurring id</param>
    /// <param name="day">first day</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteRemRecurring(int recid, DateTime? day)
    {
      string sql = new StringBuilder().Append("delete from reminders where recid=").Append(recid).Append(" and day>=").Append(CDate.validateDate(day)).ToString();
      return runUpdate(sql) == 1;
    }
	
	
    /// <summary>
    /// Deletes a report.
    /// </summary>
    /// <param name="r">the report</param>
    /// <returns>>true if successful, false otherwise</returns>
    public virtual bool deleteReport(Report r)
    {
      String sql= new StringBuilder().Append("delete from reports where repid=").Append(r.repid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes an rslip.
    /// </summary>
    /// <param name="rs">the rslip</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteRslip(Rslip rs)
    {
      String sql= new StringBuilder().Append("delete from rslip where acctid=").Append(rs.acctid).Append(" and rslipid=").Append(rs.rslip).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a schedule.
    /// </summary>
    /// <param name="schedid">schedule id</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteSched(int schedid)
    {
      string sql = new StringBuilder().Append("update appts set deleted = 1, last_updated=now() where schedid=").Append(schedid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes the pricing link for the given frameid from the database.
    /// </summary>
    /// <param name="frameid">the frameid for which the UPC is to be delete</param>
    /// <returns>true, if delete succeeds, otherwise false.</returns>
    public virtual bool deleteUPC(int frameid)
    {
      String sql= new StringBuilder().Append("delete from misc_inv where cniframeid=").Append(frameid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Deletes a vendor from the database.
    /// </summary>
    /// <param name="manid">vendor id</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool deleteVen(int manid)
    {
      String sql= new StringBuilder().Append("delete from cnivendors where manid=").Append(manid).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Creates a new diag code.
    /// </summary>
    /// <param name="code">diag code</param>
    /// <param name="diag">diag text</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool diagCode(String code, String diag)
    {
      try
      {
        String sql= new StringBuilder().Append("insert into diag_code (code, diag) values (").Append(validateStr(code)).Append(",").Append(validateStr(diag)).Append(")").ToString();
        return runUpdate(sql) == 1;
      }
      catch(Exception )
      {}
      return false;
    }
	
    /// <summary>
    /// Sets the daily schedule for particular employee on a given date.
    /// </summary>
    /// <param name="d">the empschedday data</param>
    /// <returns>true if successful, false otherwise</returns>
    public virtual bool empSchedChangeDay(EmpSchedDay d)
    {
      String sql = new StringBuilder().Append("select empid from empschedday where empid=").Append(d.empid).Append(" and day=").Append(CDate.validateDate(d.day)).ToString();
      MySqlDataReader r = runQuery(sql);
      if (r == null || !(r.Read()))
      {
        close(r);
        sql = new StringBuilder().Append("insert into empschedday (empid,day,xml) values (").Append(d.empid).Append(',').Append(CDate.validateDate(d.day)).Append(',').Append(validateStr(d.dayxml)).Append(')').ToString();
        return runUpdate(sql) == 1;
      }
      r.Close();
      sql = new StringBuilder().Append("update empschedday set xml=").Append(validateStr(d.dayxml)).Append(" where empid=").Append(d.empid).Append(" and day=").Append(CDate.validateDate(d.day)).ToString();
      return runUpdate(sql) == 1;
    }
	
    /// <summary>
    /// Finalizer.
    /// </summary>
    ~DataBean()
    {
      try
      {
        if(cons != null)
          cons.Close();
      }
      catch(Exception )
      {}
    }
	
    /// <summary>
    /// Finds the family the given account is in.
    /// </summary>
    /// <param name="acctid">the account</param>
    /// <returns>the family id</returns>
    public virtual int findLink(int acctid)
    {
      String sql= new StringBuilder().Append("select family_id from patients where acctid=").Append(acctid).ToString();
      MySqlDataReader r = runQuery(sql);
      if(r == null || !(r.Read()))
      {
        close(r);
        return 0;
      }
      int ret= r.GetInt32(0);
      r.Close();
      return ret;
    }
	
    /// <summary>
    /// Finds the computer that is listed as main for a given frame page.
    /// </summary>
    /// <param name="page">the frame page</param>
    /// <param name="acctid">the account to search on</param>
    /// <param name="hostname">not main name (names wont be checked)</param>
    /// <returns>the name of the pc, or null if main PC not found</returns>
    public virtual string findMain(int page, int acctid, String hostname)
    {
      String sql= new StringBuilder().Append("select ip from comp_log where page=").Append(page).Append(" and acctid=").Append(acctid).Append(" and ip!=").Append(validateStr(hostname)).ToString();
      MySqlDataReader r = runQuery(sql);
      if(r == null || !(r.Read()))
      {
        close(r);
        return null;
      }
      string ret= r.GetString(0);
      r.Close();
      return ret;
    }
	
    /// <summary>
    /// Finds the account ids of all accounts with the given billing code in the given dates
    /// </summary>
    /// <param name="d1">the beginning date</param>
    /// <param name="d2">the ending date</param>
    /// <param name="billids">the billing codes</param>
    /// <returns>an array with all the account ids</returns>
    public virtual String[] getAcctidFromBillids(DateTime? d1, DateTime? d2, String[] billids)
    {
      String sql= new StringBuilder().Append("select i.acctid from trans_data as t, invoice as i where t.invoiceid=i.invoiceid and i.day>=").Append(CDate.validateDate(d1)).Append(" and i.day<=").Append(CDate.validateDate(d2)).Append(" and i.void_day is null and (t.type=0 or t.type=2) ").ToString();
      if(billids.Length != 0)
      {
        sql = new StringBuilder().Append(sql).Append(" and (").ToString();
        for(int i=0;i<billids.Length;i++)
        {
          if(i != 0)
            sql = new StringBuilder().Append(sql).Append(" or ").ToString();
          sql = new StringBuilder().Append(sql).Append("t.bc=").Append(validateStr(billids[i])).ToString();
        }
        sql = new StringBuilder().Append(sql).Append(")").ToString();
      }
      sql = new StringBuilder().Append(sql).Append(" group by i.acctid order by i.acctid").ToString();
		
      MySqlDataReader r = runQuery(sql);
      if(r == null || !(r.Read()))
      {
        close(r);
        return new String[0];
      }
      ArrayList arr = new ArrayList();
      do
      {
        int i = r.GetInt32(0);
        arr.Add(new StringBuilder().Append("").Append(i).ToString());
      }
      while (r.Read());
      r.Close();
      return (string[])arr.ToArray(Type.GetType("System.String"));
    }
	
    /// <summary>
    /// Gets the account id from an invoice
    /// </summary>
    /// <param name="invoiceid">the invoiceid</param>
    /// <returns>the account id, or zero if not found</returns>
    public virtual int getAcctidFromInvoice(int invoiceid)
    {
      String sql= new StringBuilder().Append("select acctid from invoice where invoiceid=").Append(invoiceid).ToString();
      MySqlDataReader r = runQuery(sql);
      if(r == null || !(r.Read()))
      {
        close(r);
        return 0;
      }
      int ret= r.GetInt32(0);
      r.Close();
      return ret;
    }
  } // DataBean class
} // namespace normeto.libs
