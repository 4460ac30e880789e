/*
 * Looks up the on-screen controls for a record field, either by numeric field id or by a control
 * name whose first or second underscore-separated piece is that id, and builds the controls lazily
 * through createField when the field's container has none yet. Addendum text for the medical
 * record picked in mrCmbBx is shown in a read-only box and written back into that record's ADD XML
 * block before saving. Bill codes, diagnosis codes and linked note lines are pushed onto an Rslip,
 * while tracking strings remember what was already sent so repeats are skipped or replaced.
 * Smaller helpers cover a cached optical INI flag, menu item accessors, a clipboard of selected
 * field names and F9 default lists.
 */
using Kno2.ApiTestClient.Core;
using static normeto.word.ExportToWord;
using Tamir.SharpSsh.jsch;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using AxSHDocVw;
using CNI_Interface;
using ElteVel;
using normeto.libs;
using static normeto.libs.NORMETOControl;
using normeto.opti.printing;
using normeto.opti.codesafe;
using normeto.opti;
using normeto.opti.utilities;

namespace Insight3
{
public partial class recPage : mainPage_win, I_AuditLog_Control, IRecPage
{
		/// <summary>
		/// With no container given, the id comes from name when one is passed, e.g. "12_x" gives 12
		/// and "ot_45" gives 45; if neither piece parses, fid ends up 0 rather than the value
		/// passed in, and a blank name returns null at once. A tab overrides tabPageIndx with its
		/// index in tabControl1.
		/// </summary>
		public Control findControl(int fid, int tabPageIndx=0, string name=null, Control tab=null, recPage.FieldContainer fc=null)
		{
			if (fc == null)
			{
				if (null != name)
				{
					if (name.Trim().Equals(string.Empty))
						return null;

					string[] strs = name.Split(new Char[]{'_'});
					int strsLen = CNIArray.getLength<string>(strs);
					if (strsLen > 0)
					{
						if (!int.TryParse(strs[0], out fid))
						{
							if (strsLen > 1)
							{
								int.TryParse(strs[1], out fid);
							}
						}
					}
				}

				if (null != tab)
				{
					tabPageIndx = tabControl1.TabPages.IndexOf((TabPage)tab);
				}

				// Without mcExpando no search is made, fc stays null and the method returns null.
				if( mcExpando != null )
                {
					var c = new FieldContainer {fid = fid };
					fc = ((MedCompExpando)mcExpando).container.search_getFirstMatching(c, FieldContainer.CompareFid() );
				}
			}

			// PICTURE fields never yield a control; any other field gets its controls created in
			// edit mode on first request.
			if ((fc != null) && (fc.type != Field.FieldType.PICTURE))
			{
				if ((fc.fieldControls == null) || (fc.fieldControls.Count == 0))
					createField(fc, null, Utilities.recPage_edit_mode, allemps);

				// fieldControls is keyed by tab page index, so a nonzero index must match a key
				// exactly, while 0 means take whichever control comes first.
				if (tabPageIndx != 0)
				{
					if (fc.fieldControls.ContainsKey(tabPageIndx))
					{
						return fc.fieldControls[tabPageIndx];
					}
				}
				else if (fc.fieldControls.Count > 0)
				{
					return fc.fieldControls.First().Value;
				}
			}

			return null;
		}


		/// <summary>
		/// Unlike findControl, when the first name piece is not numeric the second is parsed with
		/// Int32.Parse, which throws if it is missing or not a number. Fields are filtered by
		/// ignoreFieldTypes on fc.field.type, and all controls of the field are returned, or null
		/// if there are none.
		/// </summary>
		public Control[] findControls(int fid, string name=null, recPage.FieldContainer fc=null)
		{
			if (fc == null)
			{
				if (null != name)
				{
					if (name.Trim() == "")
						return null;

					if (!int.TryParse(name.Split(new Char[]{'_'})[0], out fid))
						fid = Int32.Parse(name.Split(new Char[]{'_'})[1]);
				}

				fc = ((MedCompExpando)mcExpando).container.search_getFirstMatching(new recPage.FieldContainer(){ fid = fid }, FieldContainer.CompareFid());
			}

			if( fc != null && !ignoreFieldTypes.Contains(fc.field.type))
			{
				if ((fc.fieldControls == null) || (fc.fieldControls.Count == 0))
					createField(fc, null, Utilities.recPage_edit_mode, allemps);

				if (fc.fieldControls.Count > 0)
					return fc.fieldControls.Values.ToArray();
			}

			return null;
		}

