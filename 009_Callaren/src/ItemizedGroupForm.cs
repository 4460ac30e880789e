/*
 * A dialog that either edits an order or result group (Edit mode) or lets the user check lab order
 * or result files for a patient (Select mode), chosen by the mode and dataType in its Settings.
 * The constructor writes an audit view record for an existing group, builds the controls, then
 * runs setUI and load in that order: setUI binds the lab combo box and creates the item list
 * editor, both of which load and setPatient rely on. The uiSettings object is shared state: the
 * lab combo handler keeps its lab current, and Select-mode loading filters files by that lab. The
 * Save/Select button runs save, which validates, stores the group or collects the checked items,
 * and closes the dialog with OK only when no fatal error was recorded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ElteVel;
using normeto.libs;
using normeto.opti.utilities;
using VelteRix;
using UISettings = normeto.libs.UISettings;

namespace Callaren
{
	/// <summary>
	/// Implements I_AuditLog_Control, whose correctControlsPreProc and correctControlsPostProc
	/// hooks are defined near the end of the class.
	/// </summary>
	public class ItemizedGroupForm : Form, I_AuditLog_Control
	{
		/// <summary>
		/// Shared with the item editor: mode and dataType pick the layout, and lab is rewritten
		/// each time labCmbBx's selection changes.
		/// </summary>
		private Settings uiSettings;
		public Settings UiSettings { get { return uiSettings; } }
		/// <summary>
		/// Read only in Edit mode when no group is passed; its acctid and objList seed the patient
		/// and lab for a new group.
		/// </summary>
		private UISettings parentFormSettings;

		private ItemizedGroup itemizedGroup;
		public ItemizedGroup ItemizedGroup { get { return itemizedGroup; } }
		/// <summary>
		/// Filled by save in Select mode; the caller reads it through SelectedItemList after the
		/// dialog returns OK.
		/// </summary>
		private List<IUserListItem> selectedItemList;
		public List<IUserListItem> SelectedItemList { get { return selectedItemList; } }

		/// <summary>
		/// Created in setupListCtrl; setPatient writes the account id into its editFormSettings, so
		/// setPatient must not run before setupListCtrl.
		/// </summary>
		private UserListItemEdit itemListCtrlItemEdit;

		/// <summary>
		/// Set from the loaded group or by setPatient, and copied into the group on save.
		/// </summary>
		private int acctid;
		/// <summary>
		/// When true, audit entries are skipped and load does not call retrieveItemsForList for the
		/// group's item lists.
		/// </summary>
		private bool readOnly;

		public UserListCtrl PatientNotesListCtrl { get { return patientNotesListCtrl; } }
		public UserListCtrl ItemListCtrl { get { return itemListCtrl; } }

		private NORMETOControl.ControlWrapper ctrlWrap;

		private IContainer components = null;

		/// <summary>
		/// Opens the form editable, with no control wrapper.
		/// </summary>
		public ItemizedGroupForm(Settings settings, UISettings parentFormSettings, ItemizedGroup itemizedGroup)
			: this(settings, parentFormSettings, itemizedGroup, false, null)
		{
		}

		public ItemizedGroupForm(Settings settings, UISettings parentFormSettings, ItemizedGroup itemizedGroup, bool readOnly, NORMETOControl.ControlWrapper ctrlWrap)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

			uiSettings = settings;
			this.parentFormSettings = parentFormSettings;
			this.itemizedGroup = itemizedGroup;
			this.readOnly = readOnly;
			this.ctrlWrap = ctrlWrap;
			// A view is audited only for a stored group (id greater than zero), only when auditing
			// is on, and only when the form is editable.
			if(AuditLog_Status.auditLogIsEnabled() &&
				!readOnly &&
				this.itemizedGroup != null &&
				itemizedGroup.id > 0)
			{
				// Starts as a View record with DataType None; the type checks below fill in
				// dataType, table name and description.
				AuditLog_RecordAction br = new AuditLog_RecordAction(itemizedGroup.acctid, null, false, itemizedGroup.id, null, null, itemizedGroup.sourceTableNumber, null, NORMETOAdmin.DataType.None,
					NORMETOAdmin.DataViewType.None, NORMETOAdmin.DataActionType.View);
				if(itemizedGroup is OrderGroup)
				{
					br.dataType = NORMETOAdmin.DataType.OrderGroup;
					br.tableName = "order_groups";
					br.description = "Displaying Order Group";
				}
				else if(itemizedGroup is ResultGroup)
				{
					br.dataType = NORMETOAdmin.DataType.ResultGroup;
					br.tableName = "result_groups";
					br.description = "Displaying Result Group";
				}
				else br = null;
				AuditLog_RecordAction.add(br);
			}

			// Controls must exist before setUI touches them.
			InitializeComponent();

			uiSettings.icon = Icon;

			// setUI binds labCmbBx and creates itemListCtrlItemEdit, which load and setPatient
			// both use.
			setUI();
			load();

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		#region WinForm Ovrrides

		protected override void Dispose(bool disposing)
		{
			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "start"));

			if(disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);

			TempLog.addToList(new TempLog(NORMETOStackTrace.getTypeAndMethodStr(), "end"));
		}

		#endregion WinForm Ovrrides

		#region Interface Methods

		/// <summary>
		/// Edit mode shows the name, lab, patient and associated-groups fields; Edit mode with
		/// Result data additionally shows the contained files, message info, demographics, visit
		/// and notes panels. For example, Edit with Order shows the header fields but hides the
		/// result panels, and Select hides both sets so only the item list and buttons remain.
		/// </summary>
		private void setUI()
		{
			nameLbl.Visible = nameTB.Visible = nameTB.Enabled =
			labLbl.Visible = labCmbBx.Visible = labCmbBx.Enabled =
			patientLbl.Visible = patientTB.Visible = patientTB.Enabled =
			findPatientBtn.Visible = findPatientBtn.Enabled =
			associatedGroupsLbl.Visible = associatedGroupsLV.Visible = associatedGroupsLV.Enabled = uiSettings.mode.Equals(Settings.Mode.Edit);
			containedFilesLbl.Visible = containedFilesLV.Visible = containedFilesLV.Enabled =
			messageInfoLbl.Visible = messageInfoLV.Visible = messageInfoLV.Enabled =
			patientDemogLbl.Visible = patientDemogLV.Visible = patientDemogLV.Enabled =
			patientVisitLbl.Visible = patientVisitLV.Visible = patientVisitLV.Enabled =
			patientNotesLbl.Visible = patientNotesListCtrl.Visible = itemsLbl.Visible = patientNotesListCtrl.Enabled = uiSettings.mode.Equals(Settings.Mode.Edit) && uiSettings.dataType.Equals(Settings.DataType.Result);
			setupListCtrl();
		}

		/// <summary>
		/// Configures the item list and, for result groups, the notes list. The item list's own
		/// mode is the inverse of the form's: an Edit form gets a list in Select mode with the
		/// title suffix " Select", while a Select form keeps the list in Edit mode with check
		/// boxes. Any other form mode skips both branches and leaves the list in Edit mode.
		/// </summary>
		private void setupListCtrl()
		{
			string itemListCtrlTitle = MeldeVo.GetEnumDescription(uiSettings.dataType);
			Settings.Mode itemListCtrlMode = Settings.Mode.Edit;
			UserListCtrl.Settings itemListCtrlSetting = new UserListCtrl.Settings();
			itemListCtrlSetting.autoResizeColumns = true;

			if(uiSettings.mode.Equals(Settings.Mode.Edit))
			{
				//Lab
				labCmbBx.SelectedIndexChanged -= labCmbBx_SelectedIndexChanged;
				labCmbBx.DataSource = ItemizedGroup.getLabDT();
				labCmbBx.DisplayMember = "LabName";
				labCmbBx.ValueMember = "LabEnum";
				labCmbBx.SelectedIndexChanged += labCmbBx_SelectedIndexChanged;
				labCmbBx_SelectedIndexChanged(null, null);

				itemListCtrlTitle = itemListCtrlTitle + " Select";
				itemListCtrlMode = Settings.Mode.Select;

				saveSelectBtn.Text = "Save";
				saveSelectBtn.Size = new Size(81, 30);

				// With the result panels hidden, the list moves up to y=130 under the header
				// fields, the form is held at least 500 tall, and the list is made 350 tall and
				// anchored on all sides so it stretches with the form.
				if(uiSettings.dataType.Equals(Settings.DataType.Order))
				{
					itemListCtrl.MaximumSize = new Size(0, 0);
					itemListCtrl.Location = new Point(0, 130);
					MinimumSize = new Size(Size.Width, 500);
					Size = MinimumSize;
					itemListCtrl.Size = new Size(cniPanel1.Size.Width, 350);
					itemListCtrl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
				}
				else if(uiSettings.dataType.Equals(Settings.DataType.Result))
				{
					////Patient Notes
					List<ColumnHeader> columns = new List<ColumnHeader>();

					ColumnHeader col = new ColumnHeader();
					col.Name = "text";
					col.Text = "Note";
					col.Width = 540;
					columns.Add(col);

					var itemListCtrl2ItemEdit = new Note.SubUserListItemEdit(new UserListCtrl.Settings(columns, false));
					itemListCtrl2ItemEdit.showDialogEditForm2 = AbeoLibsExtend.Note.SubUserListItemEdit.showDialogEditForm;
					itemListCtrl2ItemEdit.readOnly = readOnly;
					itemListCtrl2ItemEdit.parentCtrlWrap = ctrlWrap;
					patientNotesListCtrl.setup(itemListCtrl2ItemEdit);
				}
			}
			else if(uiSettings.mode.Equals(Settings.Mode.Select))
			{
				// Select mode shows check boxes, adds ControlSettings entries for the delete
				// button and delete menu item, and makes the list fill the whole panel.
				itemListCtrlSetting.sortDisplayList = File.sortDisplayItemList;
				itemListCtrlSetting.showCheckBoxes = true;
				itemListCtrlSetting.setControlSettings(new ControlSettings("DeleteBtn", false, false));
				itemListCtrlSetting.setControlSettings(new ControlSettings("DeleteTSMI", false, false));
				itemListCtrl.MaximumSize = new Size(0, 0);
				itemListCtrl.Location = new Point(0, 0);
				itemListCtrl.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);

				MinimumSize = new Size(Size.Width, 439);
				Size = MinimumSize;
				itemListCtrl.Size = new Size(cniPanel1.Size.Width, cniPanel1.Size.Height);

				saveSelectBtn.Text = "Select";
				saveSelectBtn.Size = new Size(95, 30);
				// The buttons are packed to the left edge: Select spans x=4 to 99 and Cancel
				// starts at 105, leaving a 6 pixel gap.
				saveSelectBtn.Location = new Point(4, saveSelectBtn.Location.Y);

				cancelBtn.Location = new Point(105, cancelBtn.Location.Y);
			}

			// Five columns shared by both modes: Acctid, Number, Date, Name, Status.
			List<ColumnHeader> columns3 = new List<ColumnHeader>();

			ColumnHeader col3 = new ColumnHeader();
			col3.Name = "acctidCol";
			col3.Text = "Acctid";
			columns3.Add(col3);

			col3 = new ColumnHeader();
			col3.Name = "numberCol";
			col3.Text = "Number";
			columns3.Add(col3);

			col3 = new ColumnHeader();
			col3.Name = "dateCol";
			col3.Text = "Date";
			columns3.Add(col3);

			col3 = new ColumnHeader();
			col3.Name = "nameCol";
			col3.Text = "Name";
			columns3.Add(col3);

			col3 = new ColumnHeader();
			col3.Name = "statusCol";
			col3.Text = "Status";
			columns3.Add(col3);

			itemListCtrlSetting.columns = columns3;

			// The item editor gets its own Settings built from the inverse mode and the same data
			// type, plus the current lab, so its selection can be narrowed to the group's lab.
			Settings settings = (new Settings(itemListCtrlTitle, itemListCtrlMode, (uiSettings.dataType)));
			settings.lab = uiSettings.lab;
			itemListCtrlItemEdit = new File.SubUserListItemEdit(itemListCtrlSetting, settings, uiSettings);
			itemListCtrlItemEdit.showDialogEditForm2 = AbeoLibsExtend.File.SubUserListItemEdit.showDialogEditForm;
			itemListCtrlItemEdit.readOnly = readOnly;
			itemListCtrlItemEdit.parentCtrlWrap = ctrlWrap;
			itemListCtrl.setup(itemListCtrlItemEdit);
		}

		/// <summary>
		/// Edit mode fills the form from itemizedGroup, or from parentFormSettings for a new group;
		/// Select mode fetches and filters the patient's files. Either way the result ends in
		/// itemListCtrl, and itemizedListItems stays null when nothing is found.
		/// </summary>
		private void load()
		{
			List<IUserListItem> itemizedListItems = null;
			if(uiSettings.mode.Equals(Settings.Mode.Edit))
			{
				if(itemizedGroup != null)
				{
					acctid = itemizedGroup.acctid;
					setPatient(itemizedGroup.acctid);
					nameTB.Text = itemizedGroup.orderName != null ? itemizedGroup.orderName : string.Empty;
					// The handler is detached while the group's lab is selected, then run by hand
					// so uiSettings.lab matches the group; the combo is then disabled so a stored
					// group's lab can't change.
					labCmbBx.SelectedIndexChanged -= labCmbBx_SelectedIndexChanged;
					labCmbBx.SelectedValue = itemizedGroup.lab;
					labCmbBx.SelectedIndexChanged += labCmbBx_SelectedIndexChanged;
					labCmbBx_SelectedIndexChanged(null, null);
					labCmbBx.Enabled = false;

					if(uiSettings.dataType.Equals(Settings.DataType.Result))
					{
						associatedGroupsLbl.Text = "Associated Order Groups:";
						// Each of the three tables becomes two-column rows: Desc in column 0 and
						// Value in column 1; a null or empty table adds nothing.
						if(itemizedGroup.msgInfoDT != null && itemizedGroup.msgInfoDT.Rows.Count > 0)
						{
							foreach(DataRow dataRow in itemizedGroup.msgInfoDT.Rows)
							{
								List<string> itemStrList = new List<string>();
								ValneVo.setStrValueAtIndex(ref itemStrList, dataRow.getStringValueForColumn("Desc"), 0);
								ValneVo.setStrValueAtIndex(ref itemStrList, dataRow.getStringValueForColumn("Value"), 1);
								ListViewItem item = new ListViewItem(itemStrList.ToArray());
								messageInfoLV.Items.Add(item);
							}
						}

						//Populate Patient Demographics
						if(itemizedGroup.patDemographicsDT != null && itemizedGroup.patDemographicsDT.Rows.Count > 0)
						{
							foreach(DataRow dataRow in itemizedGroup.patDemographicsDT.Rows)
							{
								List<string> itemStrList = new List<string>();
								ValneVo.setStrValueAtIndex(ref itemStrList, dataRow.getStringValueForColumn("Desc"), 0);
								ValneVo.setStrValueAtIndex(ref itemStrList, dataRow.getStringValueForColumn("Value"), 1);
								ListViewItem item = new ListViewItem(itemStrList.ToArray());
								patientDemogLV.Items.Add(item);
							}
						}

						//Populate Patient Visit
						if(itemizedGroup.patVisitDT != null && itemizedGroup.patVisitDT.Rows.Count > 0)
						{
							foreach(DataRow dataRow in itemizedGroup.patVisitDT.Rows)
							{
								List<string> itemStrList = new List<string>();
								ValneVo.setStrValueAtIndex(ref itemStrList, dataRow.getStringValueForColumn("Desc"), 0);
								ValneVo.setStrValueAtIndex(ref itemStrList, dataRow.getStringValueForColumn("Value"), 1);
								ListViewItem item = new ListViewItem(itemStrList.ToArray());
								patientVisitLV.Items.Add(item);
							}
						}

						patientNotesListCtrl.loadItemList(itemizedGroup.patNoteList.CastListToBase<Note, IUserListItem>());
					}
					else if(uiSettings.dataType.Equals(Settings.DataType.Order))
						associatedGroupsLbl.Text = "Retrieved Result Groups:";

					//Populate Associated Result Groups
					if(!readOnly)
						ItemInfo.retrieveItemsForList(itemizedGroup.assocInfoList);
					if(ValneVo.NotNullOrEmpty(itemizedGroup.assocInfoList))
					{
						foreach(ItemInfo itemInfo in itemizedGroup.assocInfoList)
						{
							if(itemInfo.item == null)
								continue;
							if(!(itemInfo.item is ItemizedGroup))
								continue;
							ItemizedGroup med = (ItemizedGroup)itemInfo.item;
							List<string> itemStrList = new List<string>();
							// Columns are id, placer order number and filler order number; the Tag
							// keeps the group so a double-click can open it.
							ValneVo.setStrValueAtIndex(ref itemStrList, med.id.Value.ToString(), 0);
							ValneVo.setStrValueAtIndex(ref itemStrList, med.placerOrderNumber, 1);
							ValneVo.setStrValueAtIndex(ref itemStrList, med.fillerOrderNumber, 2);
							ListViewItem m = new ListViewItem(itemStrList.ToArray());
							m.Tag = med;
							associatedGroupsLV.Items.Add(m);
						}
					}
					if(!readOnly)
						ItemInfo.retrieveItemsForList(itemizedGroup.itemInfoList);
					if(ValneVo.NotNullOrEmpty(itemizedGroup.itemInfoList))
					{
						//item list contains result/order type items.
						foreach(ItemInfo itemInfo in itemizedGroup.itemInfoList)
						{
							if(itemInfo.item == null)
								continue;

							// Every retrieved item enters the item list, whatever the data type.
							ValneVo.Add(ref itemizedListItems, (IUserListItem)itemInfo.item);

							// For result groups, each LabResult file is walked through its
							// observation requests and results. Each result's ItemInfoList is
							// rebuilt from its XML, and only fileWithData entries are listed as
							// contained files.
							if(uiSettings.dataType.Equals(Settings.DataType.Result))
								if(itemInfo.item is File && ((File)itemInfo.item).obj is LabResult)
								{
									LabResult labResult = (LabResult)((File)itemInfo.item).obj;
									if(ValneVo.NotNullOrEmpty(labResult.ObservationRequests))
									{
										foreach(ObservationRequest obr in labResult.ObservationRequests)
										{
											if(ValneVo.NotNullOrEmpty(obr.Results))
											{
												foreach(ObservationResult obx in obr.Results)
												{
													obx.ItemInfoList = ItemInfo.getListFromStr(obx.ItemInfoListXml);
													if(ValneVo.NotNullOrEmpty(obx.ItemInfoList))
													{
														foreach(ItemInfo subItemInfo in obx.ItemInfoList)
														{
															if(!subItemInfo.parentType.Equals(ItemInfo.ParentType.fileWithData))
																continue;

															// A failed retrieval stops the remaining entries of
															// this result only; the outer loops carry on.
															if(!subItemInfo.retrieveItem())
																break;
															if(!readOnly)
																AuditLog_RecordAction.convertAndAdd2(subItemInfo.alAddWrapListFile, NORMETOAdmin.DataActionType.View,
																	"Displaying", "details in list");

															File itemInfoFile = (File)subItemInfo.item;

															List<string> itemStrList4 = new List<string>();
															ValneVo.setStrValueAtIndex(ref itemStrList4, itemInfoFile.filename, 0);
															ListViewItem lvItem4 = new ListViewItem(itemStrList4.ToArray());
															lvItem4.Tag = itemInfoFile;
															containedFilesLV.Items.Add(lvItem4);
														}
													}
												}
											}
										}
									}
								}
						}
					}
				}
				else
				{
					// For a new group, the patient comes from the parent's acctid and the lab from
					// any OrderGroupCtrl or ResultGroupCtrl in objList; a later match overrides an
					// earlier one. The handler stays attached here, so a change of selection also
					// updates uiSettings.lab.
					if(parentFormSettings != null)
					{
						setPatient(parentFormSettings.acctid);

						if(ValneVo.NotNullOrEmpty(parentFormSettings.objList))
						{
							foreach(var obj in parentFormSettings.objList)
							{
								if(obj is OrderGroupCtrl)
								{
									OrderGroupCtrl orderGroupCtrl = (OrderGroupCtrl)obj;
									labCmbBx.SelectedValue = (ItemizedGroup.Lab)orderGroupCtrl.LabCmbBx.SelectedValue;
								}
								else if(obj is ResultGroupCtrl)
								{
									ResultGroupCtrl resultGroupCtrl = (ResultGroupCtrl)obj;
									labCmbBx.SelectedValue = (ItemizedGroup.Lab)resultGroupCtrl.LabCmbBx.SelectedValue;
								}
							}
						}
					}
				}
			}
			else if(uiSettings.mode.Equals(Settings.Mode.Select))
			{
				// Orders pass 3 and results pass 1 to getEHRFiles; each file's data is then
				// deserialized into the matching type, and its lab is copied from the result.
				List<File> list = null;
				File[] ehrFileArr = null;
				if(uiSettings.dataType.Equals(Settings.DataType.Order))
				{
					AuditLog_RecordAction.AddWrapper arw = null;
					ehrFileArr = NORMETOAdmin.Admin.getEHRFiles(uiSettings.acctid, 3, out arw);
					if(!readOnly)
						AuditLog_RecordAction.convertAndAdd(arw, NORMETOAdmin.DataActionType.View, "Displaying Lab Orders in list");

					//load file data into memory
					if(NORMETOArray.NotNullOrEmpty(ehrFileArr))
					{
						for(int i = 0; i < ehrFileArr.Length; i++)
						{
							// If deserialization yields null, obj stays null and the lab is left
							// unset; such files are removed below.
							ehrFileArr[i].obj = NORMETOAdmin.Deserialize<BasicOrder>(Wrapper.ByteArrayToStr(ehrFileArr[i].data));
							if(ehrFileArr[i].obj == null)
								continue;
							ehrFileArr[i].lab = (ItemizedGroup.Lab)((BasicOrder)ehrFileArr[i].obj).Lab;
						}
					}
				}
				else if(uiSettings.dataType.Equals(Settings.DataType.Result))
				{
					AuditLog_RecordAction.AddWrapper arw = null;
					//not specifying any values because we will only be showing labresults.
					ehrFileArr = NORMETOAdmin.Admin.getEHRFiles(uiSettings.acctid, 1, out arw);
					if(!readOnly)
						AuditLog_RecordAction.convertAndAdd(arw, NORMETOAdmin.DataActionType.View, "Displaying Lab Results in list");

					//load file data into memory
					if(NORMETOArray.NotNullOrEmpty(ehrFileArr))
					{
						for(int i = 0; i < ehrFileArr.Length; i++)
						{
							ehrFileArr[i].obj = NORMETOAdmin.Deserialize<LabResult>(Wrapper.ByteArrayToStr(ehrFileArr[i].data));
							if(ehrFileArr[i].obj == null)
								continue;
							ehrFileArr[i].lab = (ItemizedGroup.Lab)((LabResult)ehrFileArr[i].obj).Lab;
						}
					}
				}
				list = NORMETOArray.ToList(ehrFileArr);
				if(ValneVo.NotNullOrEmpty(list))
				{
					// The loop runs backward so RemoveAt doesn't shift entries still to be
					// visited: for [a, b(null obj), c], i=2 keeps c, i=1 removes b, and i=0 keeps
					// a.
					for(int i = list.Count - 1; i >= 0; i--)
					{
						var file = list[i];
						if(file.obj == null)
						{
							list.RemoveAt(i);
							continue;
						}
					}
				}
				// The list is sorted with the same lab comparer used by the search, which keeps
				// only files whose lab equals uiSettings.lab; the survivors are then sorted by
				// fid.
				ValneVo.Sort(ref list, File.CompareLab());
				File searchFile = new File();
				searchFile.lab = uiSettings.lab;
				list = ValneVo.SearchList_GetAllMatching(searchFile, list, File.CompareLab());
				ValneVo.Sort(ref list, File.CompareFid(), true);

				itemizedListItems = list.CastListToBase<File, IUserListItem>();
			}

			itemListCtrl.loadItemList(itemizedListItems);
		}

		/// <summary>
		/// Returns false, after showing every fatal message in one box, when validation fails;
		/// otherwise returns true. In Edit mode it requires at least one item, creates the group if
		/// it is new, copies the form fields in, and rebuilds the item list before saving. In
		/// Select mode it only collects the checked items.
		/// </summary>
		private bool save()
		{
			NORMETOErrorTracker errTracker = new NORMETOErrorTracker();

			if(uiSettings.mode.Equals(Settings.Mode.Edit))
			{
				if(!ValneVo.NotNullOrEmpty(itemListCtrl.ItemList))
					errTracker.addStr("Please add items to this group.", true);
				else
				{
					ItemInfo.ItemType itemType = ItemInfo.ItemType.None;
					if(uiSettings.dataType.Equals(Settings.DataType.Order))
					{
						if(itemizedGroup == null)
							itemizedGroup = new OrderGroup();
						itemType = ItemInfo.ItemType.Order;
					}
					else if(uiSettings.dataType.Equals(Settings.DataType.Result))
					{
						if(itemizedGroup == null)
							itemizedGroup = new ResultGroup();
						itemType = ItemInfo.ItemType.Result;
					}
					itemizedGroup.acctid = acctid;
					itemizedGroup.orderName = nameTB.Text;
					// SelectedValue holds an ItemizedGroup.Lab, which is stored on the group as
					// its int value.
					itemizedGroup.lab = (int)(((ItemizedGroup.Lab)labCmbBx.SelectedValue));
					if(uiSettings.dataType.Equals(Settings.DataType.Result))
						itemizedGroup.patNoteList = ValneVo.CastListToDerived<IUserListItem, Note>(patientNotesListCtrl.ItemList);
					List<File> files = ValneVo.CastListToDerived<IUserListItem, File>(itemListCtrl.ItemList);
					// Cleared so the stored item list exactly mirrors the current list: each file
					// becomes an ehrFile ItemInfo with the "ehr_file" source, the group's item
					// type and the file's fid.
					itemizedGroup.itemInfoList = null; //remove all item ids so everything can be reset
					if(ValneVo.NotNullOrEmpty(files))
					{
						foreach(File f in files)
							ValneVo.AddValue(ref itemizedGroup.itemInfoList, new ItemInfo(ItemInfo.ParentType.ehrFile, "ehr_file", itemType, (long)f.fid, f));
					}
					//OrderGroup save
					if(itemizedGroup is OrderGroup)
					{
						OrderGroup orderGroup = (OrderGroup)itemizedGroup;
						// The first order supplies the placer order number, and it is an error if
						// that order has no OrderID. Every order's lab must match the group's lab;
						// each mismatch adds its own message.
						for(Int32 fileLoop = 0; fileLoop < files.Count; fileLoop++)
						{
							File f = files[fileLoop];
							BasicOrder bo = (BasicOrder)f.obj;
							if(fileLoop == 0)
							{
								if(string.IsNullOrEmpty(bo.OrderID))
									errTracker.addStr("The first Order in the Order Group is missing a Placer Order Number.", true);
								else
									orderGroup.placerOrderNumber = bo.OrderID;
							}
							if(!itemizedGroup.lab.Equals(bo.Lab))
								errTracker.addStr("Order (" + bo.OrderID + ") does not match the lab set for this Order Group.", true);
						}
						if(!errTracker.ContainsFatalError)
						{
							// The insert or update result doesn't feed errTracker; on false, the
							// only reaction is a warning when outsideSave reports Deleted.
							if(!orderGroup.sqlInsertUpdate<OrderGroup>(NORMETOAdmin.DataViewType.OrderGroup, true))
							{
								if(orderGroup.outsideSave.Equals(NORMETOObject.OutsideSave.Deleted))
									CustomMessageBox.ShowBox("Warning", "This Order Group has been deleted.", true);
							}
						}
					}
					else if(itemizedGroup is ResultGroup)
					{
						ResultGroup resultGroup = (ResultGroup)itemizedGroup;
						// The first file supplies the placer and filler numbers; the empty-list
						// check above means a file is present. No lab check runs for result
						// groups.
						File file = files[0];
						LabResult labResult = (LabResult)file.obj;
						if(labResult.OrderRequest != null)
						{
							resultGroup.placerOrderNumber = labResult.OrderRequest.PlacerOrderNumber;
							resultGroup.fillerOrderNumber = labResult.OrderRequest.FillerOrderNumber;
						}

						if(!resultGroup.sqlInsertUpdate<ResultGroup>(NORMETOAdmin.DataViewType.ResultGroup, true))
						{
							if(resultGroup.outsideSave.Equals(NORMETOObject.OutsideSave.Deleted))
								CustomMessageBox.ShowBox("Warning", "This Result Group has been deleted.", true);
						}
					}
				}
			}
			else if(uiSettings.mode.Equals(Settings.Mode.Select))
			{
				// Select mode reads the checked rows, and fails only when none are checked.
				selectedItemList = itemListCtrl.getSelectedItems();
				if(!ValneVo.NotNullOrEmpty(selectedItemList))
					errTracker.addStr("Please select items to add.", true);
			}
			if(errTracker.ContainsFatalError)
			{
				CustomMessageBox.ShowBox("Warning", errTracker.ErrorMsg, true);
				return false;
			}
			return true;
		}
		#endregion interface methods

		#region UI Events

		/// <summary>
		/// Keeps uiSettings.lab in step with the combo box; setupListCtrl and load also call this
		/// directly after changing the selection with the handler detached.
		/// </summary>
		private void labCmbBx_SelectedIndexChanged(object sender, EventArgs e)
		{
			uiSettings.lab = (ItemizedGroup.Lab)labCmbBx.SelectedValue;
		}

		private void findPatientBtn_Click(object sender, EventArgs e)
		{
			// getPat reports the chosen patient by calling patientSet_target.
			findPat.getPat(patientSet_target, true);
		}

		private void patientSet_target(object sender, EventArgs e)
		{
			// The account id arrives as the sender, as a string; anything that isn't a string
			// parsing as an int, such as null or "abc", is ignored, while "1234" becomes 1234.
			int _acctid = 0;
			if(!(sender is string && int.TryParse((string)sender, out _acctid))) return;

			setPatient(_acctid);
		}

		/// <summary>
		/// If the name lookup fails, nothing changes. Otherwise the account id is written to both
		/// this form and the item editor's settings, and the box shows it as "(1234) " followed by
		/// the name.
		/// </summary>
		private void setPatient(int acctid)
		{
			Patient patient = null;
			List<AuditLog_RecordAction.AddWrapper> arwList = null;
			if(!NORMETOAdmin.Admin.patientSelectName(out patient, acctid, out arwList))
				return;
			if(!readOnly)
				AuditLog_RecordAction.convertAndAdd(arwList, NORMETOAdmin.DataActionType.View, "Displaying Patient name", new List<NORMETOAdmin.SubDataType>(new NORMETOAdmin.SubDataType[] { NORMETOAdmin.SubDataType.Demographics }));
			this.acctid = itemListCtrlItemEdit.editFormSettings.acctid = acctid;
			AuditLog_RecordAction.AddWrapper arw = null;
			patientTB.Text = new StringBuilder("(").Append(acctid.ToString()).Append(") ").Append(patient.getName(out arw)).ToString();
		}

		/// <summary>
		/// Opens the double-clicked group in a nested editable dialog with new Settings and no
		/// parent settings, so its constructor may write its own audit view record.
		/// </summary>
		private void associatedGroupsLV_DoubleClick(object sender, EventArgs e)
		{
			if(associatedGroupsLV.SelectedItems.Count < 1)
				return;
			ListViewItem item = associatedGroupsLV.SelectedItems[0];
			if(item.Tag == null || !(item.Tag is ItemizedGroup))
				return;

			if(item.Tag is OrderGroup)
			{
				OrderGroup orderGroup = (OrderGroup)item.Tag;
				ItemizedGroupForm form = new ItemizedGroupForm(new Settings("Order Group Edit", Settings.Mode.Edit, Settings.DataType.Order), null, orderGroup);
				form.ShowDialog();
			}
			else if(item.Tag is ResultGroup)
			{
				ResultGroup resultGroup = (ResultGroup)item.Tag;
				ItemizedGroupForm form = new ItemizedGroupForm(new Settings("Result Group Edit", Settings.Mode.Edit, Settings.DataType.Result), null, resultGroup);
				form.ShowDialog();
			}
		}

		/// <summary>
		/// Fetches the file's bytes, writes Copy and View audit entries whatever readOnly is, and
		/// then passes the bytes with the file name to executeFile.
		/// </summary>
		private void containedFilesLV_DoubleClick(object sender, EventArgs e)
		{
			if(containedFilesLV.SelectedItems.Count < 1)
				return;
			ListViewItem item = containedFilesLV.SelectedItems[0];
			if(item.Tag == null || !(item.Tag is File))
				return;

			File file = (File)item.Tag;

			AuditLog_RecordAction.AddWrapper arw = null;
			byte[] fileData = NORMETOAdmin.Admin.getPatFile(file, out arw);
			AuditLog_RecordAction.convertAndAdd2(arw, NORMETOAdmin.DataActionType.Copy, "Copying", "for viewing");

			AuditLog_RecordAction.convertAndAdd2(arw, NORMETOAdmin.DataActionType.View, "Opening");

			File.executeFile(file.filename, fileData, null);
		}

		/// <summary>
		/// The dialog stays open when save fails, so the user can correct the input.
		/// </summary>
		private void saveSelectBtn_Click(object sender, EventArgs e)
		{
			if(!save())
				return;
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelBtn_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion UI Events

		#region I_AuditLog_Control interface methods

		/// <summary>
		/// Audit-log hook run before processing: makes the patient box editable.
		/// </summary>
		public void correctControlsPreProc()
		{
			patientTB.ReadOnly = false;
		}

		/// <summary>
		/// Audit-log hook run after processing: tags each data control with the display name used
		/// for it.
		/// </summary>
		public void correctControlsPostProc()
		{
			nameTB.Tag = new NORMETOControl.ControlTag("Name");
			labCmbBx.Tag = new NORMETOControl.ControlTag("Lab");
			patientTB.Tag = new NORMETOControl.ControlTag("Patient");
			associatedGroupsLV.Tag = new NORMETOControl.ControlTag("Associated Groups");
			containedFilesLV.Tag = new NORMETOControl.ControlTag("Contained Files");
			messageInfoLV.Tag = new NORMETOControl.ControlTag("Message Info");
			patientDemogLV.Tag = new NORMETOControl.ControlTag("Patient Demographics");
			patientVisitLV.Tag = new NORMETOControl.ControlTag("Patient Visit");
			patientNotesListCtrl.Tag = new NORMETOControl.ControlTag("Patient Notes");
			itemListCtrl.ItemLV.Tag = new NORMETOControl.ControlTag("Items");
		}

		#endregion I_AuditLog_Control interface methods

		#region Windows Form Designer generated code

		/// <summary>
		/// The designer positions here suit Edit mode for results; setupListCtrl moves and resizes
		/// the item list and buttons for the other layouts.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ItemizedGroupForm));
			itemListCtrl = new UserListCtrl();
			saveSelectBtn = new Button();
			cancelBtn = new Button();
			labCmbBx = new ComboBox();
			labLbl = new Label();
			nameLbl = new Label();
			nameTB = new TextBox();
			patientDemogLV = new NORMETOListView();
			fieldColumnHeader = new ColumnHeader();
			valueColumnHeader = new ColumnHeader();
			patientDemogLbl = new Label();
			patientNotesListCtrl = new UserListCtrl();
			patientNotesLbl = new Label();
			itemsLbl = new Label();
			cniPanel1 = new NORMETOPanel();
			associatedGroupsLbl = new Label();
			associatedGroupsLV = new normeto.opti.NORMETOListView();
			idCol = new ColumnHeader();
			placerOrderNumberCol = new ColumnHeader();
			fillerOrderNumberCol = new ColumnHeader();
			findPatientBtn = new Button();
			patientTB = new TextBox();
			patientLbl = new Label();
			patientVisitLbl = new Label();
			patientVisitLV = new NORMETOListView();
			columnHeader3 = new ColumnHeader();
			columnHeader4 = new ColumnHeader();
			messageInfoLbl = new Label();
			messageInfoLV = new NORMETOListView();
			columnHeader1 = new ColumnHeader();
			columnHeader2 = new ColumnHeader();
			containedFilesLbl = new Label();
			containedFilesLV = new normeto.opti.NORMETOListView();
			containedFileNameCol = new ColumnHeader();
			cniPanel1.SuspendLayout();
			SuspendLayout();
			// 
			// itemListCtrl
			// 
			itemListCtrl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			itemListCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			itemListCtrl.Location = new Point(3, 835);
			itemListCtrl.MinimumSize = new Size(553, 127);
			itemListCtrl.Name = "itemListCtrl";
			itemListCtrl.Size = new Size(740, 224);
			itemListCtrl.TabIndex = 0;
			// 
			// saveSelectBtn
			// 
			saveSelectBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			saveSelectBtn.BackColor = Color.Navy;
			saveSelectBtn.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			saveSelectBtn.ForeColor = Color.White;
			saveSelectBtn.Location = new Point(3, 629);
			saveSelectBtn.Name = "saveSelectBtn";
			saveSelectBtn.Size = new Size(81, 30);
			saveSelectBtn.TabIndex = 8;
			saveSelectBtn.Text = "Save";
			saveSelectBtn.UseVisualStyleBackColor = false;
			saveSelectBtn.Click += saveSelectBtn_Click;
			// 
			// cancelBtn
			// 
			cancelBtn.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
			cancelBtn.BackColor = Color.Navy;
			cancelBtn.Font = new Font("Arial", 14.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			cancelBtn.ForeColor = Color.White;
			cancelBtn.Location = new Point(90, 629);
			cancelBtn.Name = "cancelBtn";
			cancelBtn.Size = new Size(95, 30);
			cancelBtn.TabIndex = 9;
			cancelBtn.Text = "Cancel";
			cancelBtn.UseVisualStyleBackColor = false;
			cancelBtn.Click += cancelBtn_Click;
			// 
			// labCmbBx
			// 
			labCmbBx.DropDownStyle = ComboBoxStyle.DropDownList;
			labCmbBx.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			labCmbBx.FormattingEnabled = true;
			labCmbBx.Location = new Point(89, 42);
			labCmbBx.Name = "labCmbBx";
			labCmbBx.Size = new Size(232, 24);
			labCmbBx.TabIndex = 20;
			labCmbBx.SelectedIndexChanged += labCmbBx_SelectedIndexChanged;
			// 
			// labLbl
			// 
			labLbl.AutoSize = true;
			labLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			labLbl.ForeColor = Color.Navy;
			labLbl.Location = new Point(15, 43);
			labLbl.Name = "labLbl";
			labLbl.Size = new Size(44, 19);
			labLbl.TabIndex = 19;
			labLbl.Text = "Lab:";
			// 
			// nameLbl
			// 
			nameLbl.AutoSize = true;
			nameLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			nameLbl.ForeColor = Color.Navy;
			nameLbl.Location = new Point(15, 10);
			nameLbl.Name = "nameLbl";
			nameLbl.Size = new Size(59, 19);
			nameLbl.TabIndex = 21;
			nameLbl.Text = "Name:";
			// 
			// nameTB
			// 
			nameTB.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			nameTB.Location = new Point(89, 9);
			nameTB.Name = "nameTB";
			nameTB.Size = new Size(232, 22);
			nameTB.TabIndex = 22;
			// 
			// patientDemogLV
			// 
			patientDemogLV.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			patientDemogLV.Columns.AddRange(new ColumnHeader[] {
				fieldColumnHeader,
				valueColumnHeader});
			patientDemogLV.Location = new Point(6, 416);
			patientDemogLV.Name = "patientDemogLV";
			patientDemogLV.Size = new Size(737, 97);
			patientDemogLV.TabIndex = 23;
			patientDemogLV.UseCompatibleStateImageBehavior = false;
			patientDemogLV.View = View.Details;
			// 
			// fieldColumnHeader
			// 
			fieldColumnHeader.Text = "Field";
			fieldColumnHeader.Width = 204;
			// 
			// valueColumnHeader
			// 
			valueColumnHeader.Text = "Value";
			valueColumnHeader.Width = 489;
			// 
			// patientDemogLbl
			// 
			patientDemogLbl.AutoSize = true;
			patientDemogLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			patientDemogLbl.ForeColor = Color.Navy;
			patientDemogLbl.Location = new Point(15, 391);
			patientDemogLbl.Name = "patientDemogLbl";
			patientDemogLbl.Size = new Size(184, 19);
			patientDemogLbl.TabIndex = 24;
			patientDemogLbl.Text = "Patient Demographics:";
			// 
			// patientNotesListCtrl
			// 
			patientNotesListCtrl.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			patientNotesListCtrl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			patientNotesListCtrl.Location = new Point(3, 676);
			patientNotesListCtrl.MinimumSize = new Size(553, 127);
			patientNotesListCtrl.Name = "patientNotesListCtrl";
			patientNotesListCtrl.Size = new Size(740, 127);
			patientNotesListCtrl.TabIndex = 25;
			// 
			// patientNotesLbl
			// 
			patientNotesLbl.AutoSize = true;
			patientNotesLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			patientNotesLbl.ForeColor = Color.Navy;
			patientNotesLbl.Location = new Point(15, 653);
			patientNotesLbl.Name = "patientNotesLbl";
			patientNotesLbl.Size = new Size(117, 19);
			patientNotesLbl.TabIndex = 26;
			patientNotesLbl.Text = "Patient Notes:";
			// 
			// itemsLbl
			// 
			itemsLbl.AutoSize = true;
			itemsLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			itemsLbl.ForeColor = Color.Navy;
			itemsLbl.Location = new Point(15, 810);
			itemsLbl.Name = "itemsLbl";
			itemsLbl.Size = new Size(56, 19);
			itemsLbl.TabIndex = 27;
			itemsLbl.Text = "Items:";
			// 
			// cniPanel1
			// 
			cniPanel1.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			cniPanel1.AutoScroll = true;
			cniPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			cniPanel1.Controls.Add(containedFilesLbl);
			cniPanel1.Controls.Add(containedFilesLV);
			cniPanel1.Controls.Add(associatedGroupsLbl);
			cniPanel1.Controls.Add(associatedGroupsLV);
			cniPanel1.Controls.Add(findPatientBtn);
			cniPanel1.Controls.Add(patientTB);
			cniPanel1.Controls.Add(patientLbl);
			cniPanel1.Controls.Add(patientVisitLbl);
			cniPanel1.Controls.Add(patientVisitLV);
			cniPanel1.Controls.Add(messageInfoLbl);
			cniPanel1.Controls.Add(messageInfoLV);
			cniPanel1.Controls.Add(nameLbl);
			cniPanel1.Controls.Add(itemsLbl);
			cniPanel1.Controls.Add(itemListCtrl);
			cniPanel1.Controls.Add(patientNotesLbl);
			cniPanel1.Controls.Add(labLbl);
			cniPanel1.Controls.Add(patientNotesListCtrl);
			cniPanel1.Controls.Add(labCmbBx);
			cniPanel1.Controls.Add(patientDemogLbl);
			cniPanel1.Controls.Add(nameTB);
			cniPanel1.Controls.Add(patientDemogLV);
			cniPanel1.Location = new Point(0, 0);
			cniPanel1.Name = "cniPanel1";
			cniPanel1.Size = new Size(768, 623);
			cniPanel1.TabIndex = 28;
			// 
			// associatedGroupsLbl
			// 
			associatedGroupsLbl.AutoSize = true;
			associatedGroupsLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			associatedGroupsLbl.ForeColor = Color.Navy;
			associatedGroupsLbl.Location = new Point(380, 10);
			associatedGroupsLbl.Name = "associatedGroupsLbl";
			associatedGroupsLbl.Size = new Size(223, 19);
			associatedGroupsLbl.TabIndex = 36;
			associatedGroupsLbl.Text = "Associated Results Groups:";
			// 
			// associatedGroupsLV
			// 
			associatedGroupsLV.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			associatedGroupsLV.Columns.AddRange(new ColumnHeader[] {
				idCol,
				placerOrderNumberCol,
				fillerOrderNumberCol});
			associatedGroupsLV.FullRowSelect = true;
			associatedGroupsLV.Location = new Point(384, 35);
			associatedGroupsLV.MinimumSize = new Size(351, 83);
			associatedGroupsLV.Name = "associatedGroupsLV";
			associatedGroupsLV.Size = new Size(351, 83);
			associatedGroupsLV.TabIndex = 35;
			associatedGroupsLV.UseCompatibleStateImageBehavior = false;
			associatedGroupsLV.View = View.Details;
			associatedGroupsLV.DoubleClick += associatedGroupsLV_DoubleClick;
			// 
			// idCol
			// 
			idCol.Text = "ID";
			idCol.Width = 105;
			// 
			// placerOrderNumberCol
			// 
			placerOrderNumberCol.Text = "Placer Order #";
			placerOrderNumberCol.Width = 115;
			// 
			// fillerOrderNumberCol
			// 
			fillerOrderNumberCol.Text = "Filler Order #";
			fillerOrderNumberCol.Width = 127;
			// 
			// findPatientBtn
			// 
			findPatientBtn.BackColor = Color.Navy;
			findPatientBtn.Font = new Font("Arial", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			findPatientBtn.ForeColor = Color.White;
			findPatientBtn.Location = new Point(327, 76);
			findPatientBtn.Name = "findPatientBtn";
			findPatientBtn.Size = new Size(44, 22);
			findPatientBtn.TabIndex = 34;
			findPatientBtn.Text = "Find";
			findPatientBtn.UseVisualStyleBackColor = false;
			findPatientBtn.Click += findPatientBtn_Click;
			// 
			// patientTB
			// 
			patientTB.Font = new Font("Arial", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
			patientTB.Location = new Point(89, 76);
			patientTB.Name = "patientTB";
			patientTB.ReadOnly = true;
			patientTB.Size = new Size(232, 22);
			patientTB.TabIndex = 33;
			// 
			// patientLbl
			// 
			patientLbl.AutoSize = true;
			patientLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			patientLbl.ForeColor = Color.Navy;
			patientLbl.Location = new Point(15, 77);
			patientLbl.Name = "patientLbl";
			patientLbl.Size = new Size(68, 19);
			patientLbl.TabIndex = 32;
			patientLbl.Text = "Patient:";
			// 
			// patientVisitLbl
			// 
			patientVisitLbl.AutoSize = true;
			patientVisitLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			patientVisitLbl.ForeColor = Color.Navy;
			patientVisitLbl.Location = new Point(15, 522);
			patientVisitLbl.Name = "patientVisitLbl";
			patientVisitLbl.Size = new Size(105, 19);
			patientVisitLbl.TabIndex = 31;
			patientVisitLbl.Text = "Patient Visit:";
			// 
			// patientVisitLV
			// 
			patientVisitLV.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			patientVisitLV.Columns.AddRange(new ColumnHeader[] {
				columnHeader3,
				columnHeader4});
			patientVisitLV.Location = new Point(6, 547);
			patientVisitLV.Name = "patientVisitLV";
			patientVisitLV.Size = new Size(737, 97);
			patientVisitLV.TabIndex = 30;
			patientVisitLV.UseCompatibleStateImageBehavior = false;
			patientVisitLV.View = View.Details;
			// 
			// columnHeader3
			// 
			columnHeader3.Text = "Field";
			columnHeader3.Width = 204;
			// 
			// columnHeader4
			// 
			columnHeader4.Text = "Value";
			columnHeader4.Width = 488;
			// 
			// messageInfoLbl
			// 
			messageInfoLbl.AutoSize = true;
			messageInfoLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			messageInfoLbl.ForeColor = Color.Navy;
			messageInfoLbl.Location = new Point(15, 260);
			messageInfoLbl.Name = "messageInfoLbl";
			messageInfoLbl.Size = new Size(116, 19);
			messageInfoLbl.TabIndex = 29;
			messageInfoLbl.Text = "Message Info:";
			// 
			// messageInfoLV
			// 
			messageInfoLV.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			messageInfoLV.Columns.AddRange(new ColumnHeader[] {
				columnHeader1,
				columnHeader2});
			messageInfoLV.Location = new Point(6, 285);
			messageInfoLV.Name = "messageInfoLV";
			messageInfoLV.Size = new Size(737, 97);
			messageInfoLV.TabIndex = 28;
			messageInfoLV.UseCompatibleStateImageBehavior = false;
			messageInfoLV.View = View.Details;
			// 
			// columnHeader1
			// 
			columnHeader1.Text = "Field";
			columnHeader1.Width = 204;
			// 
			// columnHeader2
			// 
			columnHeader2.Text = "Value";
			columnHeader2.Width = 492;
			// 
			// containedFilesLbl
			// 
			containedFilesLbl.AutoSize = true;
			containedFilesLbl.Font = new Font("Arial", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			containedFilesLbl.ForeColor = Color.Navy;
			containedFilesLbl.Location = new Point(15, 129);
			containedFilesLbl.Name = "containedFilesLbl";
			containedFilesLbl.Size = new Size(134, 19);
			containedFilesLbl.TabIndex = 38;
			containedFilesLbl.Text = "Contained Files:";
			// 
			// containedFilesLV
			// 
			containedFilesLV.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			containedFilesLV.Columns.AddRange(new ColumnHeader[] {
				containedFileNameCol});
			containedFilesLV.FullRowSelect = true;
			containedFilesLV.Location = new Point(6, 154);
			containedFilesLV.MinimumSize = new Size(351, 83);
			containedFilesLV.Name = "containedFilesLV";
			containedFilesLV.Size = new Size(737, 97);
			containedFilesLV.TabIndex = 37;
			containedFilesLV.UseCompatibleStateImageBehavior = false;
			containedFilesLV.View = View.Details;
			containedFilesLV.DoubleClick += containedFilesLV_DoubleClick;
			// 
			// containedFileNameCol
			// 
			containedFileNameCol.Text = "Name";
			containedFileNameCol.Width = 698;
			// 
			// ItemizedGroupForm
			// 
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			ClientSize = new Size(767, 665);
			Controls.Add(cniPanel1);
			Controls.Add(cancelBtn);
			Controls.Add(saveSelectBtn);
			Icon = ((Icon)(resources.GetObject("$this.Icon")));
			MinimumSize = new Size(783, 704);
			Name = "ItemizedGroupForm";
			Text = "Order Group";
			cniPanel1.ResumeLayout(false);
			cniPanel1.PerformLayout();
			ResumeLayout(false);
		}

		#endregion Windows Form Designer generated code

		private UserListCtrl itemListCtrl;
		private Button saveSelectBtn;
		private Button cancelBtn;
		private ComboBox labCmbBx;
		private Label labLbl;
		private Label nameLbl;
		private TextBox nameTB;
		private NORMETOListView patientDemogLV;
		private Label patientDemogLbl;
		private UserListCtrl patientNotesListCtrl;
		private Label patientNotesLbl;
		private Label itemsLbl;
		private ColumnHeader fieldColumnHeader;
		private ColumnHeader valueColumnHeader;
		private NORMETOPanel cniPanel1;
		private Label patientVisitLbl;
		private NORMETOListView patientVisitLV;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private Label messageInfoLbl;
		private NORMETOListView messageInfoLV;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private Button findPatientBtn;
		private TextBox patientTB;
		private Label patientLbl;
		private Label associatedGroupsLbl;
		private normeto.opti.NORMETOListView associatedGroupsLV;
		private ColumnHeader idCol;
		private ColumnHeader placerOrderNumberCol;
		private ColumnHeader fillerOrderNumberCol;
		private Label containedFilesLbl;
		private normeto.opti.NORMETOListView containedFilesLV;
		private ColumnHeader containedFileNameCol;

		/// <summary>
		/// Carries the form's mode, data type and selected lab on top of the base UI settings. Only
		/// Edit and Select are handled by setUI, setupListCtrl, load and save, so a ReadOnly form
		/// hides the header and result panels, loads no items, and its save returns true without
		/// doing anything.
		/// </summary>
		public class Settings : UISettings
		{
			public Mode mode;
			public DataType dataType;
			/// <summary>
			/// Written by the lab combo handler and copied into the item editor's settings.
			/// </summary>
			public ItemizedGroup.Lab lab;

			public Settings(string title, Mode mode, DataType dataType)
				: base(title)
			{
				this.mode = mode;
				this.dataType = dataType;
			}

			public enum DataType
			{
				Order = 0,
				Result = 1,
			}

			public enum Mode
			{
				Edit = 0,
				Select = 1,
				ReadOnly = 2,
			}
		}
	}
}
