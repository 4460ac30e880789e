/*
 * Pairs a string code with a display value (Data) and provides static helpers that translate
 * between codes and display values in arrays, ComboBoxes and TextBoxes. A ComboBox holds
 * SelectableObject items directly. A TextBox instead carries its lookup list as a
 * SelectableObject[] in its Tag, and the getCode and setCode overloads for TextBox read that Tag.
 * Equality looks only at Code and at the text of Data. CodingSystem, ValueSet, Nullflavor and
 * EnumCat are plain stored values that nothing here reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using normeto.opti.utilities;

namespace normeto.opti.utilities
{
    [Serializable()]
    public class SelectableObject : IEquatable<SelectableObject>, ICloneable
    {
        protected static string listDelimiter = " + ";
        private string m_code;
        private object m_data;
        private string m_codesystem;
        private string m_valueSet;
        private string m_nullflavor;
        private int enumCat;

        /// <summary>
        /// Only Code and Data are set here, so the string fields start as null and EnumCat starts
        /// as 0.
        /// </summary>
        public SelectableObject(string code, object text)
        {
            m_code = code;
            m_data = text;
        }

        /// <summary>
        /// Code and Data start as empty strings rather than null, so ToString and code comparisons
        /// work on a fresh instance.
        /// </summary>
        public SelectableObject()
        {
            m_code = string.Empty;
            m_data = string.Empty;
        }

        public string Code
        {
            get { return m_code; }
            set { m_code = value; }
        }

        public object Data
        {
            get { return m_data; }
            set { m_data = value; }
        }

        public String CodingSystem
        {
            get { return m_codesystem; }
            set { m_codesystem = value; }
        }

        public String ValueSet
        {
            get { return m_valueSet; }
            set { m_valueSet = value; }
        }

        public String Nullflavor
        {
            get { return m_nullflavor; }
            set { m_nullflavor = value; }
        }

        public int EnumCat
        {
            get
            {
                return enumCat;
            }

            set
            {
                enumCat = value;
            }
        }

        /// <summary>
        /// MemberwiseClone is a shallow copy, so the clone and the original share the same Data
        /// object.
        /// </summary>
        public Object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// ComboBoxes show this text for each item. Data must not be null, or this throws.
        /// </summary>
        public override string ToString()
        {
            return Data.ToString();
        }

        public override bool Equals(object obj)
        {
            // If self-reference just return true
            if (base.Equals(obj))
                return true;

            // You can't be null
            if (!(obj is SelectableObject))
                return false;

            // Run equality tests on properties
            return this.Equals((SelectableObject)obj);
        }

        /// <summary>
        /// Goes to the static overload, and since this instance is not null, a null other gives
        /// false.
        /// </summary>
        public bool Equals(SelectableObject other)
        {
            return SelectableObject.Equals(this, other);
        }

        /// <summary>
        /// Two nulls are equal. Codes and Data text go through NORMETOString.Equals with the same
        /// flag. Null Data matches Data whose text is empty, so Data null and Data "" compare
        /// equal.
        /// </summary>
        public static bool Equals(SelectableObject a, SelectableObject b)
        {
            // No == operator is defined for this class, so these null checks compare references.
            if (a == null && b == null)
                return true;

            if (a == null && b != null || a != null && b == null)
                return false;

            if (!NORMETOString.Equals(a.Code, b.Code, true))
                return false;

            if (a.Data == null && b.Data != null && b.Data.ToString().Length > 0)
                return false;

            if (a.Data != null && b.Data == null && a.Data.ToString().Length > 0)
                return false;

            // When both Data values are present, they are compared as text. An int 5 and a string
            // "5" therefore both reach NORMETOString.Equals as "5".
            if (a.Data != null && b.Data != null && !NORMETOString.Equals(a.Data.ToString(), b.Data.ToString(), true))
                return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Looks up the display text for a code using a case-sensitive exact match, and the first
        /// match wins. For example, with [("M","Male")], code "M" gives "Male" and code "X" gives
        /// "X". A null list gives an empty string.
        /// </summary>
        public static String ToString(SelectableObject[] list, String code)
        {
            if (list == null)
                return String.Empty;

            foreach (SelectableObject item in list)
            {
                if (item.Code.Equals(code))
                {
                    return item.Data.ToString();
                }
            }

            return code;
        }

        /// <summary>
        /// Prefers the selected item's Code. When nothing is selected it falls back to the typed
        /// text, and for items of other types it uses their ToString.
        /// </summary>
        public static String getCode(ComboBox cb)
        {
            if (cb == null)
            {
                return String.Empty;
            }
            else if (cb.SelectedItem == null)
            {
                return cb.Text;
            }
            else if (!(cb.SelectedItem is SelectableObject))
            {
                return cb.SelectedItem.ToString();
            }
            else
            {
                return ((SelectableObject)cb.SelectedItem).Code;
            }
        }

        /// <summary>
        /// An empty code leaves the combo unchanged. The scan stops at the first item that is not a
        /// SelectableObject and sets the text to code, so a matching item listed after it is never
        /// reached. If no item matches, the code is shown as typed text.
        /// </summary>
        public static void setCode(ComboBox cb, String code)
        {
            if (String.IsNullOrEmpty(code))
                return;

            foreach (object item in cb.Items)
            {
                if (!(item is SelectableObject))
                {
                    cb.Text = code;
                    return;
                }

                if (code.Equals(((SelectableObject)item).Code))
                {
                    cb.SelectedItem = item;
                    return;
                }
            }
            cb.Text = code;
        }

        /// <summary>
        /// Maps the shown text back to a code through the Tag list. For example, with Tag
        /// [("M","Male")], the text "Male" gives "M", while the text "X" gives an empty string
        /// because the list lookup finds no match.
        /// </summary>
        public static Object getCode(TextBox box)
        {
            if (box == null || String.IsNullOrEmpty(box.Text))
            {
                return String.Empty;
            }
            else if (box.Tag == null)
            {
                return box.Text;
            }
            else if (!(box.Tag is SelectableObject[]))
            {
                return box.Text;
            }
            else
            {
                return getCode((SelectableObject[])box.Tag, box.Text);
            }
        }

        /// <summary>
        /// Does the reverse of getCode(TextBox): it shows the Data text for the matching code, or
        /// the raw code if none matches. A missing or non-array Tag leaves the box unchanged.
        /// </summary>
        public static void setCode(TextBox box, String code)
        {
            if (String.IsNullOrEmpty(code))
                return;

            if (box.Tag == null || !(box.Tag is SelectableObject[]))
                return;

            SelectableObject[] items = (SelectableObject[])box.Tag;

            foreach (SelectableObject item in items)
            {
                if (code.Equals(item.Code))
                {
                    box.Text = item.Data.ToString();
                    return;
                }
            }

            box.Text = code;
        }

        /// <summary>
        /// Matches using the Equals of each Data object, so Data holding an int never matches a
        /// string value. The list must not be null. Returns an empty string when nothing matches.
        /// </summary>
        public static String getCode(SelectableObject[] list, object val)
        {
            foreach (SelectableObject item in list)
            {
                if (item.Data.Equals(val))
                {
                    return item.Code;
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Uses the instance Equals, so an item counts as found when its Code and Data text match
        /// those of val.
        /// </summary>
        public static int getIndex(SelectableObject[] list, SelectableObject val)
        {
            if (list == null)
                return -1;

            if (list.Length < 1)
                return -1;

            for (int i = 0; i < list.Length; i++)
            {
                SelectableObject test = list[i];
                if (test.Equals(val))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Returns the index of the first item whose Code equals code exactly, or -1.
        /// </summary>
        public static int getIndex(SelectableObject[] list, String code)
        {
            if (list == null)
                return -1;

            if (list.Length < 1)
                return -1;

            for (int i = 0; i < list.Length; i++)
            {
                SelectableObject test = list[i];
                if (test.Code.Equals(code))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Like getCode(list, val), this relies on Data.Equals, but it returns the position of the
        /// match or -1.
        /// </summary>
        public static int getIndexFromData(SelectableObject[] list, object data)
        {
            if (list == null)
                return -1;

            if (list.Length < 1)
                return -1;

            for (int i = 0; i < list.Length; i++)
            {
                SelectableObject test = list[i];
                if (test.Data.Equals(data))
                    return i;
            }

            return -1;
        }

        /// <summary>
        /// Each element of data is cast to String, so a non-string element throws. The result keeps
        /// the order and length of data, with an empty string for each value that has no match.
        /// </summary>
        public static String[] getCodeArray(SelectableObject[] list, object[] data)
        {
            List<String> rt = new List<string>();

            if (data == null)
                return rt.ToArray();

            foreach (String s in data)
                rt.Add(SelectableObject.getCode(list, s));

            return rt.ToArray();
        }

        /// <summary>
        /// Builds entries like "M : Male". An unmatched value gives " : X".
        /// </summary>
        public static String[] getCodeArrayText(SelectableObject[] list, object[] data)
        {
            List<String> rt = new List<string>();

            if (data == null)
                return rt.ToArray();

            foreach (String s in data)
                rt.Add(SelectableObject.getCode(list, s) + " : " + s);

            return rt.ToArray();
        }

        /// <summary>
        /// Parses a bracketed list. For example, "[Male, Female]" becomes "Male, Female" once the
        /// brackets are replaced by spaces and trimmed, and splitting on ", " gives
        /// ["Male","Female"] before the codes are looked up. Items separated by a comma without a
        /// following space stay joined.
        /// </summary>
        public static String[] getCodeArray(SelectableObject[] list, String csv)
        {
            if (String.IsNullOrEmpty(csv))
                return new String[0];

            String[] data = csv.Replace('[', ' ').Replace(']', ' ').Trim().Split(new String[] { ", " }, StringSplitOptions.None);

            return SelectableObject.getCodeArray(list, data);
        }

        /// <summary>
        /// Does the same search as getIndex by code but returns the item itself, or null when the
        /// list is null, empty, or has no match.
        /// </summary>
        public static SelectableObject getSelectable(SelectableObject[] list, String code)
        {
            if (list == null)
                return null;

            if (list.Length < 1)
                return null;

            for (int i = 0; i < list.Length; i++)
            {
                SelectableObject test = list[i];
                if (test.Code.Equals(code))
                    return test;
            }

            return null;
        }
    }
}
