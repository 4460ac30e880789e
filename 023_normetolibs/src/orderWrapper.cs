/*
 * Wraps a BasicOrder together with the account, provider and stored-file identifiers held by the
 * Wrapper base, and moves orders between stored EHR files and the UI. Loading reads an account's
 * files, turns each file's bytes into a string and deserializes it as a BasicOrder, records the
 * file's fid on the wrapper and sorts the results by order date. Medication lists are filtered to
 * MedicationOrder items, then shown in a ListView, reduced to RxNorm codes or drug names, or
 * joined into one text. Saving serializes the order to XML and updates the existing file when fid
 * is positive, or adds a new one otherwise.
 */
using normeto.opti.utilities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs
{

    public class orderWrapper : Wrapper
    {
        /// <summary>
        /// Null only after the parameterless or private constructors; the public constructors that
        /// take an order replace a null argument with a newly created BasicOrder.
        /// </summary>
        private BasicOrder order;

        /// <summary>
        /// Excluded from XML serialization, so a deserialized wrapper has it null and saves through
        /// the regular path.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public orderWrapper.SourceType? sourceType;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<orderWrapper> StartDateAndRxCodeComparer;

        /// <summary>
        /// Leaves order null; save and the database helpers assign order.LastModifiedDate, so Order
        /// must be set before they are called.
        /// </summary>
        public orderWrapper()
        {
        }

        public orderWrapper(BasicOrder order, int acctid)
            : base(acctid)
        {
            if (order == null)
            {
                this.order = BasicOrder.create();
            }
            else
            {
                this.order = order;
            }
        }

        public orderWrapper(BasicOrder order, int acctid, Employee provider)
            : base(acctid, provider)
        {
            if (order == null)
            {
                this.order = BasicOrder.create();
            }
            else
            {
                this.order = order;
            }
        }

        public orderWrapper(int filenumber, BasicOrder order, int acctid, Employee provider)
            : this(filenumber, order, ItemizedGroup.Lab.None, acctid, provider)
        { }

        /// <summary>
        /// The lab value is used only when order is null, to choose what BasicOrder.create builds;
        /// filenumber, when positive, later becomes the file type used by addToDatabase.
        /// </summary>
        public orderWrapper(int filenumber, BasicOrder order, ItemizedGroup.Lab lab, int acctid, Employee provider)
            : base(acctid, provider)
        {
            if (order == null)
            {
                this.order = BasicOrder.create(lab);
            }
            else
            {
                this.order = order;
            }
            this.filenumber = filenumber;
        }

        public BasicOrder Order
        {
            get
            {
                return order;
            }
            set
            {
                order = value;
            }
        }

        /// <summary>
        /// Returns 0 when no provider is attached, as on wrappers built by
        /// retrieveMedicationsFromDatabase.
        /// </summary>
        public int getProviderEmpID()
        {
            if (provider != null)
                return provider.empid;
            return 0;
        }

        private orderWrapper(int acctid, Employee provider)
            : base(acctid, provider)
        {
        }

        /// <summary>
        /// Loads file type 3 for the account, labels the audit wrapper "Lab Order" and wraps each
        /// deserialized order with its fid. A file whose data deserializes to null still yields a
        /// wrapper holding a freshly created order, because the constructor substitutes one. An
        /// empty OrderID is filled from the fid, so fid 1532 gives OrderID "1532". The list ends
        /// sorted newest date first.
        /// </summary>
        public static List<orderWrapper> listOrders(int acctid, Employee provider, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<orderWrapper> list = new List<orderWrapper>();
            File[] rxs = NORMETOAdmin.Admin.getEHRFiles(acctid, 3, out alAddWrap);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Lab Order");
            for (int i = 0; i < rxs.Length; i++)
            {
                orderWrapper ow = new orderWrapper(NORMETOAdmin.Deserialize<BasicOrder>(ByteArrayToStr(rxs[i].data), true), acctid, provider);
                ow.fid = rxs[i].fid;
                if (string.IsNullOrEmpty(ow.Order.OrderID))
                    ow.Order.OrderID = ow.fid.ToString();
                list.Add(ow);
            }
            list.Sort(BasicOrderComparer.Descending);
            return list;
        }

        /// <summary>
        /// Combines database medications with external ones; each audit wrapper is logged as a View
        /// right after its fetch, because the second fetch overwrites alAddWrap.
        /// </summary>
        public static void populateMedicationListView(ListView listview, int acctid, bool showAll)
        {
            List<orderWrapper> list = new List<orderWrapper>();
            AuditLog_RecordAction.AddWrapper alAddWrap = null;
            list.AddRange(retrieveMedicationsFromDatabase(acctid, out alAddWrap));
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

            list.AddRange(NORMETOAdmin.Admin.getMedicationsExternal(acctid, out alAddWrap));
            AuditLog_RecordAction.convertAndAdd2(alAddWrap, NORMETOAdmin.DataActionType.View, "Displaying", "in list");

            populateMedicationListView(listview, list, showAll);
        }

        /// <summary>
        /// Clears items and columns and rebuilds the four columns on every call, so it can be
        /// called repeatedly on the same ListView.
        /// </summary>
        public static void populateMedicationListView(ListView listview, List<orderWrapper> orders, bool showAll)
        {
            listview.Items.Clear();
            listview.Columns.Clear();
            listview.BorderStyle = BorderStyle.FixedSingle;
            System.Windows.Forms.ColumnHeader header1 = new System.Windows.Forms.ColumnHeader();
            header1.Text = "Prescribed Date";
            header1.TextAlign = HorizontalAlignment.Left;
            header1.Width = 120;
            System.Windows.Forms.ColumnHeader header2 = new System.Windows.Forms.ColumnHeader();
            header2.Text = "Medication Name";
            header2.TextAlign = HorizontalAlignment.Left;
            header2.Width = 470;
            System.Windows.Forms.ColumnHeader header3 = new System.Windows.Forms.ColumnHeader();
            header3.Text = "Status";
            header3.TextAlign = HorizontalAlignment.Left;
            header3.Width = 90;
            System.Windows.Forms.ColumnHeader header4 = new System.Windows.Forms.ColumnHeader();
            header4.Text = "Form";
            header4.TextAlign = HorizontalAlignment.Left;
            header4.Width = 120;
            listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { header1, header2, header3, header4 });
            listview.ForeColor = System.Drawing.Color.Black;
            listview.FullRowSelect = true;
            listview.GridLines = true;
            listview.UseCompatibleStateImageBehavior = false;
            if (orders != null && orders.Count > 0)
            {
                foreach (object o in orders)
                {
                    if (o is orderWrapper)
                    {
                        orderWrapper _ow = (orderWrapper)o;
                        // Entries whose item is not a MedicationOrder are skipped even when
                        // showAll is set.
                        if (!(_ow.order.Item is MedicationOrder))
                        {
                            continue;
                        }

                        MedicationOrder order = (MedicationOrder)_ow.order.Item;
                        // Turns the status code into display text through the medstatus list; null
                        // becomes empty so the Equals check below cannot throw.
                        string status = SelectableObject.ToString(SelectableItem.medstatus, _ow.Order.Status);
                        if(string.IsNullOrEmpty(status))
                            status = string.Empty;
                        // get form from code
                        string form = string.Empty;
                        if (!string.IsNullOrEmpty(order.Form))
                        {
                            // Looks up the form code in the code-sorted medication form list; its
                            // text is shown only when a match with non-empty text exists,
                            // otherwise the column stays blank.
                            SelectableItem f = ValneVo.SearchList_GetFirstMatching(new SelectableItem(order.Form, null), SelectableItem.getMedformsCodeSortedList(), SelectableItem.CompareCode());
                            if (f != null && !string.IsNullOrEmpty(f.Text))
                                form = f.Text;
                        }
                        // A row is added when the order has no status code, when its status text
                        // is "Active", or when showAll is set.
                        if ((string.IsNullOrEmpty(_ow.Order.Status) || status.Equals("Active")) | showAll)
                        {
                            MedicationOrder _order = (MedicationOrder)_ow.order.Item;
                            ListViewItem li = new ListViewItem(new string[] { NORMETOAdmin.displayDate(_ow.order.Date), _order.Drug.ToString(Medication.DisplayText.FullInfo), status, form });
                            // Real rows carry their wrapper in Tag while the placeholder rows
                            // below carry null, which lets handlers tell them apart.
                            li.Tag = _ow;
                            listview.Items.Add(li);
                        }
                    }
                }
                // Orders were given but none passed the filters, so a hint row points to Show All;
                // this also happens when no order is a medication.
                if (listview.Items.Count == 0)
                {
                    ListViewItem li1 = new ListViewItem(new string[] { String.Empty, "Click 'Show All' to View Complete List", String.Empty });
                    li1.Tag = null;
                    listview.Items.Add(li1);
                }
            }
            else
            {
                ListViewItem li1 = new ListViewItem(new string[] { String.Empty, "Empty List", String.Empty });
                li1.Tag = null;
                listview.Items.Add(li1);
            }
        }

        /// <summary>
        /// Reads file types 7 and 3, labels the audit wrapper "Medication" and keeps only orders
        /// that deserialize and whose Item is a MedicationOrder, so other order kinds stored as
        /// type 3 drop out. Wrappers get a null provider, and the result is sorted oldest date
        /// first.
        /// </summary>
        public static List<orderWrapper> retrieveMedicationsFromDatabase(int acctid, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<orderWrapper> retVal = new List<orderWrapper>();
            List< File> l = new List< File>();
            File[] files = NORMETOAdmin.Admin.getEHRFiles(acctid, new int[] { 7, 3 }, out alAddWrap, false);
            AuditLog_RecordAction.AddWrapper.set(alAddWrap, "Medication");
            l.AddRange(files);
            for (int i = 0; i < l.Count; i++)
            {
                BasicOrder order = NORMETOAdmin.Deserialize<BasicOrder>(ByteArrayToStr(l[i].data), true);
                if (order != null)
                {
                    orderWrapper ordWr = new orderWrapper(order, acctid, null);
                    ordWr.fid = l[i].fid;
                    if (ordWr.order != null)
                    {
                        if (ordWr.order.Item != null)
                        {
                            if (ordWr.order.Item is MedicationOrder)
                                retVal.Add(ordWr);
                        }
                    }
                }
            }
            retVal.Sort(BasicOrderComparer.Ascending);
            return retVal;
        }

        public static string[] getRxNorm(int acctid, NORMETOAdmin admin, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            List<orderWrapper> list = retrieveMedicationsFromDatabase(acctid, out alAddWrap);
            return getRxNorm(list);
        }

        /// <summary>
        /// Collects RxCode from each medication that has a drug and a non-null code; other entries
        /// are skipped, so the array can be shorter than the list and can repeat codes.
        /// </summary>
        public static string[] getRxNorm(List<orderWrapper> list)
        {
            List<string> retVal = new List<string>();
            for (int i = 0; i < list.Count; i++)
            {
                MedicationOrder med = list[i].order.Item as MedicationOrder;
                if (med != null && med.Drug != null && med.Drug.RxCode != null)
                    retVal.Add(med.Drug.RxCode);
            }
            return retVal.ToArray();
        }

        /// <summary>
        /// Same filtering as getRxNorm, but returns each drug's default ToString text and does not
        /// need an RxCode.
        /// </summary>
        public static string[] getDrugNames(List<orderWrapper> list)
        {
            List<string> retVal = new List<string>();
            for (int i = 0; i < list.Count; i++)
            {
                MedicationOrder med = list[i].order.Item as MedicationOrder;
                if (med != null && med.Drug != null)
                    retVal.Add(med.Drug.ToString());
            }
            return retVal.ToArray();
        }

        /// <summary>
        /// Passes listPassed false, so the medication list is loaded from the database.
        /// </summary>
        public static string getMedicationString(int acctid, NORMETOAdmin admin, bool summary, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            return getMedicationString(acctid, null, false, admin, summary, out alAddWrap);
        }

        public static string getMedicationString(int acctid, List<orderWrapper> medOrderWrapList, bool listPassed, NORMETOAdmin admin, bool summary, out AuditLog_RecordAction.AddWrapper alAddWrap)
        {
            // Stays null when a list is passed, since no database read happens.
            alAddWrap = null;
            if (!listPassed)
                medOrderWrapList = retrieveMedicationsFromDatabase(acctid, out alAddWrap);
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (ValneVo.NotNullOrEmpty(medOrderWrapList))
            {
                foreach (orderWrapper ow in medOrderWrapList)
                {
                    string med_status = SelectableObject.ToString(SelectableItem.medstatus, ow.Order.Status);
                    // Only medications with no status text or with the text "Active" are included.
                    if (String.IsNullOrEmpty(med_status) || "Active" == med_status)
                    {
                        MedicationOrder med = ow.order.Item as MedicationOrder;
                        if (med != null)
                        {
                            // Detailed form appends the short date, then ", " and the drug text
                            // when a drug exists; nothing is added between one entry and the next.
                            if (!summary)
                            {
                                sb.Append(ow.Order.Date.ToShortDateString());
                                if (med.Drug != null)
                                    sb.Append(", ").Append(med.Drug.ToString(Medication.DisplayText.FreeTextEnabled));
                            }
                            else
                            {
                                // Summary form appends each drug followed by ", ", so every append
                                // ends in the two characters trimmed at the end.
                                if (med.Drug != null)
                                    sb.Append(med.Drug.ToString(Medication.DisplayText.BrandFirst) + ", ");
                            }
                        }
                    }

                }
            }
            // Empty text means no active medication produced output, including when the list is
            // null or empty. Otherwise in summary mode "A, B, " is cut by two characters to "A,
            // B"; the cut is valid because summary text only grows in pieces ending in ", ".
            if (sb.Length == 0)
                return "No Active Medications";
            else
            {
                if (summary) sb.Length = sb.Length - 2; // get rid of the comma
                return sb.ToString();
            }

        }

        /// <summary>
        /// Provider empid comes from the order's provider when positive and is 0 otherwise.
        /// External orders with a stored fid update file type 14 and new ones go to
        /// saveMedicationExternal; all other orders update by fid or add a new file.
        /// </summary>
        public void save(NORMETOAdmin.DataViewType dataViewType, bool ignoreHl7Sync)
        {
            int empid = 0;
            if (order != null && order.Provider != null && order.Provider.Empid > 0)
                empid = order.Provider.Empid;
            // Only an explicit External source takes this path; a null sourceType saves like RALNEDOR.
            if (sourceType.HasValue && sourceType.Equals(orderWrapper.SourceType.External))
            {
                this.order.LastModifiedDate = System.DateTime.Now;
                if (this.fid > 0)
                    NORMETOAdmin.Admin.updateEhrFile(this.fid, StrToByteArray(NORMETOAdmin.XmlSerializeToString(this.order)), 14, dataViewType, ignoreHl7Sync, this.acctid, empid); // 14 is for Medication.
                else
                    NORMETOAdmin.Admin.saveMedicationExternal(acctid, this, ignoreHl7Sync, empid);
            }
            else
            {
                if (this.fid > 0)
                    updateDatabase(dataViewType, ignoreHl7Sync, empid);
                else
                    addToDatabase(dataViewType, ignoreHl7Sync, empid);
            }
        }

        /// <summary>
        /// Stamps LastModifiedDate, then picks the file type: a positive filenumber wins, else 7
        /// for a MedicationOrder and 3 for any other item. When filenumber is 0 and Item is null,
        /// nothing is stored but the timestamp still changes.
        /// </summary>
        private void addToDatabase(NORMETOAdmin.DataViewType dataViewType, bool ignoreHl7Sync, int empid = 0)
        {
            this.order.LastModifiedDate = System.DateTime.Now;
            if (this.filenumber > 0)
                addToDatabase(this.filenumber, NORMETOAdmin.XmlSerializeToString(this.Order), this.Order, dataViewType, ignoreHl7Sync, empid);
            else
            {
                if (this.Order.Item != null)
                {
                    if (this.Order.Item is MedicationOrder)
                        addToDatabase(7, NORMETOAdmin.XmlSerializeToString(this.Order), this.Order, dataViewType, ignoreHl7Sync, empid); // MedicationOrder NewRx type 7
                    else
                        addToDatabase(3, NORMETOAdmin.Serialize<BasicOrder>(Order), Order, dataViewType, ignoreHl7Sync, empid); // 3 is Orders tab, Order
                }
            }
        }

        /// <summary>
        /// Rewrites the existing file identified by fid with the freshly serialized order after
        /// stamping LastModifiedDate.
        /// </summary>
        private void updateDatabase(NORMETOAdmin.DataViewType dataViewType, bool ignoreHl7Sync, int empid = 0)
        {
            this.order.LastModifiedDate = System.DateTime.Now;
            NORMETOAdmin.Admin.updateEhrFile(this.fid, StrToByteArray(NORMETOAdmin.XmlSerializeToString(this.order)), 0, dataViewType, ignoreHl7Sync, acctid, empid);
        }

        public void removeFromDatabase(NORMETOAdmin.DataViewType dataViewType)
        {
            NORMETOAdmin.Admin.removeEhrFile(this.fid, dataViewType);
        }

        public override string ToString()
        {
            if (order != null)
                return order.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Relies on BasicOrder.create returning a MedicationOrder item with a non-null Drug and
        /// Directions list; the cast and assignments throw otherwise. Refills are kept only as the
        /// free text "Refills: " plus the given value.
        /// </summary>
        public static BasicOrder createBasicOrder(string drug, string sig, string refills, DateTime dt)
        {
            BasicOrder bo = BasicOrder.create();
            MedicationOrder mo = (MedicationOrder)bo.Item;
            mo.Drug.FreeText = drug;
            MedOrderSIG msig = MedOrderSIG.createBlank();
            msig.FreeText = sig;
            mo.Directions.Add(msig);
            mo.FreeText = "Refills: " + refills;
            bo.Date = dt;
            return bo;
        }

        public static IComparer<orderWrapper> CompareStartDateAndRxCode()
        {
            if (StartDateAndRxCodeComparer == null)
                StartDateAndRxCodeComparer = new ComparerClasses.CompareStartDateAndRxCode();
            return StartDateAndRxCodeComparer;
        }

        public class ComparerClasses
        {

            public class CompareStartDateAndRxCode : IComparer<orderWrapper>
            {
                public int Compare(orderWrapper a, orderWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Wrappers whose order is null sort before others and equal each other; the
                /// wrappers themselves must not be null. Two non-null orders are compared by
                /// BasicOrder's start-date-and-RxCode comparer.
                /// </summary>
                public static int CompareStatic(orderWrapper a, orderWrapper b)
                {
                    if (a.order == null)
                    {
                        if (b.order == null)
                            return 0;
                        else
                            return -1;
                    }
                    else
                    {
                        if (b.order == null)
                            return 1;
                        return BasicOrder.CompareStartDateAndRxCode().Compare(a.order, b.order);
                    }
                }
            }
        }

        /// <summary>
        /// Audit logging for the list can be switched off through ignoreAuditLog, a member of the
        /// base container.
        /// </summary>
        public class ListContainer : Wrapper.ListContainer<orderWrapper>
        {
            public ListContainer()
            { }

            public ListContainer(bool ignoreAuditLog)
                : this()
            {
                this.ignoreAuditLog = ignoreAuditLog;
            }
        }

        public enum SourceType
        {
            RALNEDOR,
            External
        }
    }

    /// <summary>
    /// Orders wrappers by Order.Date and flips the sign for Descending: if x is dated before y,
    /// CompareTo is negative and Descending makes it positive, so later dates come first. Null
    /// wrappers go first when ascending and last when descending; a non-null wrapper must have a
    /// non-null Order.
    /// </summary>
    public class BasicOrderComparer : IComparer<orderWrapper>
    {
        public static readonly BasicOrderComparer Ascending = new BasicOrderComparer(true);
        public static readonly BasicOrderComparer Descending = new BasicOrderComparer(false);
        int sign;

        public BasicOrderComparer(bool ascending)
        {
            if (ascending)
                sign = 1;
            else
                sign = -1;
        }
        public int Compare(orderWrapper x, orderWrapper y)
        {
            int retVal = 0;
            if (x == null)
            {
                if (y == null)
                {
                    retVal = 0;
                }
                else
                {
                    retVal = -1;
                }
            }
            else
            {
                if (y == null)
                {
                    retVal = 1;
                }
                else
                {
                    retVal = x.Order.Date.CompareTo(y.Order.Date);
                }
            }
            return sign * retVal;
        }
    }
}
