/*
 * Builds the MySQL statements that write, upsert and look up the program's records, and formats
 * values as SQL literals for them. Each writer builds its statement by concatenation. Every string
 * goes through validateStr, so null becomes the bare word null and text becomes a quoted,
 * backslash-escaped literal. Dates go through CDate.validateDate or the local validateDate and
 * validateDateTime. Statements go to runUpdate, whose affected-row count decides success (usually
 * exactly one row), to runSaveFile when a "?" placeholder takes a byte array, or to runQuery when
 * an existing row or a new key must be read back first.
 */
using NORMETO.CDate;
using normeto.libs;
using Libraries1;
using MySql.Data.MySqlClient;
using System;
using System.Text;

namespace normeto.libs
{
	public partial class DataBean
	{
		/// <summary>
		/// Updates the bill stored under old_billid, which may differ from bill.billid, so the key
		/// itself can change. When old_billid is null or getBill finds no such bill, the bill is
		/// created through createBill instead. The update path returns true only when exactly one
		/// row changed.
		/// </summary>
		public virtual bool updateBill(Billing bill, string old_billid)
		{
			int num;
			bool result;
			if (old_billid != null && this.getBill(old_billid) != null)
			{
				// Each boolean flag becomes a ", column=0" or ", column=1" fragment for the
				// statement below; for example, bill.tax true gives ", taxable=1".
				string text = ", taxable=0";
				if (bill.tax)
				{
					text = ", taxable=1";
				}
				string text2 = ", rslip=0";
				string text3;
				if (bill.rslip)
				{
					text3 = ", rslip=1";
				}
				else
				{
					text3 = text2;
				}
				// text2 is reused here: its rslip default was already copied into text3, so from
				// now on it holds the optician fragment.
				text2 = ", optician=0";
				if (bill.optician)
				{
					text2 = ", optician=1";
				}
				string text4 = ", full_exam=0";
				if (bill.full_exam)
				{
					text4 = ", full_exam=1";
				}
				string text5 = ", frame=0";
				if (bill.frame)
				{
					text5 = ", frame=1";
				}
				string text6 = ", misc=0";
				if (bill.misc)
				{
					text6 = ", misc=1";
				}
				string text7 = ", modifiers=0";
				if (bill.modifiers)
				{
					text7 = ", modifiers=1";
				}
				// group and t_type are written as their integer values and time as it stands; the
				// where clause matches old_billid, not the new billid.
				string cmd = new StringBuilder().Append("update billing set billid=").Append(validateStr(bill.billid)).Append(",t_group=").Append((int)bill.group).Append(", procid=").Append(validateStr(bill.procid)).Append(",descr=").Append(validateStr(bill.description)).Append(", t_type=").Append((int)bill.t_type).Append(", time=").Append(bill.time).Append(text).Append(text3).Append(text6).Append(text7).Append(", xml=").Append(validateStr(bill.feexml)).Append(text2).Append(text4).Append(text5).Append(",place=").Append(validateStr(bill.place)).Append(", type=").Append(validateStr(bill.types)).Append(",diags=").Append(validateStr(bill.diags)).Append(",footer=").Append(validateStr(bill.footer)).Append(" where billid=").Append(validateStr(old_billid)).ToString();
				num = this.runUpdate(cmd);
				result = (num == 1);
			}
			else
			{
				result = this.createBill(bill);
			}
			return result;
		}