		/// <summary>
		/// A selected index of -1 (no selection) is treated as the first page. Only direct children
		/// of the page are checked, and each one implementing IControl_Handle has DestroyHandle
		/// called on it.
		/// </summary>
		public void destroyHandlesToControlsFromPrevTab(int curTabIndx, TabControl tabControl)
		{
			if (curTabIndx == -1) curTabIndx = 0;
			TabPage tp = tabControl.TabPages[curTabIndx];

			var ctlHandles = tp.Controls.Cast<Control>().ToList().Where(c => c is IControl_Handle).Cast<IControl_Handle>().ToList();
			if (ValneVo.NotNullOrEmpty(ctlHandles))
			{
				foreach (var ctl in ctlHandles)
				{
					ctl.DestroyHandle();
				}
			}
		}

		/// <summary>
		/// Flag 1 asks the Win32 GetGuiResources call for the count of USER objects held by the
		/// current process.
		/// </summary>
		public int GuiUserObjCount()
		{
			return GetGuiResources(Process.GetCurrentProcess().Handle, 1);
		}

		#region Properties
		/// <summary>
		/// The OPTICAL INI data is read once and the "a" value is cached in the static _lensferry,
		/// shared by all instances. A missing INI block or value leaves the flag false.
		/// </summary>
		private static bool LensFerry
		{
			get
			{
				if (!_lensferry.HasValue)
				{
					string data = "";

					data = NORMETOAdmin.Admin.getINIData(NORMETOAdmin.INI_FID_Types.OPTICAL);
					if (null != data)
					{
						_lensferry = CNIcomponent.getBoolFromXML(data, "a"); //should probably use "compare" but I don't feel like dealing with cases and such.
					}

					if (!_lensferry.HasValue)
					{
						_lensferry = false;
					}
				}

				return _lensferry.Value; //_lensferry default is false
			} //get
		} //LensFerry

		public int getAcctid()
		{
			return acctid;
		}

		#endregion Properties

		public TabControl TabControl1 {
			get { return tabControl1; }
		}

		#region WinForm

		/// <summary>
		/// These overrides let the mainPage_win base class read and replace this page's menu items
		/// through its own properties.
		/// </summary>
		protected override MenuItem PpsMI
		{
			get {
				return ppsMI;
			}
			set {
				ppsMI = value;
			}
		}

		protected override MenuItem PpsOneMI
		{
			get {
				return ppsOneMI;
			}
			set {
				ppsOneMI = value;
			}
		}

		protected override MenuItem PpsTwoMI
		{
			get {
				return ppsTwoMI;
			}
			set {
				ppsTwoMI = value;
			}
		}

		protected override MenuItem PpsFourMI
		{
			get {
				return ppsFourMI;
			}
			set {
				ppsFourMI = value;
			}
		}

		#region ctors

		/// <summary>
		/// Both constructors chain to the full one: the short form passes no edit date, and the
		/// remaining arguments are filled with null and false.
		/// </summary>
		public recPage(Form f, MenuHolder mh, normeto.libs.NORMETOAdmin _admin, int acctid) :
			this(f, mh, _admin, acctid, null) { }

		public recPage(Form _f, MenuHolder _mh, normeto.libs.NORMETOAdmin _admin, 
			int acctid, DateTime? _editDate) :
			this (_f, _mh, _admin, acctid, _editDate, null, false, null, null) { }

        #endregion ctors

        /// <summary>
        /// Sleeps two seconds on the calling thread, then blocks until the UI thread has asked the
        /// admin to load a RecPage main page for a hard-coded number.
        /// </summary>
        public static void test()
        {
            System.Threading.Thread.Sleep(2000);
            UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, () =>
            {
               NORMETOAdmin.Admin.loadMainPage(new normeto.libs.loadMainEventArgs(Utilities.mwtype.RecPage, 648459));
            });
        }
        #endregion WinForm

        #region other methods
        /// <summary>
        /// The panel is created only once per page. Its offsets from the right and bottom edges and
        /// its bottom-right anchor keep it in that corner when the page is resized, and
        /// BringToFront keeps it above the page's other controls.
        /// </summary>
        private void useCodeSafePanel(string csxml)
        {
			if( cspanel == null )
            {
				CodeSafe cs = new CodeSafe( "ralnedor" + admin.getGarteLixID().ToString() + "-" + admin.locid.ToString(), csxml);
				cspanel = new CSPanel(cs);
				cspanel.Location = new Point( this.Width - 216, this.Height - 50);
				cspanel.Anchor = ((AnchorStyles.Bottom | AnchorStyles.Right));
				Controls.Add(cspanel);

				cspanel.BringToFront();
			}
		}

