/*
 * Holds a field's id as a string together with its text and description, and turns an array of
 * them into SelectableItem entries. Each entry is keyed by the id, and its label is "id. text",
 * with " - desc" added only when a description exists.
 */
using System;
using System.Text;
using normeto.opti.utilities;
namespace normeto.libs
{
    public class FieldStr
    {
        public string fid;
        private string text;
        private string desc;
        public FieldStr(Field f) 
        {
            this.fid = f.fid.ToString();
            this.text = f.text;
            this.desc = f.desc;
        }
        public FieldStr(string _fid, string _text, string _desc) {
            this.fid = _fid;
            this.text = _text;
            this.desc = _desc;
        }
        public override string ToString()
        {
            return new StringBuilder().Append(fid).Append(". ").Append(text).ToString();
        }

        /// <summary>
        /// Labels are built in array order. For example, fid "3" with text "Age" and an empty desc
        /// gives "3. Age", and desc "years" gives "3. Age - years". A null array throws when
        /// fs.Length is read.
        /// </summary>
        public static SelectableItem[] getSelectableItemsFromField(FieldStr[] fs) {
            SelectableItem[] result = new SelectableItem[fs.Length];            
            for (int i = 0; i < fs.Length; i++)
                result[i] = new SelectableItem(fs[i].fid.ToString(), fs[i].fid + ". " + fs[i].text + (String.IsNullOrEmpty(fs[i].desc) ? "" : " - " + fs[i].desc));
            return result;
        }
    }
}