		public virtual bool updateCom(Comment com)
		{
			// The row is matched by both acctid and commentid.
			string cmd = new StringBuilder().Append("update comments set comment=").Append(validateStr(com.text)).Append(", type=").Append(this.validateStr(com.type)).Append(",xml=").Append(validateStr(com.xml)).Append(" where acctid=").Append(com.acctid).Append(" and commentid=").Append(com.comid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Rewrites the company settings with no where clause, so every row in company is set. A
		/// nonzero row count counts as success, and any exception gives false.
		/// </summary>
		public virtual bool updateComp(Company comp)
		{
			try
			{
				// The text ends with ",logo=", so one of the two branches below must finish it
				// before it runs: the word null, or a "?" that runSaveFile binds to the logo
				// bytes.
				string text = new StringBuilder().Append("update company set comp_name=").Append(validateStr(comp.name)).Append(", address=").Append(validateStr(comp.address)).Append(", phone=").Append(validateStr(comp.phone)).Append(", password=").Append(validateStr(comp.password)).Append(", taxid=").Append(validateStr(comp.taxid)).Append(", medgroup=").Append(validateStr(comp.medgroup)).Append(", mpassword=").Append(validateStr(comp.mpassword)).Append(",over_disc=").Append(comp.over_disc).Append(",stax2=").Append(comp.stax).Append(",regemp=").Append(validateStr(comp.regEmp)).Append(",limemp=").Append(validateStr(comp.limitedEmp)).Append(",mastemp=").Append(validateStr(comp.mastEmp)).Append(",log=").Append(comp.user_logging).Append(",security=").Append(comp.security_access).Append(",hcfa_zero=").Append(this.getBool(comp.hcfa_form_zero)).Append(",xml=").Append(validateStr(comp.getXML())).Append(",logo=").ToString();
				bool result;
				if (comp.logo == null)
				{
					text = new StringBuilder().Append(text).Append("null").ToString();
					result = (this.runUpdate(text) != 0);
				}
				else
				{
					text = new StringBuilder().Append(text).Append("?").ToString();
					result = (this.runSaveFile(text, comp.logo) != 0);
				}
				return result;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public virtual bool updateContOrder(ContactOrder co)
		{
			// Dates go through CDate.validateDate; the row is matched by acctid and by orderid
			// taken from co.fpid.
			string cmd = new StringBuilder().Append("update contorders set orderdt=").Append(CDate.validateDate(co.orderDt)).Append(", duedt=").Append(CDate.validateDate(co.dueDt)).Append(", xml=").Append(validateStr(co.xml)).Append(", status=").Append(validateStr(co.status)).Append(" where acctid=").Append(co.acctid).Append(" and orderid=").Append(co.fpid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Sets gartelixid on every cpmupdates row, and returns true only when exactly one row
		/// changed.
		/// </summary>
		public virtual bool updateCPMID(int num)
		{
			string cmd = new StringBuilder().Append("update cpmupdates set gartelixid=").Append(num).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Writes the two sharing flags as getBool values plus the text fields into cpmupdates,
		/// again without a where clause; true only when exactly one row changed.
		/// </summary>
		public virtual bool updateRALNEDORUpdates(RALNEDORUpdates ralnedor)
		{
			string cmd = new StringBuilder().Append("update cpmupdates set sharemr=").Append(this.getBool(ralnedor.sharemr)).Append(", sharepl=").Append(this.getBool(ralnedor.sharepl)).Append(",cversion=").Append(validateStr(ralnedor.cversion)).Append(",share_notes=").Append(validateStr(ralnedor.share_notes)).ToString();
			return this.runUpdate(cmd) == 1;
		}

		public virtual bool updateDiagCode(DiagCode dc)
		{
			// search and rslip are written through getBool; the row is matched by the quoted code.
			string cmd = new StringBuilder().Append("update diag_code set diag=").Append(validateStr(dc.diag)).Append(",search=").Append(this.getBool(dc.search)).Append(" ,rslip=").Append(this.getBool(dc.rslip)).Append(",xml=").Append(validateStr(dc.xml)).Append(" where code=").Append(validateStr(dc.code)).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Upserts by manid: a select decides between update and insert. Any exception gives false.
		/// </summary>
		public virtual bool updateDvi(Dvi dvi)
		{
			try
			{
				string cmd = new StringBuilder().Append("select manid from dvi where manid=").Append(dvi.manid).ToString();
				MySqlDataReader mySqlDataReader = this.runQuery(cmd);
				if (mySqlDataReader != null && mySqlDataReader.Read())
				{
					// The reader is closed on both branches before the next statement is run.
					mySqlDataReader.Close();
					string text = new StringBuilder().Append("update dvi set xml =").Append(validateStr(dvi.xml)).Append(" where manid=").Append(dvi.manid).ToString();
					return this.runUpdate(text) == 1;
				}
				this.close(mySqlDataReader);
				string text2 = new StringBuilder().Append("insert into dvi (manid,xml) values (").Append(dvi.manid).Append(',').Append(validateStr(dvi.xml)).Append(')').ToString();
				return this.runUpdate(text2) == 1;
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Has no where clause, so every email row is set; any positive row count is success.
		/// </summary>
		public virtual bool updateEmailSettings(Email em)
		{
			string cmd = new StringBuilder().Append("update email set server=").Append(validateStr(em.server)).Append(", auth=").Append(this.getBool(em.auth)).Append(", username=").Append(validateStr(em.username)).Append(", password=").Append(validateStr(em.password)).ToString();
			return this.runUpdate(cmd) > 0;
		}

		public virtual bool updateEmp(Employee emp)
		{
			// The whole employee is stored as the XML from writeXML, alongside the active flag,
			// and last_updated takes the server's now().
			string cmd = new StringBuilder().Append("update employees set xml=").Append(validateStr(emp.writeXML())).Append(",active=").Append(this.getBool(emp.active)).Append(",last_updated=now() where empid=").Append(emp.empid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Stores one day's schedule for an employee. It updates when getEmpSched returns a row
		/// whose day matches sched.day by string form, and inserts otherwise. If getEmpSched
		/// returns null, reading its day throws, which is caught and gives false.
		/// </summary>
		public virtual bool updateES(EmpSched sched)
		{
			try
			{
				string text = "";
				EmpSched empSched = this.getEmpSched(sched.day, sched.empid);
				// Both days must have values. A sched with no day, or a stored row with no day,
				// always takes the insert branch.
				if (sched.day.HasValue && empSched.day.HasValue && string.Equals(new StringBuilder().Append(sched.day).Append("").ToString(), new StringBuilder().Append(empSched.day).Append("").ToString()))
				{
					// The day is written quoted in its default string form, not through
					// validateDate.
					text = new StringBuilder().Append("update empsched set xml =").Append(validateStr(sched.writeXML())).Append(" where empid=").Append(sched.empid).Append(" and day='").Append(sched.day).Append("'").ToString();
				}
				else
				{
					text = new StringBuilder().Append("insert into empsched (empid, day, xml) values (").Append(sched.empid).Append(",'").Append(sched.day).Append("',").Append(validateStr(sched.writeXML())).Append(")").ToString();
				}
				return this.runUpdate(text) == 1;
			}
			catch (Exception)
			{
			}
			return false;
		}

		public virtual bool updateFrameQuant(long upc, int quant)
		{
			// Sets the stock quantity of the cniframes row with this UPC; true only when exactly
			// one row changed.
			string cmd = new StringBuilder().Append("update cniframes set quantity=").Append(quant).Append(" where upc=").Append(upc).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Acts as an upsert. It tries the update first and inserts a new row when the update does
		/// not change exactly one row, for example when no row has this fid.
		/// </summary>
		public virtual bool updateINIFile(int fid, int version, string data)
		{
			string cmd = new StringBuilder().Append("update ini_files set version=").Append(version).Append(", datet=now(), data=").Append(validateStr(data)).Append(" where fid=").Append(fid).ToString();
			bool result;
			if (this.runUpdate(cmd) == 1)
			{
				result = true;
			}
			else
			{
				cmd = new StringBuilder().Append("insert into ini_files (fid,version,datet,data) values (").Append(fid).Append(",").Append(version).Append(",now(),").Append(validateStr(data)).Append(")").ToString();
				result = (this.runUpdate(cmd) == 1);
			}
			return result;
		}

		public virtual bool updateIns(Insurance @in)
		{
			string cmd = new StringBuilder().Append("update insurance set xml=").Append(validateStr(@in.xml)).Append(" where insid=").Append(@in.insid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Advances a single version counter. When insightpm has no row it inserts 0; otherwise it
		/// writes the first row's value plus one, so 4 becomes 5.
		/// </summary>
		public virtual bool updateInsightVersion()
		{
			string cmd = "select version from insightpm";
			MySqlDataReader mySqlDataReader = this.runQuery(cmd);
			bool result;
			if (mySqlDataReader == null || !mySqlDataReader.Read())
			{
				this.close(mySqlDataReader);
				result = (this.runUpdate("insert into insightpm (version) values (0)") == 1);
			}
			else
			{
				int @int = mySqlDataReader.GetInt32(0);
				mySqlDataReader.Close();
				result = (this.runUpdate(new StringBuilder().Append("update insightpm set version=").Append(@int + 1).ToString()) == 1);
			}
			return result;
		}

		/// <summary>
		/// Saves an invoice and returns its id. An invoice of 0 is inserted and any other is
		/// updated. It returns -1 when the statement does not change exactly one row or when the
		/// new id cannot be read back.
		/// </summary>
		public virtual int updateInv(Invoice @in)
		{
			// A null xml would be written as SQL null, and the "xml=" comparison in the read-back
			// below could never match it, so it becomes an empty string first.
			if (@in.xml == null)
			{
				@in.xml = "";
			}
			string cmd;
			if (@in.invoice == 0)
			{
				cmd = new StringBuilder().Append("insert into invoice (acctid, day, void_day, pat_bal, ins_bal,xml, empid) values (").Append(@in.acctid).Append(",").Append(CDate.validateDate(@in.date)).Append(",").Append(CDate.validateDate(@in.void_date)).Append(",").Append(@in.pat_balance).Append(",").Append(@in.ins_balance).Append(",").Append(validateStr(@in.xml)).Append(",").Append(@in.empid).Append(")").ToString();
			}
			else
			{
				cmd = new StringBuilder().Append("update invoice set day=").Append(CDate.validateDate(@in.date)).Append(", void_day=").Append(CDate.validateDate(@in.void_date)).Append(", pat_bal=").Append(@in.pat_balance).Append(", ins_bal=").Append(@in.ins_balance).Append(", xml=").Append(validateStr(@in.xml)).Append(", empid=").Append(@in.empid).Append(" where invoiceid=").Append(@in.invoice).ToString();
			}
			int result;
			if (this.runUpdate(cmd) != 1)
			{
				result = -1;
			}
			else if (@in.invoice != 0)
			{
				result = @in.invoice;
			}
			else
			{
				// The new id is taken as the largest invoiceid whose acctid, day, both balances
				// and xml equal the values just inserted; void_day and empid are not compared.
				string cmd2 = new StringBuilder().Append("select max(invoiceid) from invoice where acctid=").Append(@in.acctid).Append(" and day=").Append(CDate.validateDate(@in.date)).Append("  and pat_bal =").Append(@in.pat_balance).Append(" and ins_bal=").Append(@in.ins_balance).Append(" and xml=").Append(validateStr(@in.xml)).ToString();
				MySqlDataReader mySqlDataReader = this.runQuery(cmd2);
				if (mySqlDataReader == null || !mySqlDataReader.Read())
				{
					this.close(mySqlDataReader);
					result = -1;
				}
				else
				{
					int @int = mySqlDataReader.GetInt32(0);
					mySqlDataReader.Close();
					result = @int;
				}
			}
			return result;
		}

		public virtual bool updateInvoiceView(Invoice_View iv)
		{
			// Has no where clause, so every invoice_view row is set; any positive count is
			// success.
			string cmd = new StringBuilder().Append("update invoice_view set left_box=").Append(validateStr(iv.left_box)).Append(",right_box=").Append(validateStr(iv.right_box)).Append(",footer=").Append(validateStr(iv.footer)).Append(",header=").Append(validateStr(iv.header)).Append(",xml=").Append(validateStr(iv.getXML())).ToString();
			return this.runUpdate(cmd) > 0;
		}

		/// <summary>
		/// Moves every patient whose family_id is temp2 into family temp, and returns the number of
		/// rows changed, which may be zero.
		/// </summary>
		public virtual int updateLink(int temp, int temp2)
		{
			string cmd = new StringBuilder().Append("update patients set family_id=").Append(temp).Append(" where family_id=").Append(temp2).ToString();
			return this.runUpdate(cmd);
		}

		/// <summary>
		/// Writes the name, address, phone, ssn, birthday, xml, recall_type and eppointid columns
		/// for the patient found by getAcctid(). last_update is stamped only when pat.updated is
		/// set. Any exception gives false.
		/// </summary>
		public virtual bool updatePat(Patient pat)
		{
			bool result;
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("update patients set ");
				stringBuilder.Append(new StringBuilder().Append("family_id=").Append(pat.family_id).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_last_name=").Append(validateStr(pat.patient_last_name)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_first_name=").Append(validateStr(pat.patient_first_name)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_middle_name=").Append(validateStr(pat.patient_middle_name)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_address1=").Append(validateStr(pat.patient_address1)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_address2=").Append(validateStr(pat.patient_address2)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_city=").Append(validateStr(pat.patient_city)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_state=").Append(validateStr(pat.patient_state)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_zip=").Append(validateStr(pat.patient_zip)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_sex=").Append(this.validateStr(pat.patient_sex)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_suffix=").Append(validateStr(pat.patient_suffix)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_title=").Append(validateStr(pat.patient_title)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_home_phone=").Append(validateStr(pat.patient_home_phone)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_work_phone=").Append(validateStr(pat.patient_work_phone)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_nickname=").Append(validateStr(pat.patient_nickname)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("ssn=").Append(validateStr(pat.ssn)).Append(",").ToString());
				// The birthday fragment has no trailing comma, so every fragment after it starts
				// with ", ".
				stringBuilder.Append(new StringBuilder().Append("birthday=").Append(CDate.validateDate(pat.birthday)).ToString());
				stringBuilder.Append(new StringBuilder().Append(", xml=").Append(validateStr(pat.xml)).ToString());
				stringBuilder.Append(new StringBuilder().Append(", recall_type=").Append(pat.recall_type).ToString());
				stringBuilder.Append(new StringBuilder().Append(", eppointid=").Append(pat.eppointid).ToString());
				if (pat.updated)
				{
					stringBuilder.Append(", last_update=now()");
				}
				stringBuilder.Append(new StringBuilder().Append(" where acctid=").Append(pat.getAcctid()).ToString());
				result = (this.runUpdate(stringBuilder.ToString()) == 1);
				return result;
			}
			catch (Exception)
			{
			}
			result = false;
			return result;
		}

		/// <summary>
		/// Sets both balances for one account. When payment is true, it also reads that patient's
		/// xml, rewrites tag "O" through CNIcomponent.updateXML and saves the new xml in the same
		/// statement. It returns false when that patient row cannot be read.
		/// </summary>
		public virtual bool updatePatBalance(int acctid, long balance, long ins_balance, bool payment)
		{
			string text = new StringBuilder().Append("update patients set balance=").Append(balance).Append(",ins_balance=").Append(ins_balance).ToString();
			if (payment)
			{
				string cmd = new StringBuilder().Append("select xml from patients where acctid=").Append(acctid).ToString();
				MySqlDataReader mySqlDataReader = this.runQuery(cmd);
				if (mySqlDataReader == null || !mySqlDataReader.Read())
				{
					this.close(mySqlDataReader);
					return false;
				}
				string @string = mySqlDataReader.GetString(0);
				// The reader is closed once its xml string has been taken out, before the update
				// runs.
				mySqlDataReader.Close();
				string xML = @string;
				string tag = "O";
				DateTime now = DateTime.Now;
				now = new DateTime((long)now.Millisecond);
				@string = CNIcomponent.updateXML(xML, tag, now.ToString());
				text = new StringBuilder().Append(text).Append(",xml=").Append(validateStr(@string)).ToString();
			}
			// The where clause is appended last so that the optional xml assignment stays inside
			// the set list.
			text = new StringBuilder().Append(text).Append(" where acctid=").Append(acctid).ToString();
			return this.runUpdate(text) == 1;
		}

		public virtual bool updatePatFileDesc(int fid, int table, string text)
		{
			// Changes the description of the pat_file row matched by tbl and fid; any nonzero
			// count is success.
			return this.runUpdate(new StringBuilder().Append("update pat_file set description=").Append(validateStr(text)).Append(" where tbl=").Append(table).Append(" and fid=").Append(fid).ToString()) != 0;
		}

		public virtual bool updatePatientEppointId(int acctid, int eppointid)
		{
			// Links the patient to an eppointid; true only when exactly one row changed.
			string cmd = new StringBuilder().Append("update patients set eppointid=").Append(eppointid).Append(" where acctid=").Append(acctid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Runs the same statement as updatePat, except that an updated patient also gets
		/// ws_updated stamped with now().
		/// </summary>
		public virtual bool updatePatWS(Patient pat)
		{
			bool result;
			try
			{
				StringBuilder stringBuilder = new StringBuilder();
				stringBuilder.Append("update patients set ");
				stringBuilder.Append(new StringBuilder().Append("family_id=").Append(pat.family_id).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_last_name=").Append(validateStr(pat.patient_last_name)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_first_name=").Append(validateStr(pat.patient_first_name)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_middle_name=").Append(validateStr(pat.patient_middle_name)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_address1=").Append(validateStr(pat.patient_address1)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_address2=").Append(validateStr(pat.patient_address2)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_city=").Append(validateStr(pat.patient_city)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_state=").Append(validateStr(pat.patient_state)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_zip=").Append(validateStr(pat.patient_zip)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_sex=").Append(this.validateStr(pat.patient_sex)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_suffix=").Append(validateStr(pat.patient_suffix)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_title=").Append(validateStr(pat.patient_title)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_home_phone=").Append(validateStr(pat.patient_home_phone)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_work_phone=").Append(validateStr(pat.patient_work_phone)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("patient_nickname=").Append(validateStr(pat.patient_nickname)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("ssn=").Append(validateStr(pat.ssn)).Append(",").ToString());
				stringBuilder.Append(new StringBuilder().Append("birthday=").Append(CDate.validateDate(pat.birthday)).ToString());
				stringBuilder.Append(new StringBuilder().Append(", xml=").Append(validateStr(pat.xml)).ToString());
				stringBuilder.Append(new StringBuilder().Append(", recall_type=").Append(pat.recall_type).ToString());
				stringBuilder.Append(new StringBuilder().Append(", eppointid=").Append(pat.eppointid).ToString());
				if (pat.updated)
				{
					stringBuilder.Append(", last_update=now(), ws_updated=now()");
				}
				stringBuilder.Append(new StringBuilder().Append(" where acctid=").Append(pat.getAcctid()).ToString());
				result = (this.runUpdate(stringBuilder.ToString()) == 1);
				return result;
			}
			catch (Exception)
			{
			}
			result = false;
			return result;
		}

		/// <summary>
		/// Saves the reminder with this remid. Its day is always reset to the current date, not
		/// taken from rem. signoff is written as its string form in quotes. Any exception gives
		/// false.
		/// </summary>
		public virtual bool updateRem(Reminder rem)
		{
			try
			{
				string cmd = new StringBuilder().Append("update reminders set day=").Append(CDate.validateDate(DateTime.Now)).Append(", text=").Append(validateStr(rem.text)).Append(", ").Append("signoff =").Append(validateStr(new StringBuilder().Append(rem.signoff).ToString())).Append(", soempid=").Append(rem.soempid).Append(",recid=").Append(rem.recid).Append(" where remid=").Append(rem.remid).ToString();
				return this.runUpdate(cmd) == 1;
			}
			catch (Exception)
			{
			}
			return false;
		}

		/// <summary>
		/// Saves a report and returns it with its id. A repid of 0 is inserted, and the largest
		/// repid with the same name and xml is read back into r.repid. It returns null when the
		/// insert or that read-back fails.
		/// </summary>
		public virtual Report updateReport(Report r)
		{
			Report result;
			if (r.repid == 0)
			{
				string cmd = new StringBuilder().Append("insert into reports (name,xml) values (").Append(validateStr(r.name)).Append(',').Append(validateStr(r.xml)).Append(')').ToString();
				if (this.runUpdate(cmd) != 1)
				{
					result = null;
				}
				else
				{
					string cmd2 = new StringBuilder().Append("select max(repid) from reports where name=").Append(validateStr(r.name)).Append(" and xml=").Append(validateStr(r.xml)).ToString();
					MySqlDataReader mySqlDataReader = this.runQuery(cmd2);
					if (mySqlDataReader == null || !mySqlDataReader.Read())
					{
						this.close(mySqlDataReader);
						result = null;
					}
					else
					{
						r.repid = mySqlDataReader.GetInt32(0);
						mySqlDataReader.Close();
						result = r;
					}
				}
			}
			else
			{
				string cmd3 = new StringBuilder().Append("update reports set xml=").Append(validateStr(r.xml)).Append(",name=").Append(validateStr(r.name)).Append(" where repid=").Append(r.repid).ToString();
				// An existing report is updated and returned without checking the row count.
				this.runUpdate(cmd3);
				result = r;
			}
			return result;
		}

		public virtual bool updateRslip(Rslip rs)
		{
			// rs.active is written to the open column; the row is matched by acctid and by rslipid
			// taken from rs.rslip.
			string cmd = new StringBuilder().Append("update rslip set bill_codes=").Append(validateStr(rs.bill_codes)).Append(",diag_codes=").Append(validateStr(rs.diag_codes)).Append(",notes=").Append(validateStr(rs.notes)).Append(",open=").Append(this.getBool(rs.active)).Append(",invoiceid=").Append(rs.invoiceid).Append(",day=").Append(CDate.validateDate(rs.day)).Append(",empid=").Append(rs.empid).Append(",optiid=").Append(rs.optiid).Append(" where acctid=").Append(rs.acctid).Append(" and rslipid=").Append(rs.rslip).ToString();
			return this.runUpdate(cmd) == 1;
		}

		public virtual bool updateScheduleEppointId(int schedid, int eppointid)
		{
			// Links the appointment with this schedid to an eppointid; true only when exactly one
			// row changed.
			string cmd = new StringBuilder().Append("update appts set eppointid=").Append(eppointid).Append(" where schedid=").Append(schedid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		public virtual bool updateTrans(Trans t)
		{
			// The row is matched by transid and invoiceid together, so a transid alone does not
			// identify it.
			string cmd = new StringBuilder().Append("update trans_data set type=").Append(t.type).Append(",pat_bal=").Append(t.pat_bal).Append(",ins_bal=").Append(t.ins_bal).Append(",insid=").Append(t.insid).Append(",optiid=").Append(t.optiid).Append(",xml=").Append(validateStr(t.xml)).Append(",bc=").Append(validateStr(t.bc)).Append(" where transid=").Append(t.transid).Append(" and invoiceid=").Append(t.invoiceid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		public virtual bool updateTransP(TransP p)
		{
			// The row is matched by transid and invoiceid together, as in updateTrans, and the day
			// goes through CDate.validateDate.
			string cmd = new StringBuilder().Append("update trans_pay set day=").Append(CDate.validateDate(p.day)).Append(", pat_bal=").Append(p.pat_bal).Append(", ins_bal=").Append(p.ins_bal).Append(", type=").Append(p.type).Append(", xml=").Append(validateStr(p.xml)).Append(" where transid=").Append(p.transid).Append(" and invoiceid=").Append(p.invoiceid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		public virtual bool updateWebLink(webLink wl)
		{
			// Has no where clause, so every eppointment row takes the XML from getXML; any
			// positive count is success.
			string cmd = new StringBuilder().Append("update eppointment set xml=").Append(validateStr(wl.getXML())).ToString();
			return this.runUpdate(cmd) > 0;
		}

		public virtual bool updateWebLinkLU(DateTime time)
		{
			// Sets last_updated on every eppointment row; a DateTime.MinValue time writes null.
			string cmd = new StringBuilder().Append("update eppointment set last_updated=").Append(this.validateDateTime(time)).ToString();
			return this.runUpdate(cmd) > 0;
		}

		public virtual bool uploadInsightFile(string filename, byte[] bytes)
		{
			// Inserts a named file whose bytes runSaveFile binds to the "?" placeholder.
			string cmd = new StringBuilder().Append("insert into insight_files (name,data) values (").Append(validateStr(filename)).Append(",?)").ToString();
			return this.runSaveFile(cmd, bytes) == 1;
		}

		public virtual bool uploadSysFile(int fid, byte[] bytes)
		{
			// Only replaces the data of an existing sys_files row; a missing fid changes no row
			// and gives false.
			string cmd = new StringBuilder().Append("update sys_files set data=? where fid=").Append(fid).ToString();
			return this.runSaveFile(cmd, bytes) == 1;
		}

		/// <summary>
		/// Formats a nullable date as a quoted yyyy-MM-dd literal. No value, DateTime.MinValue,
		/// DateTime.MaxValue or any year above 9000 gives the unquoted word null, which is stored
		/// as SQL NULL.
		/// </summary>
		public static string validateDate(DateTime? date)
		{
			string result;
			if (!date.HasValue)
			{
				result = "null";
			}
			else if (date.Equals(DateTime.MinValue) || date.Equals(DateTime.MaxValue) || date.Value.Year > 9000)
			{
				result = "null";
			}
			else
			{
				result = new StringBuilder().Append('\'').Append(date.Value.ToString("yyyy-MM-dd")).Append('\'').ToString();
			}
			return result;
		}

		/// <summary>
		/// Formats only the time of day, as a quoted 24-hour HH:mm:ss literal; no value gives null,
		/// and MinValue is not treated specially.
		/// </summary>
		public static string validateTime(DateTime? date)
		{
			string result;
			if (!date.HasValue)
			{
				result = "null";
			}
			else
			{
				result = new StringBuilder().Append('\'').Append(date.Value.ToString("HH:mm:ss")).Append('\'').ToString();
			}
			return result;
		}

		/// <summary>
		/// Formats a quoted yyyy-MM-dd HH:mm:ss literal; only DateTime.MinValue gives null.
		/// </summary>
		public virtual string validateDateTime(DateTime date)
		{
			string result;
			if (date.Equals(DateTime.MinValue))
			{
				result = "null";
			}
			else
			{
				result = new StringBuilder().Append("'").Append(date.ToString("yyyy-MM-dd HH:mm:ss")).Append("'").ToString();
			}
			return result;
		}

		/// <summary>
		/// Wraps one character in single quotes, so x becomes 'x'; the three characters ', \ and /
		/// take a separate branch.
		/// </summary>
		public virtual string validateStr(char test)
		{
			string result;
			if (test == '\'' || test == '\\' || test == '/')
			{
				result = new StringBuilder().Append("\\'").Append(test).Append("'").ToString();
			}
			else
			{
				result = new StringBuilder().Append("'").Append(test).Append("'").ToString();
			}
			return result;
		}

		/// <summary>
		/// Gives the same result as validateStr(test, false).
		/// </summary>
		public static string validateStr(string test)
		{
			return DataBean.validateStr(test, false);
		}

		/// <summary>
		/// Turns text into a quoted SQL string literal, and null into the bare word null. Each
		/// backslash, single quote, double quote and the two typographic single quotes gets a
		/// backslash put in front of it. The result then goes through Strings.DoTrim and is wrapped
		/// in single quotes, so it's becomes 'it\'s'.
		/// </summary>
		public static string validateStr(string test, bool addPercentage)
		{
			string result;
			if (test == null)
			{
				result = "null";
			}
			else
			{
				// Backslashes are handled first so that the backslashes inserted by the later
				// loops are not escaped again. Each pass puts a backslash at num and resumes
				// searching two places on, past both the new backslash and the matched character,
				// so a\b becomes a\\b.
				for (int num = test.IndexOf("\\"); num > -1; num = test.IndexOf("\\", num + 2))
				{
					string text = Strings.DoSubString(test, 0, num);
					text += "\\";
					test = new StringBuilder().Append(text).Append(Strings.DoSubString(test, num, Strings.DoLength(test))).ToString();
				}
				for (int num = test.IndexOf("'"); num > -1; num = test.IndexOf("'", num + 2))
				{
					string text2 = Strings.DoSubString(test, 0, num);
					text2 += "\\";
					test = new StringBuilder().Append(text2).Append(Strings.DoSubString(test, num, Strings.DoLength(test))).ToString();
				}
				for (int num = test.IndexOf("\""); num > -1; num = test.IndexOf("\"", num + 2))
				{
					string text3 = Strings.DoSubString(test, 0, num);
					text3 += "\\";
					test = new StringBuilder().Append(text3).Append(Strings.DoSubString(test, num, Strings.DoLength(test))).ToString();
				}
				for (int num = test.IndexOf("’"); num > -1; num = test.IndexOf("’", num + 2))
				{
					string text4 = Strings.DoSubString(test, 0, num);
					text4 += "\\";
					test = new StringBuilder().Append(text4).Append(Strings.DoSubString(test, num, Strings.DoLength(test))).ToString();
				}
				for (int num = test.IndexOf("‘"); num > -1; num = test.IndexOf("‘", num + 2))
				{
					string text5 = Strings.DoSubString(test, 0, num);
					text5 += "\\";
					test = new StringBuilder().Append(text5).Append(Strings.DoSubString(test, num, Strings.DoLength(test))).ToString();
				}
				// With addPercentage a % goes before the closing quote, so ab becomes 'ab%', ready
				// to use as a LIKE prefix pattern.
				if (!addPercentage)
				{
					result = new StringBuilder().Append("'").Append(Strings.DoTrim(test)).Append("'").ToString();
				}
				else
				{
					result = new StringBuilder().Append("'").Append(Strings.DoTrim(test)).Append("%'").ToString();
				}
			}
			return result;
		}

		public virtual bool writeVWData(int fid, string data)
		{
			// Replaces the xml of the visionweb row with this fid; true only when exactly one row
			// changed.
			string cmd = new StringBuilder().Append("update visionweb set xml=").Append(validateStr(data)).Append(" where fid=").Append(fid).ToString();
			return this.runUpdate(cmd) == 1;
		}

		/// <summary>
		/// Finds the first fp_log entry of type 3 for this account and fpid whose notes end in "» "
		/// followed by status, and returns null when there is none. The pattern has a leading % but
		/// no trailing one, so the notes must end with the status. The result is the day string, a
		/// space, and the five characters of the dtime string that start at index 2.
		/// </summary>
		public string getFrameStatusChange(int acctid, int fpid, string status)
		{
			string cmd = "select day,dtime from fp_log where acctid=" + acctid + " and fpid=" + fpid + " and type=3 and notes like " + validateStr(new StringBuilder().Append("%» ").Append(status).ToString());
			MySqlDataReader mySqlDataReader = this.runQuery(cmd);
			string result;
			if (mySqlDataReader == null || !mySqlDataReader.Read())
			{
				this.close(mySqlDataReader);
				result = null;
			}
			else
			{
				result = new StringBuilder().Append(mySqlDataReader.GetString(0)).Append(" ").Append(mySqlDataReader.GetString(1).Substring(2, 5)).ToString();
				mySqlDataReader.Close();
			}
			return result;
		}

		/// <summary>
		/// Runs the same lookup on cl_log, with a space before » in the pattern, and appends the
		/// whole dtime string instead of a slice of it.
		/// </summary>
		public string getContStatusChange(int acctid, int fpid, string status)
		{
			string cmd = "select day,dtime from cl_log where acctid=" + acctid + " and fpid=" + fpid + " and type=3 and notes like " + validateStr(new StringBuilder().Append("% » ").Append(status).ToString());
			MySqlDataReader mySqlDataReader = this.runQuery(cmd);
			string result;
			if (mySqlDataReader == null || !mySqlDataReader.Read())
			{
				this.close(mySqlDataReader);
				result = null;
			}
			else
			{
				result = new StringBuilder().Append(mySqlDataReader.GetString(0)).Append(" ").Append(mySqlDataReader.GetString(1)).ToString();
				mySqlDataReader.Close();
			}
			return result;
		}
	}
}