		/// <summary>
		/// Returns null when the combo box is empty, nothing is selected, or the selected item is
		/// not a MedRecDataPointer.
		/// </summary>
		private DateTime? getOldMedRecDate()
		{
			if ((mrCmbBx.Items.Count >= 1) && (mrCmbBx.SelectedItem != null))
			{
				if (mrCmbBx.SelectedItem is MedRecDataPointer)
				{
					MedRecDataPointer mrdp = (MedRecDataPointer)mrCmbBx.SelectedItem;
					return mrdp.dateTime;
				}
			}
			return null;
		}
		

        /// <summary>
        /// Handles text coming back from the addAddendum dialog passed as sender. The target is the
        /// box named "ot_-1" that the other overload places on the selected tab.
        /// </summary>
        private void addAddendum(object sender, EventArgs e)
        {
            addAddendum aa = (addAddendum)sender;
            Control c = MedComp.findItem("ot_-1", tabControl2.SelectedTab);
            if (c != null)
            {
                if (String.Equals(c.Text, ""))
                    c.Text = aa.getText();
                else
                    c.Text = c.Text + Environment.NewLine + aa.getText();
                try
                {
                    MedComp tmc = null;
                    // The record to update is the first one in comps whose start date falls on the
                    // same calendar day as the selected record, e.g. a record starting 09:30
                    // matches a selection at 00:00 on that day.
                    DateTime? tempDate = getOldMedRecDate();
                    if (tempDate.HasValue)
                        foreach (MedComp mct in comps)
                            if (mct.startDateTime.Value.Date.Equals(tempDate.Value.Date))
                            {
                                tmc = mct;
                                break;
                            }

                    // When no record matches, the text has already been appended to the box, but
                    // nothing is saved and the dialog stays open.
                    if (tmc == null)
                    {
                        CustomMessageBox.ShowBox("Possible Issue", "No Medical Record Found for " +
                            NORMETOAdmin.displayDate(tempDate) + ".  No Medical Record Found to Addendum");
                        return;
                    }

                    // Replaces the ADD attribute named by the box's Tag, then writes the updated
                    // ADD block back into the full record XML; the log entry is added before
                    // updateMC saves the record.
                    string addstr = CNIcomponent.updateXML(
                            CNIcomponent.getStrFromXML(tmc.xml, "ADD"), //take the add block
                            c.Tag.ToString(), //change the add attribute traget
                            c.Text); //updted to new data

                    tmc.xml = CNIcomponent.updateXML(
                            tmc.xml	, //update the entire med rec
                            "ADD", //with the add block
                            addstr); //which has our new data in it.
                    admin.addUserLog(11, 4, NORMETOAdmin.displayDate(tmc.date), 3, tmc.acctid);
                    admin.updateMC(tmc);
                }
                catch (Exception ex)
                {
                   Logger.WriteError(ex);
                }
                // Reached after success or after a logged exception, so the dialog closes and
                // focus returns to the box either way.
                aa.Close();
                c.Focus();
            }
        }

      
		/// <summary>
		/// Stacks the addendum label and box below the lowest control on the page, e.g. a bottom
		/// edge at y 400 puts the label at y 408 and the box at y 428. The name "ot_-1" is how the
		/// event handler overload finds this box again.
		/// </summary>
		private void addAddendum(TabPage tp, string tag, normeto.libs.MedComp mc)
		{
			int yLoc=0;
			for(int i=0; i<tp.Controls.Count; i++)
			{
				Control c = tp.Controls[i];
				if(c.Location.Y + c.Height > yLoc)
				{
					yLoc = c.Location.Y + c.Height;
				}
			}

			yLoc = yLoc + 8;

			Label l = new Label();
			l.AutoSize=true;
			l.Text = "Addendum:";
			l.Location=new Point(10, yLoc);
			tp.Controls.Add(l);

			NORMETOScrollTextBox cstb = new NORMETOScrollTextBox(false);
			cstb.Multiline=true;
			cstb.ReadOnly=true;
			cstb.Size=new Size(900, 100);
			cstb.ScrollBars=ScrollBars.Vertical;
			cstb.Location=new Point(10, yLoc + 20);
			cstb.Name="ot_" + -1;
			cstb.Tag=tag;
			cstb.BackColor=Color.White;
			tp.Controls.Add(cstb);

			string parse_string = CNIcomponent.getStrFromXML(
					CNIcomponent.getStrFromXML(mc.xml, "ADD"),
					tag);

			// When the record already has an addendum for this tag, the text is shown and "*" is
			// appended to the tab title to flag it.
			if (parse_string != null)
			{
				cstb.Text = parse_string;
				tp.Text = tp.Text + "*";
			}
		}

