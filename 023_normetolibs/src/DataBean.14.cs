/*
 * Writes billing codes, comments, contact-lens orders, diagnosis codes, employees, frame pages,
 * frames, HCFA data and print entries, insurance, lab orders, letters, family links, machines and
 * stored files to the main database through SqlHandler.MainDatabaseHandler(). Most methods build
 * one SQL string with a StringBuilder and treat exactly one affected row as success. When the
 * caller needs the new key, the insert is followed by a select of max(id) filtered on the columns
 * just written, and that id is copied back onto the object passed in. Several methods then record
 * the insert or update in AuditLog_RecordAction. The update paths that log read the prior row
 * first, but only while AuditLog_Status reports logging enabled. Byte arrays go through
 * runSaveFile, which binds them to a ? placeholder in the SQL text.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.Text;
using ImportZenvedexUPCCD;

namespace normeto.libs
{
    public partial class DataBean
    {
    	/// <summary>
    	/// Called by EMR in case it is missing from server, but exists in the mirth server.
    	/// </summary>
    	public Billing addExternalBill(Code bill, out bool insertedNew)
    	{
    		// The flag starts false, so every return other than a successful insert reports that
    		// nothing new was written. That includes a null bill, an existing procid and a failed
    		// insert.
    		insertedNew = false;
    		if (bill == null)
    			return null;
    		
    		Billing ret = null;
    		DatabaseReader rdr = null;
    		// Looks up a row whose procid equals the incoming code. If one exists, it is returned
    		// and nothing is written.
    		String qStr = "select billid,procid,descr,xml from billing where procid = " + validateStr(bill.CodeStr.ToString());
    		rdr = SqlHandler.MainDatabaseHandler().runQuery(qStr);
			if (rdr != null && rdr.Read())
			{
				// Builds the result from billid, procid and descr, and returns it with insertedNew
				// still false.
				ret = new Billing(rdr.GetString(0), rdr.GetString(1), rdr.GetString(2));
				String str = rdr.GetString(3);
				rdr.Close();
				return ret;
			}
			// Reached only when no row has this procid, so a new billing row is needed.
			DatabaseReader.close(rdr);

			String code = bill.CodeStr;
			// A null postfix means the bare code is tried first as the billid. After that, the
			// numbers 1, 2, 3 and so on are appended to the code until a free billid is found.
			int? postfix = null;
			string cmd1 = "select billid from billing where billid = ";
			String postFixStr = string.Empty;

			// Probes candidate billid values in turn. For code 92004 it checks 92004, then 920041,
			// then 920042, and stops at the first value that no row holds. The loop also stops if
			// RensaFen.ApplicationEnding becomes true.
			while (!RensaFen.ApplicationEnding)
			{
				postFixStr = string.Empty;
				if (postfix != null)
					postFixStr = postfix.Value.ToString();

				rdr = SqlHandler.MainDatabaseHandler().runQuery(cmd1 + validateStr(bill.CodeStr + postFixStr));
				// A null reader or an empty result both count as the candidate billid being free.
				if (rdr == null || !rdr.Read())
				{
					// The suffix is added to code only once, here. The new Billing keeps the
					// original code as procid and uses the suffixed value as billid, so procid
					// 92004 may map to billid 920041.
					code += postFixStr;
					ret = new Billing(code, bill.CodeStr, bill.Description);
					DatabaseReader.close(rdr);
					break;
				}

				// The first taken candidate is the bare code, so the suffixes start at 1 and go up
				// by one on each later pass.
				if (postfix == null)
					postfix = 1;
				else
					postfix = (postfix != null ? (int?)postfix.Value + 1 : null);

				rdr.Close();
			}

			// The description is cut to its first 65 characters before the insert. An 80-character
			// text keeps characters 0 to 64, and a null or empty one is left as it is.
			if (!string.IsNullOrEmpty(ret.description))
			{
				if (ret.description.Length > 65)
				{
					ret.description = ret.description.Substring(0,65);
				}
			}

			// Only billid, procid and descr go into the insert. The other billing columns that
			// createBill writes are left out of this statement.
			String cmd =
			    new StringBuilder().Append("insert into billing ")
			    .Append("(billid, procid, descr) values (")
			    .Append(validateStr(ret.billid)).Append(',')
			    .Append(validateStr(ret.procid)).Append(',')
			    .Append(validateStr(ret.description)).Append(')')
			    .ToString();

			// Exactly one affected row sets insertedNew and returns the new Billing. Any other
			// count returns null, even though a billid was already chosen.
			int numRows = SqlHandler.MainDatabaseHandler().runUpdate(cmd, false);
			if (numRows == 1)
			{
				insertedNew = true;
				return ret;
			}
			else
			{
				return null;
			}
    	}
    	
        /// <summary>
        /// Inserts a full billing row from every Billing field and returns true only when one row
        /// is written. Any exception while building or running the SQL returns false.
        /// </summary>
        public bool createBill(Billing bill)
        {
            try
            {
                // Each boolean flag is turned into 0 or 1 so that it can be appended as a number
                // into the SQL text.
                sbyte tax = 0;
                if (bill.tax) { tax = 1; }
                sbyte rSlip = 0;
                if (bill.rslip) { rSlip = 1; }
                sbyte opticianMeasures = 0;
                if (bill.optician) { opticianMeasures = 1; }
                sbyte fullExam = 0;
                if (bill.full_exam) { fullExam = 1; }
                sbyte frame = 0;
                if (bill.frame) { frame = 1; }
                sbyte misc = 0;
                if (bill.misc) { misc = 1; }
                sbyte modifiers = 0;
                if (bill.modifiers) { modifiers = 1; }
                sbyte iLeye = 0; if (bill.includeHL7) iLeye = 1;
                // The column list must match the Append order below, one value per column. The
                // enums t_type and group are written as their int values, and tax2 and deleted as
                // a literal 1 or 0.
                String cmd =
			    new StringBuilder().Append("insert into billing (")
			    .Append("billid, procid, descr, t_type, t_group,time, taxable, rslip, xml,optician,full_exam,frame,place,type,misc,footer,modifiers,diags,quant,includehl7,tax2,deleted) values (")
			    .Append(validateStr(bill.billid)).Append(',')
                .Append(validateStr(bill.procid)).Append(',')
                .Append(validateStr(bill.description)).Append(',')
			    .Append((int)bill.t_type).Append(',')
			    .Append((int)bill.group).Append(',')
			    .Append(bill.time).Append(',')
			    .Append((int)tax).Append(',')
			    .Append((int)rSlip).Append(',')
			    .Append(validateStr(bill.feexml)).Append(',')
			    .Append((int)opticianMeasures).Append(',')
			    .Append((int)fullExam).Append(',')
			    .Append((int)frame).Append(',')
			    .Append(validateStr(bill.place)).Append(',')
            .Append(validateStr(bill.types)).Append(',')
            .Append((int)misc).Append(',')
            .Append(validateStr(bill.footer)).Append(',')
            .Append((int)modifiers).Append(',')
            .Append(validateStr(bill.diags)).Append(',')
			    .Append(bill.quant).Append(',')
			    .Append(iLeye).Append(',')
                .Append(bill.tax2 ? "1" : "0").Append(',')
                .Append(bill.deleted ? '1' : '0').Append(')')
                .ToString();

                return SqlHandler.MainDatabaseHandler().runUpdate(cmd, false) == 1;
            }
            catch (Exception ee)
            {
                return false;
            }
        }
        /// <summary>
        /// Inserts a comment, then reads back its new commentid into c.comid and logs the insert.
        /// Returns false if either step fails.
        /// </summary>
        public bool createComment(Comment c)
        {
            String cmd =
                new StringBuilder().Append("insert into comments (acctid, day, comment, type,xml) values (")
                .Append(c.acctid).Append(',')
                .Append(validateDate(c.day)).Append(',')
                .Append(validateStr(c.text)).Append(',')
                .Append(validateStr(c.type)).Append(',')
                .Append(validateStr(c.xml)).Append(')')
                .ToString();

            // The read-back and the audit entry run only when the insert reports exactly one row.
            if (SqlHandler.MainDatabaseHandler().runUpdate(cmd, false) != 1)
                return false;
            else
            {
                // The new id is taken as the largest commentid among rows with the same acctid,
                // day and type. This relies on the row just inserted being the newest such row.
                String fpcmd =
                    new StringBuilder().Append("select max(commentid) from comments where acctid=")
                    .Append(c.acctid).Append(" and day=").Append(validateDate(c.day))
                    .Append("and type=").Append(validateStr(c.type))
                    .ToString();
                DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(fpcmd);

                // If the read-back finds no row, false is returned even though the insert already
                // happened, and no audit entry is written.
                if (rdr == null || !rdr.Read())
                {
                    DatabaseReader.close(rdr);
                    return false;
                }

                c.comid = rdr.GetInt32(0);
                rdr.Close();
				// The audit entry uses the new comid as its data id and stores the insert SQL
				// together with the Comment object.
				AuditLog_RecordAction.add<Comment>(c.acctid, c.comid, 
				                                   "comments", 0, cmd, 
				                                   NORMETOAdmin.DataType.Comment, NORMETOAdmin.DataViewType.ViewCom, 
				                                   NORMETOAdmin.DataActionType.Insert, c);
                return true;
            }
        }

        /// <summary>
        /// Inserts a contact-lens order and returns its new id, or -1 when the insert or the
        /// read-back fails.
        /// </summary>
        public int createContOrder(ContactOrder co)
        {

            // Both timestamps are set on the object to the same current moment before the insert.
            // They stay set even if the insert then fails.
            co.createDT = co.lastUpdatedDate = NORMETOClock.getNow();
            // orderid is written as 0 in the insert. The id the caller receives comes from the
            // max(orderid) read-back below.
            String cmd =
                new StringBuilder().Append("insert into contorders ")
                .Append("(acctid, orderid, orderdt, duedt, xml, createdt,status,locid,reorderdate, last_updated) values (")
                .Append(co.acctid).Append(",0,")
                .Append(validateDate(co.orderDt)).Append(',')
                .Append(validateDate(co.dueDt)).Append(',')
                .Append(validateStr(co.xml)).Append(',')
                .Append(validateDateTime(co.createDT)).Append(',')
                .Append(validateStr(co.status)).Append(',')
                .Append(co.locid).Append(',')
                .Append(validateDate(co.reorderDate)).Append(',')
                .Append(validateDateTime(co.lastUpdatedDate)).Append(')')
                .ToString();

            if (SqlHandler.MainDatabaseHandler().runUpdate(cmd, false) != 1)
                return -1;
            else
            {
                // Finds the new row by matching acctid, orderdt, duedt, xml and createdt, and
                // takes the largest orderid among the matches.
                String fpcmd = new StringBuilder().Append("select max(orderid) from contorders where acctid=")
                    .Append(co.acctid).Append(" and orderdt=").Append(validateDate(co.orderDt))
                    .Append(" and duedt=").Append(validateDate(co.dueDt))
                    .Append(" and xml=").Append(validateStr(co.xml))
                    .Append(" and createdt=").Append(validateDate(co.createDT))
                    .ToString();
                DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(fpcmd);

                if (rdr == null || !rdr.Read())
                {
                    DatabaseReader.close(rdr);
                    return -1;
                }

                // The id is stored in co.fpid, which also serves as the audit data id and the
                // return value.
                co.fpid = rdr.GetInt32(0);
                rdr.Close();

				AuditLog_RecordAction.add<ContactOrder>(co.acctid, co.fpid, "contorders", 0, cmd,
				                                        NORMETOAdmin.DataType.ContactLensOrder, NORMETOAdmin.DataViewType.None, 
				                                        NORMETOAdmin.DataActionType.Insert, co);
                return co.fpid;
            }
        }
        /// <summary>
        /// Create a new diagnosis code entry
        /// </summary>
        /// <param name="dc">Diagnosis code to create</param>
        /// <returns>true if completed</returns>
        public bool createDiagCode(DiagCode dc)
        {
            // The table is diag_code for every type except icd10, whose codes go to
            // diag_code_icd10 with the same columns.
            StringBuilder cmd =
                new StringBuilder().Append("insert into diag_code");
            if (dc.type == DiagCode.diagType.icd10)
                cmd.Append("_icd10");
            cmd.Append(" (code,diag,search,rslip,xml) values (")
            .Append(validateStr(dc.code)).Append(',')
            .Append(validateStr(dc.diag)).Append(',')
            .Append(getBool(dc.search)).Append(',')
            .Append(getBool(dc.rslip)).Append(',')
            .Append(validateStr(dc.xml)).Append(')');
            // Success means exactly one row was inserted. No id is read back and no audit entry is
            // written.
            return SqlHandler.MainDatabaseHandler().runUpdate(cmd.ToString(), false) == 1;
        }
        public bool createEmp(Employee emp)
        {
            // Same as the two-argument overload with insertEmpid false, so the database-assigned
            // empid is read back.
            return createEmp(emp, false);
        }
        public bool createEmp(Employee emp, bool insertEmpid)
        {
            // A null employee returns false before any SQL runs.
            if (emp == null)
                return false;

            // A requested explicit empid below 1 is ignored, so the insert falls back to reading
            // back the assigned id.
            if (insertEmpid && emp.empid < 1)
                insertEmpid = false;

            // Only the date part of the current time is stored in last_updated, so several inserts
            // on one day share the same value.
            DateTime now = NORMETOClock.getNow().Date;
            // A GUID with its hyphens removed (32 hex characters) tags this one insert, so the
            // read-back can find exactly this row.
            string guid = Guid.NewGuid().ToString().Replace("-", string.Empty);

            StringBuilder cmd = new StringBuilder("insert into employees (xml,active,last_updated,insert_guid");
            if (insertEmpid)
                cmd.Append(",empid");

            // The values are appended in the same order as the columns. empid is added to both
            // lists only when insertEmpid is true, so the two branches must stay paired.
            cmd.Append(") values ("
                    + validateStr(emp.writeXML())
                    + ",1,"
                    + validateDate(now)
                    + ","
                    + validateStr(guid));
            if (insertEmpid)
                cmd.Append("," + emp.empid.ToString());
            cmd.Append(")");
            int numRows = SqlHandler.MainDatabaseHandler().runUpdate(cmd.ToString(), false);

            if (numRows != 1)
                return false;

            // With a supplied empid the id is already known, so the read-back is skipped.
            if (!insertEmpid)
            {
                // Filters on the unique insert_guid plus the date and active flag just written,
                // and takes the largest empid among the matching rows.
                string lastCmd = "select max(empid) from employees where insert_guid=" + validateStr(guid)
                    + " and last_updated=" + validateDate(now) + " and active=1";

                DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(lastCmd);
                if (rdr == null || !rdr.Read())
                {
                    DatabaseReader.close(rdr);
                    return false;
                }
                emp.empid = rdr.GetInt32(0);
                DatabaseReader.close(rdr);
            }
            // The employee insert is logged with emp.empid as its data id and the insert SQL,
            // after empid has been set by either path.
            AuditLog_RecordAction newRecord = new AuditLog_RecordAction(0, null, false,
                emp.empid, null, "employees", 0, cmd.ToString(), NORMETOAdmin.DataType.Employee, NORMETOAdmin.DataViewType.EmployeeEdit,
                NORMETOAdmin.DataActionType.Insert, true, null, null, emp);
            AuditLog_RecordAction.add(newRecord);

            return true;
        }

        /// <summary>
        /// When fpid is 0, inserts a new frame page and reads back its id. Any other fpid updates
        /// the row matching both fpid and acctid. Returns the id, or -1 on failure.
        /// </summary>
        public int createFPD(FramePageData fpd)
        {
            DatabaseReader rdr = null;
            if (fpd.fpid == 0)
            {
                // New rows always start with fpdeleted set to 0. dday holds dispday, and expected
                // holds expectedDate.
                String cmd =
                    new StringBuilder().Append("insert into framepage ")
                    .Append("(acctid,day,xml,dday,status,expected,locid,fpdeleted) values (")
                    .Append(fpd.acctid).Append(',')
                    .Append(validateDate(fpd.day)).Append(',')
                    .Append(validateStr(fpd.xml)).Append(',')
                    .Append(validateDate(fpd.dispday)).Append(',')
                    .Append(validateStr(fpd.status)).Append(',')
                    .Append(validateDate(fpd.expectedDate)).Append(',')
                    .Append(fpd.locid).Append(',')
                    .Append(0).Append(')')
                    .ToString();

                if (SqlHandler.MainDatabaseHandler().runUpdate(cmd, false) != 1)
                    return -1;
                else
                {
                    // The new fpid is the largest one among rows with the same acctid, day, xml
                    // and locid as the insert.
                    String fpcmd = new StringBuilder().Append("select max(fpid) from framepage where acctid=").Append(fpd.acctid).Append(" and day=")
                        .Append(validateDate(fpd.day)).Append(" and xml=").Append(validateStr(fpd.xml)).Append(" and locid=").Append(fpd.locid).ToString();
                    rdr = SqlHandler.MainDatabaseHandler().runQuery(fpcmd);

                    if (rdr == null || !rdr.Read())
                    {
                        DatabaseReader.close(rdr);
                        return -1;
                    }

                    fpd.fpid = rdr.GetInt32(0);
                    rdr.Close();

					AuditLog_RecordAction.add<FramePageData>(fpd.acctid, fpd.fpid, "framepage", 0, cmd, 
					                                         NORMETOAdmin.DataType.FramePageData, NORMETOAdmin.DataViewType.None, 
					                                         NORMETOAdmin.DataActionType.Insert, fpd);

                    return fpd.fpid;
                }
            }
            else
            {
                // The update leaves fpdeleted unchanged. Because it filters on acctid as well as
                // fpid, an fpid that belongs to another account changes no rows.
                String cmd =
                    new StringBuilder().Append("update framepage set ")
                    .Append("xml=").Append(validateStr(fpd.xml))
                    .Append(", day=").Append(validateDate(fpd.day))
                    .Append(", dday=").Append(validateDate(fpd.dispday))
                    .Append(", status=").Append(validateStr(fpd.status))
                    .Append(",expected=").Append(validateDate(fpd.expectedDate))
                    .Append(",locid=").Append(fpd.locid)
                    .Append(" where fpid=").Append(fpd.fpid).Append(" and acctid=").Append(fpd.acctid).ToString();
				// The logging state is read once, so the prior-row read and the audit write below
				// follow the same decision.
				bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
				FramePageData priorData = null;
				if (auditLogIsEnabled)
				{
					// The current row is read into priorData before the update. If it is not
					// found, -1 is returned and the update never runs.
					rdr = SqlHandler.MainDatabaseHandler().runQuery("select acctid, fpid, day, xml, dday, status, expected, locid, fpdeleted from framepage where acctid="
					                                                + fpd.acctid.ToString() + " and fpid=" + fpd.fpid.ToString());
					if (rdr != null && rdr.Read())
					{
						priorData = new FramePageData(rdr.GetInt32(0), rdr.GetInt32(1), getDate(rdr, 2), getString(rdr, 3), getDate(rdr, 4), getString(rdr, 5), getDate(rdr, 6), rdr.GetInt32(7), rdr.GetBoolean(8));
						DatabaseReader.close(rdr);
					}
					else
					{
						DatabaseReader.close(rdr);
						return -1;
					}
				}

                // numRows only decides whether an audit entry is written. fpd.fpid is returned
                // whether or not a row actually changed.
                int numRows = SqlHandler.MainDatabaseHandler().runUpdate(cmd, false);

                if (auditLogIsEnabled && numRows == 1)
                    AuditLog_RecordAction.add<FramePageData>(fpd.acctid, fpd.fpid, "framepage", 0, cmd,
                                                             NORMETOAdmin.DataType.FramePageData, NORMETOAdmin.DataViewType.None,
                                                             NORMETOAdmin.DataActionType.Update, priorData, fpd);

                return fpd.fpid;
            }
        }
        /// <summary>
        /// When cniframeid is 0, inserts a frame and reads back its new id into f.cniframeid.
        /// Otherwise updates the row with that id. Returns whether one row was written and, for
        /// inserts, whether the id was found.
        /// </summary>
        public bool createFrame(Frame f)
        {
            String cmd = null;
            if (f.cniframeid == 0)
            {
                // getQuant(1) gives the quantity in the insert, the update and the read-back, so
                // the lookup matches what was written. UpcNum is appended as a bare number,
                // without validateStr.
                cmd =
                    new StringBuilder().Append("insert into cniframes (")
                    .Append("quantity,upc,xml,frame_is_deleted) values (")
                    .Append(f.getQuant(1)).Append(',')
                    .Append(f.UpcNum).Append(',')
                    .Append(validateStr(f.getXML())).Append(',')
                    .Append(getBool(f.isDeleted))
                    .Append(')')
                    .ToString();
            }
            else
            {
                cmd =
                    new StringBuilder().Append("update cniframes set ")
                    .Append("quantity=").Append(f.getQuant(1))
                    .Append(", upc=").Append(f.UpcNum)
                    .Append(", xml=").Append(validateStr(f.getXML()))
                    .Append(", frame_is_deleted=").Append(getBool(f.isDeleted))
                    .Append(" where cniframeid=").Append(f.cniframeid)
                    .ToString();
            }

            if (SqlHandler.MainDatabaseHandler().runUpdate(cmd, false) == 1)
            {
                if (f.cniframeid == 0)
                {
                    // The new row is found as the largest cniframeid among rows with the same
                    // quantity, upc and xml.
                    DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery("SELECT max(cniframeid) from cniframes where quantity=" + f.getQuant(1).ToString() + " and upc=" + f.UpcNum.ToString() +
                        " and xml=" + validateStr(f.getXML()));
                    if (rdr == null || !rdr.Read())
                    {
                        DatabaseReader.close(rdr);
                        return false;
                    }
                    f.cniframeid = rdr.GetInt32(0);

                    rdr.Close();
                }

                // The update path returns true without reading anything back.
                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Create a new hcfa data structure for exports
        /// </summary>
        /// <returns>true if completed</returns>
        public bool createHCFA_data(HCFA_data hcfa)
        {
            // Any exception on either the insert path or the update path returns false.
            try
            {
                // setXml runs first so that hcfa.xml holds the current content for both the insert
                // and the update.
                hcfa.setXml();
                int acctid = 0; int empid = 0; int locid = 0;
                // acctid, empid and locid come from the invoice only when invoiceid is positive
                // and the invoice row exists. Otherwise they stay 0. They are used only for the
                // audit records and the prior-data object.
                if (hcfa.invoiceid > 0)
				{
					DatabaseReader rdr2 = SqlHandler.MainDatabaseHandler().runQuery("select acctid,empid,locid from invoice where invoiceid=" + hcfa.invoiceid.ToString());
					if (rdr2 != null && rdr2.Read())
					{
						acctid = rdr2.GetInt32(0);
						empid = rdr2.GetInt32(1);
						locid = rdr2.GetInt32(2);
					}
					DatabaseReader.close(rdr2);
				}

                String cmd =
                    new StringBuilder().Append("select invoiceid from hcfa_data where ")
                    .Append("invoiceid=").Append(hcfa.invoiceid).Append(" and insid=").Append(hcfa.insid).ToString();

				int numRows = 0;
				// With no existing row for this invoiceid and insid pair, the method inserts.
				// Otherwise it falls through to the update.
				DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(cmd);
                if (rdr == null || !rdr.Read())
                {
					DatabaseReader.close(rdr);
                    // day is set to the current time on both paths, replacing any value the caller
                    // set.
                    hcfa.day = NORMETOClock.getNow();
                    String cmd1 =
                            new StringBuilder().Append("insert into hcfa_data ")
                            .Append("(invoiceid,insid,day,xml,batch) values (")
                            .Append(hcfa.invoiceid).Append(',')
                            .Append(hcfa.insid).Append(',')
                            .Append(validateDateTime(hcfa.day)).Append(',')
                            .Append(validateStr(hcfa.xml)).Append(',')
                            .Append(getBool(hcfa.batch)).Append(')')
                            .ToString();

                    numRows = SqlHandler.MainDatabaseHandler().runUpdate(cmd1, false);

                    if (numRows == 1)
                    {
						// The insert audit uses invoiceid as its data id and insid as dataId2,
						// mirroring the two-column key.
						AuditLog_RecordAction newRecord = new AuditLog_RecordAction(acctid, null, false,
						                                                            hcfa.invoiceid, null, "hcfa_data", 0, cmd1, NORMETOAdmin.DataType.HcfaData,
						                                                            NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, false, null, null, hcfa);

						newRecord.dataId2 = hcfa.insid;
						AuditLog_RecordAction.add(newRecord);
                    }

                    return numRows == 1;
                }
				DatabaseReader.close(rdr);
				hcfa.day = NORMETOClock.getNow();
				
                String cmd2 =
                new StringBuilder().Append("update hcfa_data set ")
                .Append("xml=").Append(validateStr(hcfa.xml))
                .Append(", day=").Append(validateDateTime(hcfa.day))
                .Append(", batch=").Append(getBool(hcfa.batch))
                .Append(" where invoiceid=").Append(hcfa.invoiceid).Append(" and insid=").Append(hcfa.insid).ToString();

				// Logging state is read once, so the prior read and the audit write below agree.
				bool auditLogIsEnabled = AuditLog_Status.auditLogIsEnabled();
				HCFA_data priorData = null;
				if (auditLogIsEnabled)
				{
					// The row is read again for the audit. If it is gone by now, false is returned
					// and the update is skipped.
					rdr = SqlHandler.MainDatabaseHandler().runQuery("select invoiceid, insid, day, xml, batch from hcfa_data where invoiceid=" + hcfa.invoiceid.ToString()
					                                                + " and insid=" + hcfa.insid.ToString());
					if (rdr != null && rdr.Read())
					{
						// priorData takes empid and locid from the invoice lookup above, not from
						// the hcfa_data row.
						priorData = new HCFA_data(rdr.GetInt32(0), rdr.GetInt32(1), getDate(rdr, 2), rdr.GetString(3), rdr.GetBoolean(4), empid, locid);
						DatabaseReader.close(rdr);
					}
					else
					{
						DatabaseReader.close(rdr);
						return false;
					}
				}

                numRows = SqlHandler.MainDatabaseHandler().runUpdate(cmd2, false);

                if (auditLogIsEnabled && numRows == 1)
                {
					AuditLog_RecordAction newRecord = new AuditLog_RecordAction(acctid, null, false,
					                                                            hcfa.invoiceid, null, "hcfa_data", 0, cmd2, NORMETOAdmin.DataType.HcfaData,
					                                                            NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, false, null, priorData, hcfa);
					newRecord.dataId2 = hcfa.insid;
					AuditLog_RecordAction.add(newRecord);
                }

                return numRows == 1;
            }
            catch (Exception ee)
            {
                return false;
            }
        }

        /// <summary>
        /// Create a print entry for a given batch
        /// </summary>
        /// <param name="hcfap">Print entry to create</param>
        /// <returns>true if completed</returns>
        public bool createHCFA_print(HCFA_print hcfap)
        {
            // The current time is written into hcfap.date and used both in the insert and in the
            // read-back filter, so the read-back can match the inserted row.
            hcfap.date = NORMETOClock.getNow();
            String cmd =
                new StringBuilder().Append("insert into hcfa_print ")
                .Append("(invoiceid, insid, print_num, day, ptype, batchid, notes, acctid, empid) values (")
                .Append(hcfap.invoiceid).Append(',')
				.Append(hcfap.insid).Append(',')
				.Append(hcfap.print_num).Append(',')
				.Append(validateDateTime(hcfap.date)).Append(',')
				.Append((int)hcfap.ptype).Append(',')
				.Append(hcfap.batchid).Append(',')
				.Append(validateStr(hcfap.notes)).Append(',')
				.Append(hcfap.acctid).Append(',')
				.Append(hcfap.empid).Append(')')
				.ToString();

            int numRows = SqlHandler.MainDatabaseHandler().runUpdate(cmd, false);

            if (numRows == 1)
            {
                // Reads the largest print_num among rows with the same invoice, insid, ptype,
                // batch, account and timestamp. The value is not stored on hcfap; it only feeds
                // the audit record.
                DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery("select max(print_num) from hcfa_print where invoiceid=" + hcfap.invoiceid.ToString()
                    + " and insid=" + hcfap.insid.ToString() + " and ptype=" + ((int)hcfap.ptype).ToString()
                    + " and batchid=" + hcfap.batchid.ToString() + " and acctid=" + hcfap.acctid.ToString()
                    + " and day=" + validateDateTime(hcfap.date));
                // If nothing is read back, the audit records 0 as dataId3.
                int num = 0;
                if (rdr != null && rdr.Read())
                    num = rdr.GetInt32(0);
                DatabaseReader.close(rdr);

                // The audit record keys on invoiceid, with insid in dataId2 and the print number
                // in dataId3.
                AuditLog_RecordAction newRecord = new AuditLog_RecordAction(hcfap.acctid, null, false,
                    hcfap.invoiceid, null, "hcfa_print", 0, cmd, NORMETOAdmin.DataType.HcfaPrint,
                    NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Insert, false, null, null, hcfap);
                newRecord.dataId2 = hcfap.insid;
                newRecord.dataId3 = num;
                AuditLog_RecordAction.add(newRecord);
            }

            return numRows == 1;
        }
        /// <summary>
        /// Create a new insurance company
        /// </summary>
        /// <param name="in">Insurance info for new insurance</param>
        /// <returns>id for new entry or 0 for failure</returns>
		public int createIns(Insurance @in)
		{
			// The column list and the value list are built under the same conditions and in the
			// same order. insid appears only when it is positive, and each external id only when
			// it is non-empty. A change to one list must be mirrored in the other.
			StringBuilder cmd = new StringBuilder();
				cmd.Append("insert into insurance (");
			if (@in.insid > 0) cmd.Append("insid,");
			if(!string.IsNullOrEmpty(@in.EclImwInsCompId)) cmd.Append("ecl_imw_ins_comp_id,");
			if(!string.IsNullOrEmpty(@in.EclImwInsPlanId)) cmd.Append("ecl_imw_ins_plan_id,");
			if(!string.IsNullOrEmpty(@in.Mi7InsCompId)) cmd.Append("mi7_ins_comp_id,");
			if(!string.IsNullOrEmpty(@in.Mi7InsPlanId)) cmd.Append("mi7_ins_plan_id,");
			// xml and the HL7 payer type code are always the last two columns.
			cmd.Append("xml,insurance_hl7_payer_type_code) values (");
				if (@in.insid > 0) cmd.Append(@in.insid).Append(",");
				if (!string.IsNullOrEmpty(@in.EclImwInsCompId)) cmd.Append(validateStr(@in.EclImwInsCompId)).Append(",");
				if (!string.IsNullOrEmpty(@in.EclImwInsPlanId)) cmd.Append(validateStr(@in.EclImwInsPlanId)).Append(",");
				if (!string.IsNullOrEmpty(@in.Mi7InsCompId)) cmd.Append(validateStr(@in.Mi7InsCompId)).Append(",");
				if (!string.IsNullOrEmpty(@in.Mi7InsPlanId)) cmd.Append(validateStr(@in.Mi7InsPlanId)).Append(",");
			cmd.Append(validateStr(@in.xml)).Append(",")
				.Append(validateStr(@in.hl7PayerTypeCode)).Append(")");

			int ret = SqlHandler.MainDatabaseHandler().runUpdate(cmd.ToString(), false);
			// Any row count other than 1 returns 0, the failure value.
			if (ret != 1)
			{
				return 0;
			}

			// The new row is found by an equal xml value and payer type code. A null or empty code
			// is matched with IS NULL instead.
			StringBuilder qStr = new StringBuilder().Append("select insid from insurance where xml=").Append(validateStr(@in.xml));
			if (!string.IsNullOrEmpty(@in.hl7PayerTypeCode))
				qStr.Append(" and insurance_hl7_payer_type_code=").Append(validateStr(@in.hl7PayerTypeCode));
			else
				qStr.Append(" and insurance_hl7_payer_type_code IS Null");
			string cmd2 = qStr.ToString();

			DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(cmd2);
			if (rdr == null || !rdr.Read())
			{
				DatabaseReader.close(rdr);
				return 0;
			}
			// The id is taken from the first row read. @in.insid is updated only when that id is
			// positive, and the same value is returned either way.
			int ret2 = rdr.GetInt32(0);
			if (ret2 > 0)
				@in.insid = ret2;
			rdr.Close();
			return ret2;
		}
        /// <summary>
        /// Create a new lab order entry
        /// </summary>
        /// <param name="vendor_code">vendor's lab code</param>
        /// <param name="acctid">patient id for new work</param>
        /// <param name="send_date">date order sent</param>
        /// <param name="return_date">anticipated date of arrival</param>
        public bool createLabOrder(String vendor_code, int acctid, DateTime send_date, DateTime return_date)
        {
            // Any exception while building or running the insert returns false. No id is read
            // back.
            try
            {
                String cmd =
                new StringBuilder().Append("insert into lab_order (")
                .Append("vendor_code,acctid,send,return) values (")
                .Append(validateStr(vendor_code)).Append(',')
                .Append(acctid).Append(',')
                .Append(validateDate(send_date)).Append(',')
                .Append(validateDate(return_date)).Append(')')
                .ToString();
                return SqlHandler.MainDatabaseHandler().runUpdate(cmd, false) == 1;
            }
            catch (Exception ee)
            {
                return false;
            }
        }
        public LetterMod createLetterMod()
        {
            // The next letter number is one above the current maximum. num stays 0 if no row is
            // read or GetInt32 throws.
            String cmd = "select max(letternum) from post_letter";
            DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(cmd);
            int num = 0;
            if (rdr != null && rdr.Read())
            {
                try
                {
                    num = rdr.GetInt32(0) + 1;
                }
                catch (Exception ee) { }
            }
            DatabaseReader.close(rdr);

            // Inserts five rows in one statement, all with letternum num and with types 0 to 4.
            // Types 0 to 3 get empty xml, and type 4 holds the default name.
            String cmd2 =
                new StringBuilder().Append("insert into post_letter ")
                .Append("(letternum, type,xml) values (")
                .Append(num).Append(",0,''), (")
                .Append(num).Append(",1,''), (")
                .Append(num).Append(",2,''), (")
                .Append(num).Append(",3,''), (")
                .Append(num).Append(",4,'Letter Name')")
                .ToString();

            // The row count is not checked, so a LetterMod with the default name and num is
            // returned even if the insert fails.
            SqlHandler.MainDatabaseHandler().runUpdate(cmd2, false);
            return new LetterMod("Letter Name", num);
        }
        public int updateLink(int temp, int temp2)
        {
            // Moves every patient whose family_id equals temp2 into family temp, and returns the
            // affected row count as given by runUpdate.
            String cmd =
                    new StringBuilder().Append("update patients set ")
                    .Append("family_id=").Append(temp)
                    .Append(" where family_id=").Append(temp2).ToString();

            return SqlHandler.MainDatabaseHandler().runUpdate(cmd, false);
        }

        public int createLink(int acctid, int acctid2)
        {
            // Finds the highest family_id currently in use. If the query returns no row, the
            // method returns 0 and changes nothing.
            String lastCmd = "select family_id from patients order by family_id desc limit 1";

            DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(lastCmd);
            if (rdr == null || !rdr.Read())
            {
                DatabaseReader.close(rdr);
                return 0;
            }
            int temp = rdr.GetInt32(0);
            rdr.Close();
            // The new family id is one above the highest, so a highest value of 41 gives family
            // 42.
            temp++;

			AuditLog_RecordAction.AddWrapper w1 = null;
            // getPatient requires the out argument. The second call overwrites w1.
            Patient pat = getPatient(acctid,out w1);
            Patient priorPat = null;
            if (pat != null)
            {
                // The copy gets the new family_id while pat keeps its loaded value, and both
                // objects are handed to the audit record.
                priorPat = NORMETOObject.MakeCopy<Patient>(pat, true, true);
                priorPat.family_id = temp;
            }
            Patient pat2 = getPatient(acctid2,out w1);
            Patient priorPat2 = null;
            if (pat2 != null)
            {
                priorPat2 = NORMETOObject.MakeCopy<Patient>(pat2, true, true);
                priorPat2.family_id = temp;
            }

            // Only when neither account loads does the method return 0 before updating. If just
            // one loads, the update still targets both acctid values.
            if (pat == null && pat2 == null)
                return 0;

            String cmd =
                    new StringBuilder().Append("update patients set ")
                    .Append("family_id=").Append(temp)
                    .Append(" where acctid=").Append(acctid)
                    .Append(" or acctid=").Append(acctid2).ToString();

            // numRows can be 1 or 2. Any positive count logs one audit entry for each patient that
            // loaded.
            int numRows = SqlHandler.MainDatabaseHandler().runUpdate(cmd, false);
            if (numRows > 0)
            {
				if (pat != null)
					AuditLog_RecordAction.add<Patient>(pat.acctid, null, "patients", 0, cmd, NORMETOAdmin.DataType.Patient,
					                                   NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, pat, priorPat);

				if (pat2 != null)
					AuditLog_RecordAction.add<Patient>(pat2.acctid, null, "patients", 0, cmd, NORMETOAdmin.DataType.Patient,
					                                   NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.Update, pat2, priorPat2);
            }
            else if (numRows == 0)
                return 0;

            // Returns the new family id shared by the linked accounts.
            return temp;
        }
        /// <summary>
        /// Create a new machine specification
        /// </summary>
        /// <param name="man">Machine to create</param>
        /// <returns>true if completed</returns>
        public bool createMachine(Machine man)
        {
            // Every field except data is written inline into the SQL. macid and type are appended
            // as numbers, and the trailing ? receives man.data through runSaveFile.
            String cmd =
                new StringBuilder().Append("insert into machines (")
                .Append("macid,man,name,version,status,notes,type,xml,helpfile,data) values (")
                .Append(man.macid).Append(',')
                .Append(validateStr(man.man)).Append(',')
                .Append(validateStr(man.name)).Append(',')
                .Append(validateStr(man.version)).Append(',')
                .Append(validateStr(man.status)).Append(',')
                .Append(validateStr(man.notes)).Append(',')
                .Append(man.type).Append(',')
                .Append(validateStr(man.xml)).Append(',')
                .Append(validateStr(man.helpfile)).Append(",?)")
                .ToString();

            return SqlHandler.MainDatabaseHandler().runSaveFile(cmd, man.data) == 1;
        }

        public bool saveAdminFile(int type, byte[] data)
        {
            // datet is set by the database's now(), and the bytes are bound to the ? placeholder.
            String cmd =
                new StringBuilder().Append("insert into admin_file (type, datet, data) values (")
                .Append(type).Append(",now()")
                .Append(",?)").ToString();

            return SqlHandler.MainDatabaseHandler().runSaveFile(cmd, data) == 1;
        }

        public File getAdminFile(int fid)
        {
            File file = null;

            // select * is read by position: column 0 as the id, column 2 as the date and column 3
            // as the blob.
            string cmd =
                new StringBuilder().Append("select * from admin_file where fid = ")
                .Append(fid).ToString();

            DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(cmd);
            if (rdr != null && rdr.Read())
            {
                // If several rows were returned, each one replaces the previous, so the last is
                // kept. null is returned when there is no row.
                do
                {
                    // Only the id, date and data are filled in. The other File fields are set to 0
                    // or to empty strings.
                    file = new File(rdr.GetInt32(0), 0, 0, 0, string.Empty, string.Empty, getDate(rdr, 2), string.Empty);
                    file.data = getBlob(rdr, 3);

                } while (rdr.Read());
            }
            DatabaseReader.close(rdr);

            return file;
        }

        public bool updateAdminFile(int fid, byte[] data)
        {
            // Replaces the bytes and resets datet to now() for the row with this fid. Success
            // means one row changed.
            String cmd =
                new StringBuilder().Append("update admin_file set datet = ")
                .Append("now() , data = ").Append("?")
                .Append(" where fid = ")
                .Append(fid).ToString();

            return SqlHandler.MainDatabaseHandler().runSaveFile(cmd, data) == 1;
        }

        public bool removeAdminFile(int fid)
        {
            // Hides the file by setting status to 0 without deleting the row. getAdminFiles
            // returns only rows whose status is above 0.
            String cmd =
                new StringBuilder().Append("update admin_file set status = 0")
                .Append(" where fid = ")
                .Append(fid).ToString();

            return SqlHandler.MainDatabaseHandler().runSaveFile(cmd, null) == 1;
        }

        public File[] getAdminFiles(int type, DateTime? start, DateTime? end)
        {
            List<File> files = new List<File>();

            string cmd =
                new StringBuilder().Append("select fid, datet, data from admin_file where status > 0 and type = ")
                .Append(type).ToString();
            // Each bound is inclusive and is added only when given. For example, start alone gives
            // datet >= start with no upper limit.
            if (start != null)
                cmd += " AND datet >= " + validateDateTime(start);
            if (end != null)
                cmd += " AND datet <= " + validateDateTime(end);

            DatabaseReader rdr = SqlHandler.MainDatabaseHandler().runQuery(cmd);

            if (rdr != null && rdr.Read())
            {
                do
                {
                    File file = new File(rdr.GetInt32(0), 0, 0, 0, string.Empty, string.Empty, getDate(rdr, 1), string.Empty);
                    file.data = getBlob(rdr, 2);

                    files.Add(file);

                } while (rdr.Read());
            }
            DatabaseReader.close(rdr);

            // An empty array is returned when nothing matches.
            return files.ToArray();
        }

        public bool updateSIGFile(int fid, byte[] data)
        {
            // Replaces the bytes for this fid and resets datet to now().
            String cmd =
                new StringBuilder().Append("update sig_file set datet = ")
                .Append("now() , data = ").Append("?")
                .Append(" where fid = ")
                .Append(fid).ToString();

            return SqlHandler.MainDatabaseHandler().runSaveFile(cmd, data) == 1;
        }

        public bool removeSIGFile(int fid)
        {
            // Unlike removeAdminFile, this deletes the sig_file row outright. runSaveFile is given
            // no bytes because the SQL has no placeholder.
            String cmd =
                new StringBuilder().Append("delete from sig_file where fid = ")
                .Append(fid).ToString();

            return SqlHandler.MainDatabaseHandler().runSaveFile(cmd, null) == 1;
        }

        public bool saveSIGFile(string form, byte[] data)
        {
            // Stores the bytes under the given form value, and the database sets datet with now().
            String cmd =
                new StringBuilder().Append("insert into sig_file (form, datet, data) values (")
                .Append(validateStr(form)).Append(", now()")
                .Append(", ?)").ToString();

            return SqlHandler.MainDatabaseHandler().runSaveFile(cmd, data) == 1;
        }
    }
}
