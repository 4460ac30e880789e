/*
 * Orders NORMETOGroupItem objects by their groupName, using that field's own CompareTo. The same
 * ordering is available as an IComparer instance and as a static method that needs no instance.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using static normeto.libs.NORMETOAdmin;

namespace normeto.libs
{
    public class CompareEmpGroup_Name : IComparer<NORMETOGroupItem>
    {
        #region IComparer<NORMETOGroupItem> Members

        public int Compare(NORMETOGroupItem eA, NORMETOGroupItem eB)
        {
            return CompareStatic(eA, eB);
        }

        #endregion IComparer<NORMETOGroupItem> Members

        public static int CompareStatic(NORMETOGroupItem eA, NORMETOGroupItem eB)
        {
            return eA.groupName.CompareTo(eB.groupName);
        }
    }
}