		/// <summary>
		/// Each row parsed from the XML keeps its code in column 0. A new row with the same code as
		/// an already-sent row is compared column by column from 1, with columns 2 and 6 ignored
		/// for bill codes. At the first difference the old code is removed from the slip and from
		/// the tracking string, then the new row is added. Rows with no matching code are simply
		/// added, and null or empty XML does nothing.
		/// </summary>
		private void addCodesToRslip(Rslip rs, RslipAddType type, string xml)
		{
			if( ( xml != null ) && ( !xml.Equals("") ) )
			{
				string already_added_to_rslip = null;
				if (type.Equals(RslipAddType.diag))
					already_added_to_rslip = already_added_to_rslip_diag;
				else
					already_added_to_rslip = already_added_to_rslip_bill;
				string[][] strarr_new = Rslip.getVals(xml);
				string[][] strarr_old = Rslip.getVals(already_added_to_rslip);

				for (int i = 0; i < strarr_new.Length; i++)
				{
					bool found = false;
					for (int j = 0; j < strarr_old.Length; j++)
					{
						if ((strarr_old[j][0] != null) && (strarr_old[j][0].Equals(strarr_new[i][0])))
						{
							bool code_changes_addition = false;
							for (int k = 1; k < strarr_new[i].Length; k++)
							{
								if ((strarr_new[i][k] == null) && (strarr_old[j][k] == null))
									continue;
								else if ((type == RslipAddType.bill) && ((k == 6) || k == 2))
									continue;
								else
								{
									bool diff = false;
									if (strarr_new[i][k] == null)
										diff = true;
									else if (!String.Equals(strarr_new[i][k], strarr_old[j][k]))
										diff = true;

									if (diff)
									{
										strarr_old[j][k] = strarr_new[i][k];
										code_changes_addition = true;
										break;
									}
								}
							}

							if (code_changes_addition)
							{
								//remove already_added_to_rslip
								rs.removeBillCode(strarr_old[j][0]);
								// Tracking entries are removed by the tag built from the matched
								// row's index j.
								already_added_to_rslip = CNIcomponent.removeXML(already_added_to_rslip, j.ToString());
								//add new billcode
								already_added_to_rslip = Rslip.addToList(admin, already_added_to_rslip, strarr_new[i][0], strarr_new[i][1], strarr_new[i][5]);
								if (type.Equals(RslipAddType.diag))
									rs.addDiagCode(strarr_new[i]);
								else
									rs.addBillCode(strarr_new[i]);
							}

							found = true;
							break;
						}
					}

					if (!found)
					{
						already_added_to_rslip = Rslip.addToList(admin, already_added_to_rslip, strarr_new[i][0], strarr_new[i][1], strarr_new[i][5]);
						if (type.Equals(RslipAddType.diag))
						{
							rs.addDiagCode(strarr_new[i]);
						}
						else
						{
							rs.addBillCode(strarr_new[i]);
						}
					}
				}

				// The updated tracking string is stored back so the next call only compares
				// against what is now on the slip.
				if (type.Equals(RslipAddType.diag))
				{
					already_added_to_rslip_diag = already_added_to_rslip;
				}
				else
				{
					already_added_to_rslip_bill = already_added_to_rslip;
				}
			}
		}

		/// <summary>
		/// The list of selected fields is static and shared by all pages, and a control already in
		/// it or a null control is not added again. The clipboard is rebuilt on every call with
		/// each name minus its first three characters, one per line, e.g. "ot_123" gives "123";
		/// names of three or fewer characters are left out.
		/// </summary>
		private static void addEditRecsSelected(Control c)
		{
			if( ( !editRecsSelectedFields.Contains( c ) )
				&& ( c != null )
				)
			{
				editRecsSelectedFields.Add( c );
				if( !( c is GroupBox ) )
				{
					c.BringToFront();
				}
			}

			Clipboard.Clear();
			StringBuilder sb = new StringBuilder();
			foreach( Control c1 in editRecsSelectedFields )
			{
				if( c1.Name.Length > 3 )
					sb.Append( c1.Name.Substring( 3 ) ).AppendLine();
			}
			try
			{
				// Copies the data so it stays after exit, retrying 10 times at 100 ms intervals;
				// ExternalException is thrown if the clipboard is still held by another process.
				Clipboard.SetDataObject(sb.ToString(), true, 10, 100);
			}
			catch( System.Runtime.InteropServices.ExternalException ee)
			{
				MessageBox.Show("It appears another program on your computer is in use of your Clipboard, which is interfering with Crystal." + Environment.NewLine +
					"Please resolve this before proceeding.");
			}
		}

