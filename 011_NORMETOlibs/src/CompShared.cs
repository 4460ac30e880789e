/*
 * Holds the medical record texts, notes and letters kept for one gartelixid, and derives display
 * names from them. The constructor fills every field with empty values, so both getters work on a
 * new object.
 */
using System;

namespace normeto.libs
{
    using Libraries1;

    public class CompShared
    {
        public int gartelixid;
        public String name;

        public String[] medrecs; //0) string array of letters
                                 //1) tab filename
                                 //2) complete medrec file contents
        public String notes;
        public String[][] letters;

        public CompShared(int _gartelixid, String _name)
        {
            gartelixid = _gartelixid;
            name = _name;
            medrecs = new String[] { "", "", "" };
            notes = "";
            letters = new String[1][];
            letters[0] = new String[] {};
        }//CompShared

        public virtual String[] getLetterNames()
        {
            String[] letternames = new String[letters.Length];
            // A new object's single empty letter yields [""]. Otherwise each letter's first string
            // is its name, and a letter with no strings leaves a null slot.
            if (letters.Length == 1 && letters[0].Length == 0)
                return new String[] { "" };
            // There is at least 1 Letter
            for (int i = 0; i < letters.Length; i++)
            {
                if (letters[i].Length != 0)
                    letternames[i] = letters[i][0];
            }
            return letternames;
        }// getLetterNames

        public virtual String[] getTabNames()
        {
            if (!(medrecs != null && medrecs.Length >= 3) || String.Equals(medrecs[2], ""))
                return new String[] { "" };

            // at this point medrec3 is not null
            String[] contents = medrecs[2].Split(new Char[] { '\r' });
            if (contents.Length == 0)
                return new String[] { "" };

            int i = Int32.Parse(contents[0].Split(new Char[] { ',' })[1]);
            String[] tabs = new String[i];
            for (int j = 0; j < i; j++)
                tabs[j] = RecTabPage.readINI(Strings.DoSubString(contents[1 + j], 1)).name;
            return tabs;

        }// getTabNames

    }//CompShared
}
