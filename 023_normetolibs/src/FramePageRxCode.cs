/*
 * Checks whether a lens prescription fits a rule held as an XML string. Each rule field is read
 * through getStrFromXML with a one-letter key taken from the field's RxCode position, and numeric
 * fields are converted with getMoneyValue. The four-argument inRange first filters by lens type
 * and design, then requires both sphere and cylinder to pass the two-argument range check.
 */
using System;

using VelteRix;

namespace normeto.libs
{
    public class FramePageRxCode
    {
        public enum RxCode
        {
            /// <summary>
            /// The letters a to l mark the key each field maps to in getValue, so the order of
            /// these members matters.
            /// </summary>
            Description, //a
            BillID,
            Neg_Sph_Min,
            Neg_Sph_Max,
            Pos_Sph_Min,
            Pos_Sph_Max,
            Neg_Cyl_Min,
            Neg_Cyl_Max,
            Pos_Cyl_Min,
            Pos_Cyl_Max, //j
            LensType, //k
            LensDesc //l
        };
        public enum RxType
        {
            Sphere, Cylinder
        };

        string xml;
        public FramePageRxCode() {

        }
        public FramePageRxCode(string _xml)
        {
            xml = _xml;
        }
        public bool inRange(string value, RxType rtype)
        {
            long val = NORMETOAdmin.getMoneyValue(value);
            long negmin=0, negmax = 0, posmin = 0, posmax = 0;

            if (rtype == RxType.Sphere)
            {
                negmin = this.getLValue(RxCode.Neg_Sph_Min);
                negmax = this.getLValue(RxCode.Neg_Sph_Max);
                posmin = this.getLValue(RxCode.Pos_Sph_Min);
                posmax = this.getLValue(RxCode.Pos_Sph_Max);
            }
            else if (rtype == RxType.Cylinder)
            {
                negmin = this.getLValue(RxCode.Neg_Cyl_Min);
                negmax = this.getLValue(RxCode.Neg_Cyl_Max);
                posmin = this.getLValue(RxCode.Pos_Cyl_Min);
                posmax = this.getLValue(RxCode.Pos_Cyl_Max);
            }

            // Each bound pair is tested in both directions, so a pair stored with min greater than
            // max still accepts values between them; matching either the negative or the positive
            // pair is enough.
            if ((val >= negmin && val <= negmax) ||
                (val <= negmin && val >= negmax) ||
                (val >= posmin && val <= posmax) ||
                (val <= posmin && val >= posmax)
                )
                return true;
            return false;
        }

        public bool inRange(string ltype, string sph, string cyl, string lensd)
        {
            string t1 = this.getValue(RxCode.LensType);
            if (string.IsNullOrEmpty(t1))
                t1 = "";
            else
                t1 = t1.ToLower();

            // A "*" rule matches any lens type; otherwise ltype must exactly equal the lowercased
            // rule value, and an empty rule only matches an empty ltype.
            if (!t1.Equals("*"))
                if (!ltype.Equals(t1))
                    return false;

            //check Design, if exists

            t1 = this.getValue(RxCode.LensDesc);
            // Design is optional: a blank or "*" rule skips this check; otherwise the comparison
            // is case-sensitive, unlike lens type.
            if (!string.IsNullOrWhiteSpace(t1) && !t1.Equals("*"))
                if (!t1.Equals(lensd))
                    return false;

            if (this.inRange(sph, RxType.Sphere) && this.inRange(cyl, RxType.Cylinder))
                return true;
            return false;
        }

        public string getValue(RxCode field)
        {
            // The field's index plus 97 gives a lowercase ASCII letter, so Description reads key
            // "a" and LensDesc reads key "l".
            return CNIcomponent.getStrFromXML(this.xml, ((char)((int)field + 97)).ToString());
        }
        public long getLValue(RxCode field)
        {
            return VelteRix.BasicUtilities.getMoneyValue(this.getValue(field));
        }
    }
}
