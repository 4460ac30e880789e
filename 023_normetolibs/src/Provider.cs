/*
 * Provider is a serializable record that pairs an ExtendedCompositePerson with two classifying
 * enums, a lab value and a second employee id, and offers equality, verification and Windows Forms
 * display helpers. The chained constructors and the three-argument set end in four-argument forms
 * that assign type, dataType, person and lab. verify hands the check to the person and stores the
 * result in complete. SetStatusLabel and getListViewItem both join the person's id and name parts
 * into a "^"-separated string. The nested SubUserListItemEdit opens the provider edit dialog and
 * reports whether the list item was added, edited or left unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using normeto.opti.utilities;
using ElteVel;

namespace normeto.libs
{
    #region Professional_Provider

    #region Record

    [Serializable]
    public class Provider : Record, IEquatable<Provider>, IUserListItem
    {
        #region Declarations

        /// <summary>
        /// Holds any object in a public field so it can be passed inside AddArgs as event data.
        /// </summary>
        public class AddWrapper
        {
            public Object item;

            //Default Constructor
            public AddWrapper()
            { }

            //Constructor
            public AddWrapper(Object _item)
            {
                item = _item;
            }
        }

        public class AddArgs : EventArgs
        {
            public AddWrapper wrap;

            //Default Constructor
            public AddArgs()
            { }

            //Constructor
            public AddArgs(AddWrapper _wrap)
            {
                wrap = _wrap;
            }
        }

        /// <summary>
        /// XmlType gives the nested enum a fully qualified XML type name, so serialized values are
        /// tagged normeto.libs.Provider.Type rather than a bare Type.
        /// </summary>
        [XmlType("normeto.libs.Provider.Type")]
        public enum Type : int
        {
            /// <summary>
            /// Members have no explicit values, so each integer is its position, from Provider at 0
            /// to RESPONSIBLEOBSERVER at 23. Inserting or reordering members changes what any
            /// stored number means.
            /// </summary>
            Provider,
            Provider2,
            Location,
            Identification,
            ContactInfo,
            Composite,
            ID_TB,
            ID_CmbBx,
            CE,
            PersonLocation,
            CM_NDL,
            CM_EIP,
            EI,
            HD,
            ORC_OrderingProvider,
            ORC_PlacerGroupNumber,
            ORC_EnterersLocation,
            OBR24_DiagnosticServSectId,
            OBR29_ParentItem,
            OBR29_Technician,
            ABNORMALFLAG,
            NATUREOFABNORMALTEST,
            PRODUCERSREFERENCE,
            RESPONSIBLEOBSERVER
        }

        /// <summary>
        /// None is 4. A default-constructed Provider has EnteredBy (0), not None.
        /// </summary>
        public enum DataType : int
        {
            EnteredBy,
            OrderingProvider,
            AdminProvider,
            AdminLocation,
            None,
            ENTERING_ORG,
            XCN,
            XCN_Physician,
            HL7_Record,
            HL7_PL,
            HL7_CE
        }

        /// <summary>
        /// Equals compares only type, dataType and person, so lab and empid2 never affect equality.
        /// </summary>
        public Type type;
        DataType dataType;
        ExtendedCompositePerson person;
        public ItemizedGroup.Lab lab = ItemizedGroup.Lab.None;
        /// <summary>
        /// made specifically to be used for "lab",
        /// should only be set elsewhere 
        /// </summary>
        public int empid2 = 0;
        #endregion

        //Default Constructor
        public Provider()
        { }

        //Constructor
        public Provider(Type type, DataType dataType)
            : this(type, dataType, null)
        { }

        public Provider(Type type, DataType dataType, ExtendedCompositePerson person)
            : this(type, dataType, person, ItemizedGroup.Lab.None) { }

        /// <summary>
        /// Every constructor except the parameterless one ends here. That one leaves type at
        /// Provider, its zero member, and person null.
        /// </summary>
        public Provider(Type type, DataType dataType, ExtendedCompositePerson person, ItemizedGroup.Lab lab)
        {
            this.type = type;
            this.dataType = dataType;
            this.person = person;
            this.lab = lab;
        }

        //Set
        public void set(Type type, DataType dataType, ExtendedCompositePerson person)
        {
            set(type, dataType, person, ItemizedGroup.Lab.None);
        }
        /// <summary>
        /// Overwrites all four fields at once. The three-argument set resets lab to None instead of
        /// keeping the current value.
        /// </summary>
        public void set(Type type, DataType dataType, ExtendedCompositePerson person, ItemizedGroup.Lab lab)
        {
            this.type = type;
            this.dataType = dataType;
            this.person = person;
            this.lab = lab;
        }

        #region Get / Set

        public DataType DataTypeField
        {
            get { return dataType; }
            set { dataType = value; }
        }

        public ExtendedCompositePerson Person
        {
            get { return person; }
            set { person = value; }
        }

        #endregion

        #region Methods

        #region Equality

        /// <summary>
        /// A null other gives false here, although the static Equals treats two nulls as equal.
        /// </summary>
        public bool Equals(Provider other)
        {
            if (other == null)
                return false;
            else
                return Provider.Equals(this, other);
        }

        /// <summary>
        /// Checks the null cases first, then type, dataType and person in that order, returning at
        /// the first difference. Comparing the person is left to ExtendedCompositePerson.Equals.
        /// </summary>
        public static bool Equals(Provider a, Provider b)
        {
            if (a == null && b == null)
                return true;
            else if (a == null && b != null || a != null && b == null)
                return false;
            else if (!a.type.Equals(b.type))
                return false;
            else if (!a.dataType.Equals(b.dataType))
                return false;
            else if (!ExtendedCompositePerson.Equals(a.person, b.person))
                return false;
            else
                return true;
        }

        #endregion

        #region Verify, Continuity

        /// <summary>
        /// Requires person to be non-null. The result is stored in complete before being returned,
        /// so complete reflects only the last call.
        /// </summary>
        public override bool verify()
        {
            bool personValid = person.verify();
            if (!personValid)
            {
                complete = false;
                return complete;
            }
            else
            {
                complete = true;
                return complete;
            }
        }

        #endregion

        #region GUI, Status

        /// <summary>
        /// As with Facility, complete comes from the caller, not from provider. setFlag is passed
        /// by reference to every setStrValueAtIndex call, and the text is "None" unless it comes
        /// back true.
        /// </summary>
        public static void SetStatusLabel(bool complete, Provider provider, System.Windows.Forms.Label statusLbl, Control nameCtrl)
        {
            if (statusLbl != null)
            {
                if (complete)
                {
                    statusLbl.Text = "Set";
                    statusLbl.ForeColor = System.Drawing.Color.Green;
                }
                else
                {
                    statusLbl.Text = "Not Set";
                    statusLbl.ForeColor = System.Drawing.Color.Red;
                }
            }
            if (nameCtrl != null)
            {
                List<String> components = null;
                bool setFlag = false;

                if (provider != null && provider.Person != null)
                {
                    // Indexes 0 to 6 hold id number, surname, first name, other given names,
                    // prefix, suffix and id type. A null LastName leaves index 1 unset, and later
                    // parts still use their fixed indexes.
                    ValneVo.setStrValueAtIndex(ref components, provider.Person.IdNumber, 0, ref setFlag);
                    if (provider.Person.LastName != null)
                        ValneVo.setStrValueAtIndex(ref components, provider.Person.LastName.Surname, 1, ref setFlag);
                    ValneVo.setStrValueAtIndex(ref components, provider.Person.FirstName, 2, ref setFlag);
                    ValneVo.setStrValueAtIndex(ref components, provider.Person.GivenNamesOther, 3, ref setFlag);
                    ValneVo.setStrValueAtIndex(ref components, provider.Person.Prefix, 4, ref setFlag);
                    ValneVo.setStrValueAtIndex(ref components, provider.Person.Suffix, 5, ref setFlag);
                    ValneVo.setStrValueAtIndex(ref components, provider.Person.IdType, 6, ref setFlag);
                }

                StringBuilder sb = new StringBuilder();
                if (setFlag)
                    sb.Append(NORMETOString.getStrFromList<string>(components, "^", false, false, null));
                else
                    sb.Append("None");

                nameCtrl.Text = sb.ToString();
            }
        }

        /// <summary>
        /// Builds a single cell however many columns are given. Columns must be non-empty or the
        /// method returns null, and objList is never read.
        /// </summary>
        public ListViewItem getListViewItem(List<ColumnHeader> columns, List<Object> objList)
        {
            if (!ValneVo.NotNullOrEmpty(columns))
                return null;

            List<String> cells = new List<string>();

            List<String> components = null;
            if (Person != null)
            {
                // Same index layout as SetStatusLabel but without setFlag; with a null Person,
                // components stays null when passed to getStrFromList.
                ValneVo.setStrValueAtIndex(ref components, Person.IdNumber, 0);
                if (Person.LastName != null)
                    ValneVo.setStrValueAtIndex(ref components, Person.LastName.Surname, 1);
                ValneVo.setStrValueAtIndex(ref components, Person.FirstName, 2);
                ValneVo.setStrValueAtIndex(ref components, Person.GivenNamesOther, 3);
                ValneVo.setStrValueAtIndex(ref components, Person.Prefix, 4);
                ValneVo.setStrValueAtIndex(ref components, Person.Suffix, 5);
                ValneVo.setStrValueAtIndex(ref components, Person.IdType, 6);
            }
            String provider = NORMETOString.getStrFromList<String>(components, "^", false, false, null);
            cells.Add(provider);
            ListViewItem lvi = new ListViewItem(cells.ToArray());

            // Tag holds this provider, so a selected row leads back to its record.
            lvi.Tag = this;
            return lvi;
        }

        #endregion

        #endregion

        #region SubClasses

        public class SubUserListItemEdit : UserListItemEdit
        {
            public SubUserListItemEdit(UserListCtrl.Settings listCtrlSettings, UISettings editFormSettings)
                : base(listCtrlSettings, editFormSettings) { }

            protected override void showDialogEditForm()
            {
                // An item that is null or not a Provider opens the form with no item and marks the
                // action Added; a Provider opens it for editing.
                Provider editItem = null;
                if (item != null)
                    if (item is Provider)
                        editItem = (Provider)item;

                itemAction = editItem == null ? ItemAction.Added : ItemAction.Edited;
                repPage_providerAdd frm = new repPage_providerAdd((repPage_providerAdd.Settings)editFormSettings, editItem, null);
                // Cancel resets the action to None and keeps the previous item. Any other result
                // replaces item with the form's Item.
                if (frm.ShowDialog().Equals(System.Windows.Forms.DialogResult.Cancel))
                {
                    itemAction = ItemAction.None;
                }
                else
                    item = (IUserListItem)frm.Item;
            }

        }

        #endregion
    }

    #endregion

    #endregion
}
