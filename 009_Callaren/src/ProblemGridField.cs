/*
 * Presents a patient's problem list as an editable grid bound to the inherited myTable, with
 * columns for type, primary flag, status, code, description, code system, null flavor, dates,
 * notes and a hidden problemWrapper object. addProblems injects externally supplied wrappers as
 * rows and remembers them in two parallel lists; the Text getter then serializes the table without
 * those rows and without blank rows. Cell edits flow through ProblemGridField_CellValueChanged,
 * which fills codes from option lists, rebuilds a MedRecProblem per problem string, pushes changes
 * back to the matching external wrapper and raises ProblemListChanged. addOldData merges earlier
 * XML while lockLinkingData mutes that handler, and code-finder dialogs write picked codes back
 * into the clicked row.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using normeto.libs;
using normeto.opti.utilities;
using normeto.opti.uts;

namespace Callaren
{
   /// <summary>
   /// Grid field for problems; only rows whose Type cell holds the string Diagnosis can show or
   /// take the Primary radio button.
   /// </summary>
   public class ProblemGridField : DatedGridField
   {
      /// <summary>
      /// Builds the grid with no problem-list callback, so removeRowExtended skips the notification
      /// after deleting a file.
      /// </summary>
      public ProblemGridField(NORMETOAdmin admin) : this(admin, null)
      {
      }
      /// <summary>
      /// Account id passed into the audit log entry that getActiveProblems builds.
      /// </summary>
      public int acctid = 0;
      /// <summary>
      /// Used by removeRowExtended to remove the linked file of a deleted row.
      /// </summary>
      NORMETOAdmin admin;
      /// <summary>
      /// Callback invoked with null arguments after removeRowExtended removes a linked file.
      /// </summary>
      EventHandler problemListEH;
      /// <summary>
      /// Null-flavor choices that setup binds to the Nullflavor drop-down, read by Text and Code.
      /// </summary>
      DataTable nullflavorDT;
      /// <summary>
      /// Problem-list and functional-status options combined; built once by setup and reused for
      /// every later call.
      /// </summary>
      List<SelectableItem> optionList;
      List<SelectableItem> optionCodeSortedList;
      List<SelectableItem> optionTextSortedList;
      // externalList records the values that were added externally via addProblems
      List<DataRow> externalListRow;
      /// <summary>
      /// Kept parallel to externalListRow: entry i is the wrapper whose data fills row i, which
      /// CellValueChanged relies on when it looks a row up by reference and uses that index here.
      /// </summary>
      List<problemWrapper> externalListProblem;
      //Records whether the current change should be linked to other data or not... While set, cell changes are not passed on.
      public bool lockLinkingData;
      private System.ComponentModel.IContainer components = null;
      /// <summary>
      /// When initializeComponent is false, handler wiring and column setup are skipped and init
      /// must do them instead; calling init on an instance built with true would subscribe every
      /// handler a second time.
      /// </summary>
      public ProblemGridField(NORMETOAdmin admin, EventHandler problemListEH, bool initializeComponent = true) : base(initializeComponent)
      {
         this.admin = admin;
         this.problemListEH = problemListEH;
         if (initializeComponent)
         {
            should_displayDetails = true;
            nullflavorDT = SelectableItem.getNullflavorDt();
            this.myTable.RowChanged += myTable_RowChanged;
            this.CellValueChanged += new DataGridViewCellEventHandler(ProblemGridField_CellValueChanged);
            this.CellContentClick += this_CellContentClick;
            setup();
         }
      }
      /// <summary>
      /// Repeats the constructor's wiring after base.init for instances created without component
      /// initialization.
      /// </summary>
      public override void init()
      {
         base.init();
         should_displayDetails = true;
         nullflavorDT = SelectableItem.getNullflavorDt();
         this.myTable.RowChanged += myTable_RowChanged;
         this.CellValueChanged += new DataGridViewCellEventHandler(ProblemGridField_CellValueChanged);
         this.CellContentClick += this_CellContentClick;
         setup();
      }
      /// <summary>
      /// Returns without adding any columns when no admin instance exists yet. Otherwise the option
      /// lists are built once, base columns are added first, and the problem columns follow in a
      /// fixed order that later code addresses by name.
      /// </summary>
      public override void setup()
      {
         if (NORMETOAdmin.Admin == null)
         {
            return;
         }
         // The null check makes the option list and its two sorted copies a one-time build even if
         // setup runs again.
         if (optionList == null)
         {
            optionList = new List<SelectableItem>();
            optionList.AddRange(SelectableItem.problemlistoptions);
            optionList.AddRange(SelectableItem.functionalstatus);
            //copies of the problemlist option list, sorted by code
            optionCodeSortedList = optionList.getNewList();
            ValneVo.Sort(ref optionCodeSortedList, SelectableItem.CompareCode());
            //'
            //'Problem Text sorted
            //'
            optionTextSortedList = optionList.getNewList();
            ValneVo.Sort(ref optionTextSortedList, SelectableItem.CompareText());
         }
         base.setup();
         serialDataGridViewColumn sc_type = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 80, "Type", "Type", SelectableItem.problemType, true);
         addserialDGVC(sc_type);
         // Radio column whose TrueValue is set right after adding it, so the last column in
         // Columns is this one at that moment.
         addserialDGVC(new serialDataGridViewColumn(serialDataGridViewColumn.colType.RADIO, 55, "Primary", "Primary", string.Empty, true));
         ((RadioColumn)Columns[Columns.Count - 1]).TrueValue = "Primary";
         serialDataGridViewColumn sc_status = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 80, "Status", "Status", SelectableItem.problemStatus, true);
         addserialDGVC(sc_status);
         serialDataGridViewColumn sc_Code = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 100, "Code", "Code", (SelectableItem[])null, false, false);
         addserialDGVC(sc_Code);
         serialDataGridViewColumn sc_Problem = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 250, "Problem", "Problem", optionList.ToArray(), true, true);
         addserialDGVC(sc_Problem);
         serialDataGridViewColumn sc_CodeSystem = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 100, "CodeSystem", "Code System", (SelectableItem[])null, false, false);
         addserialDGVC(sc_CodeSystem);
         serialDataGridViewColumn sc_FindCode = new serialDataGridViewColumn(serialDataGridViewColumn.colType.BUTTON, 100, "FindCode", "Find Code", "Find Code", true);
         addserialDGVC(sc_FindCode);
         // Null-flavor drop-down bound to the DataTable, showing its Text column and storing its
         // Code column.
         serialDataGridViewColumn sc_Nullflavor = new serialDataGridViewColumn(serialDataGridViewColumn.colType.CODEDDropDown, 200, "Nullflavor", "Nullflavor", nullflavorDT, typeof(string), "Text", "Code", true);
         addserialDGVC(sc_Nullflavor);
         serialDataGridViewColumn sc_ValueSet = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 100, "ValueSet", "Value Set", (SelectableItem[])null, false, false);
         addserialDGVC(sc_ValueSet);
         serialDataGridViewColumn sc_StartDate = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "StartDate", "Start Date", "", true);
         sc_StartDate.dateFormat = "MM/dd/yyyy h:mm tt";
         addserialDGVC(sc_StartDate);
         serialDataGridViewColumn sc_EndDate = new serialDataGridViewColumn(serialDataGridViewColumn.colType.DATE_NULLABLE, 170, "EndDate", "End Date", "", true);
         sc_EndDate.dateFormat = "MM/dd/yyyy h:mm tt";
         addserialDGVC(sc_EndDate);
         serialDataGridViewColumn sc_Notes = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 300, "Notes", "Notes", string.Empty, true);
         addserialDGVC(sc_Notes);
         // Zero-width column that holds the problemWrapper object itself; Text and
         // getTableXml_modifyTable drop it before producing XML.
         serialDataGridViewColumn sc_problemWrapper = new serialDataGridViewColumn(serialDataGridViewColumn.colType.TEXT, 0, "problemWrapper", "problemWrapper", null, typeof(problemWrapper), null, null, false);
         addserialDGVC(sc_problemWrapper);
      }
      /// <summary>
      /// Replaces the previous batch of external rows with one new row per wrapper, in list order,
      /// and always returns true.
      /// </summary>
      public Boolean addProblems(List<problemWrapper> list)
      {
         if (externalListRow == null)
         {
            externalListRow = new List<DataRow>();
            externalListProblem = new List<problemWrapper>();
         }
         else
         {
            // Iterates a copy so the stored list is not changed while rows are removed; rows no
            // longer in myTable give IndexOf -1 and are skipped.
            List<DataRow> copy_externalListRow = externalListRow.getNewList();
            if (copy_externalListRow.NotNullOrEmpty())
            {
               foreach (DataRow row in copy_externalListRow)
               {
                  var rowIndex = myTable.Rows.IndexOf(row);
                  if (rowIndex < 0 || rowIndex >= myTable.Rows.Count)
                  {
                     continue;
                  }
                  myTable.Rows.Remove(row);
               }
            }
            externalListRow.Clear();
            externalListProblem.Clear();
         }
         foreach (problemWrapper wrap in list)
         {
            // A wrapper with no problem or no code still adds an empty row and is still tracked,
            // so row and wrapper indices stay aligned.
            DataRow row = myTable.NewRow();
            if (wrap.Problem != null && wrap.Problem.code != null)
            {
               row["Code"] = wrap.Problem.code.Code;
               row["Problem"] = wrap.Problem.code.Text;
               row["CodeSystem"] = wrap.Problem.code.CodingSystem;
               row["Nullflavor"] = wrap.Problem.code.Nullflavor;
               row["ValueSet"] = wrap.Problem.code.ValueSet;
               // A code system name containing snomed, in any case, forces Type to the code of the
               // Problem entry regardless of the wrapper's own type.
               if (wrap.Problem.code.CodingSystem != null && wrap.Problem.code.CodingSystem.ToLower().Contains("snomed"))
               {
                  row["Type"] = SelectableItem.problemType[SelectableObject.getIndexFromData(SelectableItem.problemType, "Problem")].Code;
               }
               else if (wrap.Problem.type != null && wrap.Problem.type.Code != null)
                  row["Type"] = wrap.Problem.type.Code;
               if (wrap.Problem.status != null && wrap.Problem.status.Code != null)
               {
                  try
                  {
                     row["Status"] = wrap.Problem.status.Code;
                  }
                  catch (Exception)
                  {
                     //Some error I can not find
                  }
               }
               // A missing status, or the literal Active, is replaced by the code of the item
               // whose data is Active, so external rows always carry a status code.
               if (row["Status"] == null || row["Status"] == DBNull.Value || "Active".Equals(row["Status"])) //no read Status
               {
                  row["Status"] = SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active")].Code;
               }
               row["StartDate"] = wrap.Problem.startDate;
               row["EndDate"] = wrap.Problem.endDate;
               // Rows from an external source with no notes are marked with the text external.
               if (string.IsNullOrEmpty(wrap.Problem.notes))
                  row["Notes"] = "external";
               else
                  row["Notes"] = wrap.Problem.notes;
               row["problemWrapper"] = wrap;
            }
            myTable.Rows.Add(row);
            externalListRow.Add(row);
         }
         // Stores the caller's list itself, keeping it aligned by index with externalListRow as
         // filled above.
         externalListProblem = list;
         return true;
      }
      /// <summary>
      /// With no external rows the base serialization is used. Otherwise the XML is built from a
      /// copy of the table so the visible rows stay untouched.
      /// </summary>
      public override string Text
      {
         get
         {
            if (externalListRow == null || externalListRow.Count == 0)
               return base.Text;
            else
            {
               //Check needs to be saved xml
               bs.EndEdit();
               StringBuilder fileBuilder = new StringBuilder();
               DataTable tablecopy = myTable.Copy();
               if (externalListRow != null && externalListRow.Count > 0)
               {
                  // Row positions in the copy match myTable. Walking backwards removes later-added
                  // rows first, so earlier indices stay valid: with five rows where rows 3 and 4
                  // are external, index 4 goes, then 3, leaving rows 0 to 2.
                  for (int i = externalListRow.Count - 1; i >= 0; i--)
                  {
                     //Delete rows that are external... put those back afterwards
                     int delRowIndex = myTable.Rows.IndexOf(externalListRow[i]);
                     if (delRowIndex >= tablecopy.Rows.Count || delRowIndex < 0)
                        continue;
                     tablecopy.Rows.RemoveAt(delRowIndex);
                  }
               }
               if (tablecopy.Rows.Count > 0)
               {
                  //'make sure blank problems do not get returend.
                  for (int i = tablecopy.Rows.Count - 1; i >= 0; i--)
                  {
                     DataRow row = tablecopy.Rows[i];
                     // Rows marked Deleted are dropped outright; the blank test below would not
                     // read them.
                     if (row.RowState.Equals(DataRowState.Deleted))
                     {
                        tablecopy.Rows.RemoveAt(i);
                        continue;
                     }
                     string code = row.getStringValueForColumn("Code");
                     string problemName = row.getStringValueForColumn("Problem");
                     string nullflavor = row.getStringValueForColumn("Nullflavor");
                     // A row counts as blank only when code, description and null flavor are all
                     // empty; any one of them keeps the row.
                     if (string.IsNullOrEmpty(code) && string.IsNullOrEmpty(problemName) && string.IsNullOrEmpty(nullflavor))
                     {
                        tablecopy.Rows.RemoveAt(i);
                        continue;
                     }
                  }
               }
               if (tablecopy.Columns.Contains(GridField.sortDate))
                  tablecopy.Columns.Remove(GridField.sortDate);
               //Remove problemWrapper
               if (tablecopy.Columns.Contains("problemWrapper"))
                  tablecopy.Columns.Remove("problemWrapper");

               // The rows go inside a DATA element, that inside a TBL element, and any custom
               // style follows as a sibling Styles element.
               fileBuilder.Append(CNIcomponent.makexml(getDataTableDataString(tablecopy), "DATA"));
               string content = CNIcomponent.makexml(fileBuilder.ToString(), "TBL");
               if (hasCustomStyle())
                  content += CNIcomponent.makexml(getCustomStyleString(), "Styles");
               return content;
            }
         }
         set
         {
            base.Text = value;
         }
      }
      /// <summary>
      /// Drops the problemWrapper column before the base XML is built, because that column holds
      /// objects rather than text; nothing is done during disposal or for a table without columns.
      /// </summary>
      protected override void getTableXml_modifyTable(DataTable dt)
      {
         if (disposalStarted)
            return;
         if (dt == null || dt.Columns == null || dt.Columns.Count < 1)
            return;
         if (dt.Columns.Contains("problemWrapper"))
            dt.Columns.Remove("problemWrapper");
      }
      /// <summary>
      /// Header clicks (row -1) are ignored; the column name decides whether the code finder or the
      /// translation-code list opens.
      /// </summary>
      private void this_CellContentClick(object sender, DataGridViewCellEventArgs e)
      {
         if (e.RowIndex < 0)
            return;
         //Gets clicked value
         if (this.Columns[e.ColumnIndex].Name.Equals("Find Code"))
         {
            // The dialog's location carries the column as X and the row as Y; codeSet_Target reads
            // them back to find the row to fill.
            CodeFinderPage codeFind = new CodeFinderPage(codeSet_Target, CodeType.Type.Diagnosis, new List<UmlsCodeFinder.CodeSystems>() { UmlsCodeFinder.CodeSystems.SNOMED_CT, UmlsCodeFinder.CodeSystems.ICD10, UmlsCodeFinder.CodeSystems.ICD10CM }, new Point(e.ColumnIndex, e.RowIndex));
            codeFind.ShowDialog();
         }
         else if (this.Columns[e.ColumnIndex].Name.Equals("Set Translation Codes"))
         {
            DataGridViewRow row_clicked = this.Rows[e.RowIndex];
            if (row_clicked.DataBoundItem == null || !(row_clicked.DataBoundItem is DataRowView))
               return;
            DataRowView drv = (DataRowView)row_clicked.DataBoundItem;
            if (drv.Row == null)
               return;
            DataRow row = drv.Row;

            // The problem is taken from the wrapper first, giving the wrapper an empty problem if
            // it has none, then from a MedRecProblem column, and finally a new one is stored in
            // both the grid cell and the data row.
            MedRecProblem problemData = null;
            problemWrapper pw = row.getValueForColumn<problemWrapper>("problemWrapper");
            if (pw != null)
            {
               if (pw.Problem == null)
                  pw.Problem = new MedRecProblem();
               problemData = pw.Problem;
            }
            if (problemData == null)
            {
               problemData = row.getValueForColumn<MedRecProblem>("MedRecProblem");
               //Check if Problem if has MedRec problem
               if (problemData == null)
               {

                  problemData = new MedRecProblem();
                  row_clicked.Cells["MedRecProblem"].Value = problemData;
                  row["MedRecProblem"] = problemData;
               }
            }
            // Guarantees a list object for the dialog to edit.
            if (problemData.TranslationCodeList == null)
               problemData.TranslationCodeList = new List<Code>();

            CodeListPage codePage = new CodeListPage("Translation Codes", problemData.TranslationCodeList, null, new List<CodeType.Type>() { CodeType.Type.Diagnosis }, null, new List<UmlsCodeFinder.CodeSystems>() { UmlsCodeFinder.CodeSystems.SNOMED_CT, UmlsCodeFinder.CodeSystems.ICD10, UmlsCodeFinder.CodeSystems.ICD10CM });
            codePage.ShowDialog();
            // Only a saved dialog writes back; the wrapper is saved, edits are committed and both
            // change notifications are raised so the grid is seen as changed.
            if (codePage.Saved)
            {
               problemData.TranslationCodeList = codePage.CodeList;
               if (pw != null)
                  pw.save(true);
               bs.EndEdit();
               NotifyCurrentCellDirty(true);
               EndEdit();
               NotifyCurrentCellDirty(false);
               OnTextChanged(null);
               if (ProblemListChanged != null)
                  ProblemListChanged(this, null);
            }
         }
      }

      //Cell Click resultws i this being sent
      private void codeSet_Target(object sender, CodeSetEventArgs e)
      {
         if (e.wrapper == null || e.wrapper.code == null || string.IsNullOrEmpty(e.wrapper.code.CodeStr))
            return;
         Code code = e.wrapper.code;
         DataGridViewCell clickedCell = this.Rows[e.wrapper.location.Value.Y].Cells[e.wrapper.location.Value.X];
         bool doTextRowChangeEvent = false;
         doTextRowChangeEvent = true;
         DataGridViewCell cellcode = this.Rows[e.wrapper.location.Value.Y].Cells["Code"];
         cellcode.Value = code.CodeStr;
         DataGridViewCell cellproblem = this.Rows[e.wrapper.location.Value.Y].Cells["Problem"];
         cellproblem.Value = code.Description;
         DataGridViewCell cellCodeSystem = this.Rows[e.wrapper.location.Value.Y].Cells["Code System"];
         cellCodeSystem.Value = code.CodeSystem;
         // Only a status cell holding DBNull gets the Active item; an existing status is kept.
         if (this.Rows[e.wrapper.location.Value.Y].Cells["Status"].Value is DBNull)
         {
            this.Rows[e.wrapper.location.Value.Y].Cells["Status"].Value = SelectableItem.problemStatus[SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active")];
         }
         if (code.CodeSystem != null && code.CodeSystem.ToLower().Contains("snomed"))
         {
            this.Rows[e.wrapper.location.Value.Y].Cells["Type"].Value = SelectableItem.problemType[SelectableObject.getIndexFromData(SelectableItem.problemType, "Problem")];
         }
         // Commits the binding source, then flags the current cell dirty before ending the edit so
         // the grid pushes the new values, then clears the flag.
         bs.EndEdit();
         NotifyCurrentCellDirty(true);
         EndEdit();
         NotifyCurrentCellDirty(false);
         //this is needed to make sure it is registered as dirty and need to be saved... if description/text changed.
         if (doTextRowChangeEvent)
         {
            OnTextChanged(null);
            if (ProblemListChanged != null)
               ProblemListChanged(this, null);
         }
      }
      void myTable_RowChanged(object sender, DataRowChangeEventArgs e)
      {
      }

      /// <summary>
      /// Shows a text summary of the first selected row, with a Not Set line when both code and
      /// null flavor are empty.
      /// </summary>
      protected override void displayDetails(object sender, EventArgs e)
      {
         if (disposalStarted)
            return;
         DataGridViewSelectedRowCollection selRows = SelectedRows;
         if (selRows == null || selRows.Count < 1)
            return;
         DataGridViewRow active_row = selRows[0];
         if (active_row.DataBoundItem == null || !(active_row.DataBoundItem is DataRowView))
            return;
         DataRowView drv = (DataRowView)active_row.DataBoundItem;
         if (drv.Row == null)
            return;
         DataRow row = drv.Row;
         string code = row.getStringValueForColumn("Code");
         string problem = row.getStringValueForColumn("Problem");
         string codesystem = row.getStringValueForColumn("CodeSystem");
         string nullflavor = row.getStringValueForColumn("Nullflavor");
         string valueset = row.getStringValueForColumn("ValueSet");
         MedRecProblem problemData = null;
         problemWrapper pw = row.getValueForColumn<problemWrapper>("problemWrapper");
         // Translation codes come from the wrapper's problem when present, otherwise from a
         // MedRecProblem column.
         if (pw != null && pw.Problem != null)
            problemData = pw.Problem;
         if (problemData == null)
            problemData = row.getValueForColumn<MedRecProblem>("MedRecProblem");
         //Gets problem data from appropriate grid
         StringBuilder sb = new StringBuilder();
         sb.Append("Problem (Code):").Append(Environment.NewLine);
         if (!string.IsNullOrEmpty(code) || !string.IsNullOrEmpty(nullflavor))
         {
            sb.Append("\t");
            sb.Append("Code: ").Append(!string.IsNullOrEmpty(code) ? code : string.Empty).Append(Environment.NewLine);
            sb.Append("\t");
            sb.Append("Description: ").Append(!string.IsNullOrEmpty(problem) ? problem : string.Empty).Append(Environment.NewLine);
            sb.Append("\t");
            sb.Append("Code System: ").Append(!string.IsNullOrEmpty(codesystem) ? codesystem : string.Empty).Append(Environment.NewLine);
            sb.Append("\t");
            sb.Append("Value Set: ").Append(!string.IsNullOrEmpty(valueset) ? valueset : string.Empty).Append(Environment.NewLine);
            sb.Append("\t");
            sb.Append("Null Flavor: ").Append(!string.IsNullOrEmpty(nullflavor) ? nullflavor : string.Empty).Append(Environment.NewLine);
            // Each translation code is numbered from 1 and listed with code, description, code
            // system name and code system.
            if (problemData != null && problemData.TranslationCodeList.NotNullOrEmpty())
            {
               sb.Append("\t").Append("Translation Codes").Append(Environment.NewLine);
               for (int i = 0; i < problemData.TranslationCodeList.Count; i++)
               {
                  Code translationCode = problemData.TranslationCodeList[i];
                  sb.Append("\t\t").Append("Translation Code #").Append((i + 1).ToString()).Append(Environment.NewLine);
                  sb.Append("\t\t\t").Append("Code: ").Append(!string.IsNullOrEmpty(translationCode.CodeStr) ? translationCode.CodeStr : string.Empty).Append(Environment.NewLine);
                  sb.Append("\t\t\t").Append("Description: ").Append(!string.IsNullOrEmpty(translationCode.Description) ? translationCode.Description : string.Empty).Append(Environment.NewLine);
                  sb.Append("\t\t\t").Append("Code System Name: ").Append(!string.IsNullOrEmpty(translationCode.codeSystemName) ? translationCode.codeSystemName : string.Empty).Append(Environment.NewLine);
                  sb.Append("\t\t\t").Append("Code System: ").Append(!string.IsNullOrEmpty(translationCode.CodeSystem) ? translationCode.CodeSystem : string.Empty).Append(Environment.NewLine);
               }
            }
         }
         else
            sb.Append("\t").Append("Not Set");
         CustomMessageBox.ShowBox("Details", sb.ToString(), false);
      }
      /// <summary>
      /// Raised after translation codes are saved, after a code-finder pick, and once per problem
      /// string on each handled cell change.
      /// </summary>
      public event EventHandler<EventArgs> ProblemListChanged;
      /// <summary>
      /// Merges rows from earlier XML into the grid. lockLinkingData stays set throughout so the
      /// cell-change handler does not turn imported values into problem updates.
      /// </summary>
      public override void addOldData(DateTime date, string xml)
      {
         if (disposalStarted)
            return;
         lockLinkingData = true;
         DataTable dt = new DataTable();
         loadDataTable(xml, dt);
         // Adds any missing column used below, because reading a column a DataTable does not have
         // throws.
         if (dt.Columns["Date"] == null)
            dt.Columns.Add("Date");
         if (dt.Columns["Type"] == null)
            dt.Columns.Add("Type");
         if (dt.Columns["Primary"] == null)
            dt.Columns.Add("Primary");
         if (dt.Columns["Problem"] == null)
            dt.Columns.Add("Problem");
         foreach (DataRow row in dt.Rows)
         {
            row["Date"] = format(date);
            // Imported rows never arrive as primary.
            row["Primary"] = ((RadioColumn)Columns["Primary"]).FalseValue;
            DataRow oldRowWithSameTypeAndProblem = null;
            // Matching compares Problem and Type as strings; when several current rows match, the
            // last one wins.
            foreach (DataRow rowcurrent in myTable.Rows)
            {
               if (row["Problem"].ToString().Equals(rowcurrent["Problem"].ToString()) && row["Type"].ToString().Equals(rowcurrent["Type"].ToString()))
               {
                  oldRowWithSameTypeAndProblem = rowcurrent;
               }
            }
            //If a problem exist with the same problem and type as this one
            if (oldRowWithSameTypeAndProblem != null)
            {
               //Update old row's date to be newer date
               DateTime currentDate = DateTime.MinValue;
               DateTime newDate = DateTime.MinValue;
               // The older row is replaced only when both dates parse and the current one is
               // earlier. If either date fails to parse, or the current row is as new or newer,
               // the imported row is dropped.
               if (DateTime.TryParse(oldRowWithSameTypeAndProblem["Date"].ToString(), out currentDate) && DateTime.TryParse(row["Date"].ToString(), out newDate))
               {
                  if (currentDate < newDate)
                  {//Saem value removing old and adding new....
                     myTable.Rows.Remove(oldRowWithSameTypeAndProblem);
                     myTable.ImportRow(row);
                  }
               }
            }
            else //no problems with the same typeand problem... put this in the grid...
            {
               myTable.ImportRow(row);
            }
         }
         lockLinkingData = false;
      }

      /// <summary>
      /// When a grid row is removed, deletes the linked file of its wrapper. Rows without a wrapper
      /// or with fid below 1 are left alone, and every exception is swallowed.
      /// </summary>
      protected override void removeRowExtended(int rowIndex)
      {
         if (disposalStarted)
            return;
         if (rowIndex < 0)
            return;
         try
         {
            //We need to get the fid and illete the form...
            DataTable dt = (DataTable)((BindingSource)DataSource).DataSource;
            if (rowIndex >= dt.Rows.Count)
               return;
            DataRow row = dt.Rows[rowIndex];
            if (row.RowState.Equals(DataRowState.Deleted))
               return;
            string name = row["Problem"].ToString();

            problemWrapper pw = null;
            
            try
            {
               pw = row.getValueForColumn<problemWrapper>("problemWrapper");
            }
            catch(Exception)
            {
            }
            if (pw == null)
               return;//Not a valid medrec... so nothing to delete since we did not ad it to Eforms....
            if (pw.fid < 1)
               return;
            admin.removeEHRFile(pw.fid,
                                  NORMETOAdmin.DataViewType.Problem);
            if (problemListEH != null)
               problemListEH(null, null);
         }
         catch (Exception)
         {
         }
      }
      /// <summary>
      /// True only when the Type cell value equals the string Diagnosis.
      /// </summary>
      private bool isDaignosis(int row)
      {
         return "Diagnosis".Equals(Rows[row].Cells["Type"].Value);
      }
      /// <summary>
      /// Paints radio cells by hand: background always, the button only on diagnosis rows, shown as
      /// selected when the cell value equals TrueValue. Marking the event handled stops default
      /// painting, so other rows show an empty cell.
      /// </summary>
      protected override void OnCellPainting(DataGridViewCellPaintingEventArgs e)
      {
         if (disposalStarted)
            return;
         if (e.RowIndex > -1 && e.ColumnIndex > -1 && Columns[e.ColumnIndex] is RadioColumn)
         {
            //We are using a customized column. We need to do this to show the radio button
            e.PaintBackground(e.CellBounds, true);
            if (isDaignosis(e.RowIndex))
            {
               bool top = ((RadioColumn)Columns[e.ColumnIndex]).TrueValue.Equals(e.Value);
               RadioColumn.Paint(e.Graphics, e.CellBounds, top);
            }
            e.Handled = true;
            return;
         }
         base.OnCellPainting(e);
      }
      /// <summary>
      /// Clicks on the radio cell of a non-diagnosis row stop here, so they never reach the value
      /// change that would mark the row primary.
      /// </summary>
      protected override void OnCellClick(DataGridViewCellEventArgs e)
      {
         if (disposalStarted)
            return;
         if (e.RowIndex > -1 && e.ColumnIndex > -1 && Columns[e.ColumnIndex] is RadioColumn)
         {
            if (!isDaignosis(e.RowIndex))
            {//Not a diagnosis if the click event bubbles up here the value changed will happen an it will be marked as the primary one... Dont bubble up.
               return;
            }
         }
         base.OnCellClick(e);
      }
      /// <summary>
      /// Reacts to any committed cell change unless lockLinkingData is set; button cells are
      /// ignored. Type and Problem changes get extra handling, then every handled change rebuilds
      /// the row's problems and raises ProblemListChanged.
      /// </summary>
      private void ProblemGridField_CellValueChanged(Object sender, DataGridViewCellEventArgs e)
      {
         if (lockLinkingData)
            return;
         //Get Current Cell
         DataGridViewCell cell = Rows[e.RowIndex].Cells[e.ColumnIndex];
         if (cell is DataGridViewButtonCell)
         {
            return;
         }
         //Primary OR Secondary
         if (Columns["Type"].Index.Equals(e.ColumnIndex))
         {
            // The first row switched to Diagnosis becomes primary only when no row in the grid
            // already holds the Primary value.
            if (isDaignosis(e.RowIndex))
            {
               bool primaryset = false;
               //Check every Row for a primary diagnosis
               foreach (DataGridViewRow row in Rows)
               {
                  if (((RadioColumn)Columns["Primary"]).TrueValue.Equals(row.Cells["Primary"].Value))
                  {
                     primaryset = true;
                     break;
                  }
               }
               if (!primaryset)
                  Rows[e.RowIndex].Cells["Primary"].Value = ((RadioColumn)Columns["Primary"]).TrueValue;
            }
         }
         else if (Columns["Problem"].Index.Equals(e.ColumnIndex))
         {
            //Gets clicked row
            if (cell.OwningRow.DataBoundItem != null && cell.OwningRow.DataBoundItem is DataRowView)
            {
               DataRow row = ((DataRowView)cell.OwningRow.DataBoundItem).Row;
               string problem_name = row.getStringValueForColumn("Problem");
               //Problem is a multi-select column. It needs to be parsed as well.
               if (!string.IsNullOrEmpty(problem_name))
               {
                  // A bracketed value is looked up by code after every square bracket is removed,
                  // so [ABC] searches for ABC. A match fills Code and CodeSystem, and Status
                  // becomes the first status entry's code whether or not a match was found.
                  if (problem_name.StartsWith("[") && problem_name.EndsWith("]"))
                  {
                     problem_name = problem_name.Replace("[", string.Empty);
                     problem_name = problem_name.Replace("]", string.Empty);
                     SelectableItem search_si = new SelectableItem(problem_name, null, null);
                     SelectableItem found_si = ValneVo.SearchList_GetFirstMatching(search_si, optionCodeSortedList, SelectableItem.CompareCode());
                     if (found_si != null)
                     {
                        row["Code"] = found_si.Code;
                        bool snomed = false;
                        row["CodeSystem"] = Code.getCodeSystemNameForCodeSystem(found_si.CodingSystem, out snomed);
                     }
                     row["Status"] = SelectableItem.problemStatus[0].Code;
                  }
               }
            }
            DataGridViewCell cellProblem = Rows[e.RowIndex].Cells["Problem"];
            DataGridViewCell cellCode = Rows[e.RowIndex].Cells["Code"];
            DataGridViewCell cellCodeSystem = Rows[e.RowIndex].Cells["Code System"];
            DataGridViewCell cellStatus = Rows[e.RowIndex].Cells["Status"];
            // A non-empty description is looked up by text. A match fills code and code system,
            // and a system name containing lowercase snomed sets Type to the Problem item.
            if (cellProblem.Value != null && cellProblem.Value is string && !((string)cellProblem.Value).Equals(string.Empty))
            {
               //Set detault code based of hidden list
               SelectableItem search_si = new SelectableItem(null, (string)cellProblem.Value, null);
               SelectableItem found_si = ValneVo.SearchList_GetFirstMatching(search_si, optionTextSortedList, SelectableItem.CompareText());
               if (found_si != null)
               {
                  cellCode.Value = found_si.Code;
                  bool snomed = false;
                  cellCodeSystem.Value = Code.getCodeSystemNameForCodeSystem(found_si.CodingSystem, out snomed);
                  if (cellCodeSystem != null && cellCodeSystem.Value.ToString().Contains("snomed"))
                  {
                     Rows[e.RowIndex].Cells["Type"].Value = SelectableItem.problemType[SelectableObject.getIndexFromData(SelectableItem.problemType, "Problem")];
                  }
               }
               // Fills the first status entry only when the status cell has no string value.
               if(string.IsNullOrEmpty(cellStatus.Value as string))
                  cellStatus.Value = SelectableItem.problemStatus[0];
            }
         }
         if (cell.OwningRow.DataBoundItem != null && cell.OwningRow.DataBoundItem is DataRowView)
         {
            DataRow drow = ((DataRowView)cell.OwningRow.DataBoundItem).Row;
            string problem = drow["Problem"].ToString();
            // Each string from the split description yields its own MedRecProblem built from the
            // same row.
            string[] problems = Utilities.toArray(problem);
            foreach (string problemString in problems)
            {
               SelectableItem probItem = null;
               var optionListArray = optionList.ToArray();
               // When found, the item is the shared optionList instance, so the next three lines
               // write the row's values onto that option itself.
               int foundIndex = SelectableObject.getIndex(optionListArray, problemString);
               if (foundIndex >= 0)
                  probItem = optionList[foundIndex];
               // With no matching option, the item takes the row's code and the whole unsplit
               // description.
               if (probItem == null)
                  probItem = new SelectableItem(drow["Code"].ToString(), problem);
               probItem.CodingSystem = drow.getStringValueForColumn("CodeSystem");
               probItem.Nullflavor = drow.getStringValueForColumn("Nullflavor");
               probItem.ValueSet = drow.getStringValueForColumn("ValueSet");
               // Unknown status falls back to Active and unknown type to Problem.
               int index = SelectableObject.getIndex(SelectableItem.problemStatus, drow["Status"].ToString());
               if (index < 0)
                  index = SelectableObject.getIndexFromData(SelectableItem.problemStatus, "Active");
               SelectableItem status = SelectableItem.problemStatus[index];
               int index2 = SelectableObject.getIndex(SelectableItem.problemType, drow["Type"].ToString());
               if (index2 < 0)
                  index2 = SelectableObject.getIndexFromData(SelectableItem.problemType, "Problem");
               DateTime d = DateTime.Today;
               if (!string.IsNullOrEmpty(drow["Date"].ToString()))
               {
                  DateTime.TryParse(drow["Date"].ToString(), out d);
               }
               else
               {
                  // Writes today's date into an empty Date cell with the lock set, so the write is
                  // not handled as a new edit.
                  lockLinkingData = true;
                  drow["Date"] = format(d);
                  lockLinkingData = false;
               }

               MedRecProblem separatedProblem = new MedRecProblem(
                     d,
                     0,
                     probItem,
                     status,
                     MedRecProblem.importDiagType.RALNEDOR);

               separatedProblem.notes = drow["Notes"].ToString();

               // A start date that does not parse leaves DateTime.MinValue, since TryParse assigns
               // the default on failure.
               DateTime.TryParse(drow["StartDate"].ToString(), out separatedProblem.startDate);
               separatedProblem.endDate = Utilities.readDateTime(drow["EndDate"].ToString());

               if (((RadioColumn)Columns["Primary"]).TrueValue.Equals(drow["Primary"]))
                  separatedProblem.primaryDiagnosis = true;
               separatedProblem.type = SelectableItem.problemType[index2];

               //Notify External EHR Lookup... may not be needed...
               if (externalListRow != null && externalListRow.Count > 0)
               {
                  int? index3 = null;
                  // Looks the row up by reference among external rows; the found index also
                  // selects the wrapper because both lists were filled in the same order.
                  if (ValneVo.ContainsReference(externalListRow, drow, out index3))
                  {
                     // The wrapper is updated and saved only when the rebuilt problem differs from
                     // its current one.
                     if (!externalListProblem[index3.Value].Problem.Equals(separatedProblem))
                     {
                        externalListProblem[index3.Value].Problem = separatedProblem;
                        externalListProblem[index3.Value].save(false);
                     }
                  }
               }


               if (ProblemListChanged != null)
                  ProblemListChanged(this, null);
            }
         }
      }
      /// <summary>
      /// Returns the codes of the active problems and prepares an Audit Log entry
      /// </summary>
      /// <param name="alAddWrap">AddWrapper For AuditLog to save in AL </param>
      /// <returns></returns>
      public string[] getActiveProblems(AuditLog_RecordAction.AddWrapper alAddWrap)
      {
         alAddWrap = null;
         var codes = new List<string>();
         DataTable dt = myTable;
         if (dt.NotNullOrEmpty())
         {
            foreach (DataRow row in dt.Rows)
            {
               try
               {
                  // Rows marked Deleted throw on value access, and the catch below then skips
                  // them.
                  if (row.RowState.Equals(DataRowState.Detached)) //The .row cant be blank since its part of the table
                  {
                     continue;
                  }
                  string code = row.getStringValueForColumn("Code");
                  string problem = row["Problem"].ToString();
                  string type = row.getStringValueForColumn("Type");
                  SelectableItem typeSI = ValneVo.SearchList_GetFirstMatching(new SelectableItem(type, null), SelectableItem.getProblemTypeCodeSortedList(), SelectableItem.CompareCode());
                  string status = row.getStringValueForColumn("Status");
                  SelectableItem statusSI = ValneVo.SearchList_GetFirstMatching(new SelectableItem(status, null), SelectableItem.getProblemStatusCodeSortedList(), SelectableItem.CompareCode());
                  if (!string.IsNullOrEmpty(code))
                  {
                     if (statusSI == null || string.IsNullOrEmpty(statusSI.Text) || statusSI.Text == "Active") //No status is treated as active for historical purposes
                        if (!codes.Contains(code))
                           codes.Add(code);
                  }
               }
               catch (Exception)
               {
                  //No status ... Not sure what to do...
               }
            }
         }
         // An audit entry of the problem-list subtype is built only when at least one code was
         // found.
         if (codes.NotNullOrEmpty())
         {
            // add to audit log

            AuditLog_RecordAction al = new AuditLog_RecordAction(acctid, null, false, null, DateTime.Today, "mcs", 0, NORMETOAdmin.DataType.Problem);

            al.subDataTypeList = new List<NORMETOAdmin.SubDataType>(){
               NORMETOAdmin.SubDataType.ProblemList};
            al.description = "Problem";
            alAddWrap = new AuditLog_RecordAction.AddWrapper(al);
         }
         return codes.ToArray();
      }
      /// <summary>
      /// Show Active Problems Only
      /// </summary>
      /// <param name="activeOnly">True: shows active Problems only. False: Shows all Problems</param>
      public void showActiveOnly(bool activeOnly)
      {
         try
         {
            if (activeOnly)
            {
               string status = SelectableItem.getCode(SelectableItem.problemStatus, "Active");
               BindingSource bs = ((BindingSource)DataSource);
               bs.Filter = Columns["Status"].DataPropertyName + "=" + status;
            }
            else
            {
               BindingSource bs = ((BindingSource)DataSource);
               bs.Filter = string.Empty;
            }
         }
         catch (Exception)
         {
         }
      }
      /// <summary>
      /// Hooks combo-box editing controls; removing the handler before adding it keeps one
      /// subscription when the grid reuses the same editing control.
      /// </summary>
      protected override void OnEditingControlShowing(DataGridViewEditingControlShowingEventArgs e)
      {
         if (disposalStarted)
            return;
         if (Columns[CurrentCell.ColumnIndex] is DataGridViewComboBoxColumn &&
                    e.Control is ComboBox)
         {
            ComboBox cbx = e.Control as ComboBox;
            if (cbx != null)
            {
               cbx.SelectionChangeCommitted -= new EventHandler(onCellValueChanged);
               cbx.SelectionChangeCommitted += new EventHandler(onCellValueChanged);
            }

         }
         base.OnEditingControlShowing(e);
      }
      /// <summary>
      /// For the Type column, pushes the chosen value into the cell as soon as it is picked and
      /// fills the cell addressed as Start Date with the current time when that cell is empty.
      /// </summary>
      private void onCellValueChanged(object sender, EventArgs e)
      {
         if (Columns[CurrentCell.ColumnIndex].Name == "Type")
         {
            ComboBox cbx = (ComboBox)sender;
            CurrentCell.Value = ((DataGridViewComboBoxEditingControl)sender).EditingControlFormattedValue;
            SelectableItem si = (SelectableItem)cbx.SelectedItem;
            if (si == null || CurrentCell == null)
               return;
            CalendarCell cell = this["Start Date", CurrentCell.RowIndex] as CalendarCell;
            if (string.IsNullOrEmpty(cell.Value.ToString()))
               cell.Value = DateTime.Now;
         }
      }


      /// <summary>
      /// Disposes the component container only when disposing is true and the container exists,
      /// then hands off to the base.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && (components != null))
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         this.components = new System.ComponentModel.Container();
      }
   }
}
