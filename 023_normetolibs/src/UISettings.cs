/*
 * A serializable bag of UI state extending ElteVel.UISettings: an icon, cached lookup lists,
 * schedule defaults, a record template, and field, page and tab arrays with their list forms.
 * Every constructor chains into the parameterless one, so setControlNameListMain runs before
 * acctid, title and objList are set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace normeto.libs
{
	[Serializable]
	public class UISettings : ElteVel.UISettings
	{
        public Icon icon;

        public List<Employee> empList;
        public List<NORMETOLocation> locList;
        public Company comp;
        public List<Insurance> insList;
        public List<DiagCode> diagCodeList;
        public List<Billing> billCodeList;
        public List<Billing_Mod> billModCodeList;

        public string schedPageDefaultsXml;
        /// <summary>
        /// Nullable, so an absent default date stays null.
        /// </summary>
        public DateTime? defaultDate;

        public MarketCollection defMarketColl;

        public string medRecTemplateId;
        public MedRecTemplate medRecTemplate;

        public Field[] fieldArr;
        public List<Field> fieldList;
        public List<Field> fieldListFidSorted;
        public List<Field> fieldListTypeSorted;

        public FieldPage[] fieldPageArr;
        public List<FieldPage> fieldPageList;

        public F9s[] f9sArr;
        public List<F9s> f9sList;
        public List<F9s> f9sListValsSorted;

        public RecTabPage[] recTabPageArr;
        public List<RecTabPage> recTabPageList;

        public UISettings()
        {
            setControlNameListMain();
        }

        public UISettings(List<object> objList) : this(0, null, objList) { }

        public UISettings(int acctid) : this(acctid, null) { }
        public UISettings (string title) : this(0, title) { }
        public UISettings(int acctid, string title) : this(acctid, title, null) { }
        /// <summary>
        /// The shorter constructors pass their omitted arguments here as 0 or null, e.g.
        /// UISettings("X") gives acctid 0, title "X" and a null objList.
        /// </summary>
        public UISettings(int acctid, string title, List<object> objList)
            : this()
        {
            this.acctid = acctid;
            this.title = title;

            this.objList = objList;
        }
	}
}