		/// <summary>
		/// Selects fields whose description contains "RSLIP 0", takes the text of each field's
		/// first control, and appends each non-blank line not already in the notes tracking string
		/// to both the tracking string and the slip notes.
		/// </summary>
		private void addLinkedFieldsToRslip( Rslip rs ) //only called by insurance/billing version.
		{ // we're handling linked fields, note: we only handle notes currently until "All" requests come.
			List<string> newLinks = new List< string >();
			// This snapshot of the tracking string, taken before the loop, is what every line is
			// checked against.
			string[] already_added_to_rslip_notes_array = already_added_to_rslip_notes.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
			IEnumerable<FieldContainer> fcs = null;
			if (mcExpando != null && ((MedCompExpando)mcExpando).container != null)
			{
				lock(((MedCompExpando)mcExpando).container.LockObj)
				{
					fcs = ((MedCompExpando)mcExpando).container.List.Where(f => f.field.desc.Contains("RSLIP 0")); // return only notes fields (which have RSLIP 0 on wview)
				}
			}
			if (fcs != null)
			{
				foreach (var fc in fcs)  // how bout ALL!
				{
					if (fc.fieldControls.Count > 0)
					{
						Control c = fc.fieldControls.First().Value;
						string[] lines = c.Text.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
						for (int i = 0; i < lines.Length; i++)
						{
							string dup_check = Array.Find(already_added_to_rslip_notes_array, s => String.Equals(s, lines[i]));
							if (dup_check == null) //we didn't find a duplicate
							{
								newLinks.Add(lines[i]);
								//track so we don't dupe.
								if (string.IsNullOrEmpty(already_added_to_rslip_notes))
									already_added_to_rslip_notes = lines[i];
								else
									already_added_to_rslip_notes += Environment.NewLine + lines[i];
							}
						}
					}
				}
			}
			//all lines with variations returned, time to add them to rslip *_*
			if (rs.notes != string.Empty)
			{
				// A line break separates existing notes from the lines added here.
				rs.notes += Environment.NewLine;
			}

			rs.notes += string.Join(Environment.NewLine, newLinks.ToArray());
		}

		/// <summary>
		/// Maps an F9 link kind to its cached lookup table, or returns null for kinds not listed.
		/// Prescription defaults are read from admin only on the first presdef request; row 0 is
		/// accessories, 1 tint, 2 lens and 3 coating, and each row is wrapped as a one-row jagged
		/// array.
		/// </summary>
		private string[][] getDefaultsF9(MedComp.defaultF9sLinking defaultF9sLinking)
		{
			switch (defaultF9sLinking)
			{
				case MedComp.defaultF9sLinking.F9_exam:
					return clmans;
				case MedComp.defaultF9sLinking.F9_material:
					return clmats;
				case MedComp.defaultF9sLinking.F9_note:
					return clnotes;
				case MedComp.defaultF9sLinking.F9_series:
					return clseries;
				case MedComp.defaultF9sLinking.F9_presdef_tint:
					if (CLPresDefaults == null)
						CLPresDefaults = admin.readCLPresDefaults();
					return new String[][] { CLPresDefaults[1] };
				case MedComp.defaultF9sLinking.F9_presdef_lens:
					if (CLPresDefaults == null)
						CLPresDefaults = admin.readCLPresDefaults();
					return new String[][] { CLPresDefaults[3] };
				case MedComp.defaultF9sLinking.F9_presdef_acc:
					if (CLPresDefaults == null)
						CLPresDefaults = admin.readCLPresDefaults();
					return new String[][] { CLPresDefaults[0] };
				case MedComp.defaultF9sLinking.F9_presdef_coat:
					if (CLPresDefaults == null)
						CLPresDefaults = admin.readCLPresDefaults();
					return new String[][] { CLPresDefaults[2] };
				case MedComp.defaultF9sLinking.F9_pat_pro_ref:
					return patProRef;
				case MedComp.defaultF9sLinking.F9_pat_other_ref:
					return patOtherRef;
				case MedComp.defaultF9sLinking.F9_prim_care: 
					return patPrimCare;
				default:
					break;
			}
			return null;
		}

		#endregion other methods
	} //end recPage
} //end Insight3 Namespace
