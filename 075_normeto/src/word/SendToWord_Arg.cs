/*
 * Packs one request for a word processor into a serializable object: the target program, the task,
 * a file name and the task's data. The data is either column names with string rows (plus, for a
 * merge, a temp path and optionally a company name) or a snapshot of a form's controls. Each
 * constructor with arguments fixes the task it implies: GenerateTemplate, Merge or Build. The
 * nested ControlData turns text boxes, rich text boxes and list views into plain fields, with
 * fonts as strings, rich text as bytes and list items as text plus check state. It can later
 * rebuild new, unparented controls from those fields.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using normeto.libs;
using normeto.opti.utilities;
using ElteVel;

namespace normeto.word
{
    [Serializable]
    public class SendToWord_Arg
    {
        public static string sendToWordArgBaseFileName = "sendToWord_arg";
        public static string sendToWordArgBaseFileExtension = ".txt";
        //
        public enum Program { Word, OpenOffice }
        /// <summary>
        /// Defaults to Word, the first enum value, when left unset.
        /// </summary>
        public Program program;
        public enum Task { GenerateTemplate, Merge, EmailMerge, Build }
        /// <summary>
        /// Defaults to GenerateTemplate, the first enum value. No constructor here sets EmailMerge,
        /// so that value only comes from assigning the field.
        /// </summary>
        public Task task;
        public string filename = null;
        public string tempPath = null;
        /// <summary>
        /// Column names; each row in values is an array of strings.
        /// </summary>
        public string[] cols = null;
        public string[][] values = null;
        public string companyName;
        //
        public List<ControlData> controlDataList;

        /// <summary>
        /// Leaves every field at its default: program Word, task GenerateTemplate, and all
        /// references null.
        /// </summary>
        public SendToWord_Arg() { }

        /// <summary>
        /// Template request with column names and rows; tempPath and companyName stay null.
        /// </summary>
        public SendToWord_Arg(Program program, string filename, string[] cols, string[][] data)
        {
            this.program = program;
            this.task = Task.GenerateTemplate;
            this.filename = filename;
            this.cols = cols;
            this.values = data;
        }

        /// <summary>
        /// Merge request with a temp path; companyName stays null here and is only set by the next
        /// overload.
        /// </summary>
        public SendToWord_Arg(Program program, string filename, string tempPath, string[] cols, string[][] values)
        {
            this.program = program;
            this.task = Task.Merge;
            this.filename = filename;
            this.tempPath = tempPath;
            this.cols = cols;
            this.values = values;
        }

        public SendToWord_Arg(Program program, string filename, string tempPath, string[] cols, string[][] values, string companyName)
        {
            this.program = program;
            this.task = Task.Merge;
            this.filename = filename;
            this.tempPath = tempPath;
            this.cols = cols;
            this.values = values;
            this.companyName = companyName;
        }

        /// <summary>
        /// Build request that snapshots the form's controls into controlDataList. The list is null
        /// when the form has no children or none of a supported kind.
        /// </summary>
        public SendToWord_Arg(Program program, string filename, Control form)
        {
            this.program = program;
            this.task = Task.Build;
            this.filename = filename;
            this.controlDataList = ControlData.convertFormToListOf(form);
        }
        //.............................................................
        [Serializable]
        public class ControlData
        {
            //unsupposed for datagrids
            public enum ControlType { TextBox, ListView, RichTextBox }
            public ControlType controlType;
            /// <summary>
            /// The Font object is left out of binary serialization, so only the string in
            /// fontSerialized survives a round trip. The helpers below move the font between the
            /// two fields.
            /// </summary>
            [NonSerialized]
            private Font font;
            public Font Font
            {
                get { return font; }
                set { font = value; }
            }
            private String fontSerialized;
            /// <summary>
            /// Converts on every get and set directly from and to font, without touching the
            /// fontSerialized field.
            /// </summary>
            public String FontSerialized
            {
                get { return FontSerializationHelper.Serialize(font); }
                set { font = FontSerializationHelper.Deserialize(value); }
            }
            /// <summary>
            /// Has to run after Font is set for the font to survive serialization; the constructor
            /// calls it for text boxes and list views.
            /// </summary>
            private void serializeFont()
            {
                fontSerialized = FontSerializationHelper.Serialize(font);
            }
            private void deserializeFont()
            {
                font = FontSerializationHelper.Deserialize(fontSerialized);
            }
            //
            public HorizontalAlignment textAlign;
            /// <summary>
            /// Filled only for text boxes; rich text boxes keep their content in richTextData
            /// instead.
            /// </summary>
            public String text;
            //
            public byte[] richTextData;
            //
            public bool showCheckBoxes;
            /// <summary>
            /// Null when the source list view had no items.
            /// </summary>
            public List<ListViewItemControlData> lviControlDataList;
            //.............................................................
            [Serializable]
            public class ListViewItemControlData
            {
                public bool isChecked;
                public string text;
                //
                public ListViewItemControlData()
                { }

                /// <summary>
                /// Copies the check state and text. success is false only for a null item, which
                /// getListOf skips.
                /// </summary>
                public ListViewItemControlData(ListViewItem lvi, out bool success)
                {
                    success = true;
                    if (lvi == null)
                    {
                        success = false;
                        return;
                    }
                    isChecked = lvi.Checked;
                    text = lvi.Text;
                }

                /// <summary>
                /// Returns null for a missing or empty list view. Otherwise the result starts as
                /// null and is filled through ValneVo.Add by ref, keeping item order.
                /// </summary>
                public static List<ListViewItemControlData> getListOf(ListView listView)
                {
                    if (listView == null || listView.Items == null || listView.Items.Count < 1)
                        return null;
                    List<ListViewItemControlData> returnL = null;
                    foreach (ListViewItem lvi in listView.Items)
                    {
                        bool success = false;
                        ListViewItemControlData lvicd = new ListViewItemControlData(lvi, out success);
                        if (!success) continue;
                        ValneVo.Add<ListViewItemControlData>(ref returnL, lvicd);
                    }
                    return returnL;
                }

                public ListViewItem convertToListViewItem()
                {
                    ListViewItem lvi = new ListViewItem();
                    lvi.Checked = isChecked;
                    lvi.Text = text;
                    return lvi;
                }

                /// <summary>
                /// Rebuilds plain ListViewItems in the same order as the stored list.
                /// </summary>
                public static List<ListViewItem> convertListOfToListViewItem(List<ListViewItemControlData> list)
                {
                    if (!ValneVo.NotNullOrEmpty(list)) return null;
                    List<ListViewItem> returnL = null;
                    foreach (ListViewItemControlData listd in list)
                    {
                        ListViewItem lvi = listd.convertToListViewItem();
                        ValneVo.Add<ListViewItem>(ref returnL, lvi);
                    }
                    return returnL;
                }
            }
            //.............................................................
            public ControlData()
            { }

            /// <summary>
            /// Tests for TextBox, then RichTextBox, then ListView, and fills only the fields of the
            /// matching kind. Because the tests use is, subclasses count as well. Null or any other
            /// control sets success to false, and convertFormToListOf then drops it.
            /// </summary>
            public ControlData(Control control, out bool success)
            {
                success = true;
                if (control == null)
                {
                    success = false;
                    return;
                }
                if (control is TextBox)
                {
                    controlType = ControlType.TextBox;
                    TextBox tb = (TextBox)control;
                    this.text = tb.Text;
                    // serializeFont is called right after Font is set so the private string holds
                    // the font for serialization.
                    this.Font = tb.Font; serializeFont();//plus sets fontSerialized
                    this.textAlign = tb.TextAlign;
                    return;
                }
                if (control is RichTextBox)
                {
                    controlType = ControlType.RichTextBox;
                    RichTextBox rtb = (RichTextBox)control;
                    // Formatting travels inside the byte array, so no font or alignment is stored
                    // for rich text.
                    this.richTextData = NORMETORtb.serializeContent(rtb);
                    return;
                }
                if (control is ListView)
                {
                    controlType = ControlType.ListView;
                    ListView lv = (ListView)control;
                    this.Font = lv.Font; serializeFont();//plus sets fontSerialized
                    this.showCheckBoxes = lv.CheckBoxes;
                    this.lviControlDataList = ListViewItemControlData.getListOf(lv);
                    return;
                }
                //fall thru
                success = false;
            }
            //
            public static List<Control> convertListOfToControl(List<ControlData> list)
            {
                if (!ValneVo.NotNullOrEmpty(list)) return null;
                List<Control> returnL = null;
                foreach (ControlData cd in list)
                {
                    Control c = cd.convertToControl();
                    ValneVo.Add<Control>(ref returnL, c);
                }
                return returnL;
            }
            //
            public Control convertToControl()
            {
                try
                {
                    if (controlType.Equals(ControlType.TextBox))
                    {
                        TextBox tb = new TextBox();
                        tb.Text = this.text;
                        // Overwrites Font with the value rebuilt from fontSerialized.
                        deserializeFont();
                        tb.Font = this.Font;
                        tb.TextAlign = this.textAlign;
                        return tb;
                    }
                    if (controlType.Equals(ControlType.RichTextBox))
                    {
                        RichTextBox rtb = new RichTextBox();
                        rtb.Text = this.text;
                        NORMETORtb.deserializeAndSetContent(rtb, this.richTextData);
                        return rtb;
                    }
                    if (controlType.Equals(ControlType.ListView))
                    {
                        ListView lv = new ListView();
                        deserializeFont();
                        lv.Font = this.Font;
                        lv.CheckBoxes = this.showCheckBoxes;
                        List<ListViewItem> list = ListViewItemControlData.convertListOfToListViewItem(this.lviControlDataList);
                        // Items are added only when at least one was stored.
                        if(ValneVo.NotNullOrEmpty(list))
                            lv.Items.AddRange(list.ToArray());
                        return lv;
                    }
                }
                catch (Exception) { }
                return null;
            }
            //
            public static List<ControlData> convertFormToListOf(Control form)
            {
                if (form == null || form.Controls == null || form.Controls.Count < 1)
                    return null;
                List<ControlData> returnL = null;
                foreach (Control c in form.Controls)
                {
                    bool success = false;
                    ControlData cd = new ControlData(c, out success);
                    if (!success) continue;
                    ValneVo.Add<ControlData>(ref returnL, cd);
                }
                return returnL;
            }
        }   //..........End of nested class ControlData.............
    }
}
