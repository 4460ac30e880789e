/*
 * Person name with display helpers and a loose equality used to match people. Two names match when
 * their first and last parts agree, either ignoring case or after NORMETOString.getAlphaNumericStr
 * processing, or when their last names agree and one first name contains the other.
 */
using System;
using System.Xml.Serialization;
using normeto.opti.utilities;

namespace NORMETO.VSP
{
    // INTEGRATION : API.ECard NAMES

    public class VSP_Name
    {
        public string namePrefix;
        public string nameSuffix;
        public string generation;
        public string firstName;
        public string middle;
        public string lastName;

        /// <summary>
        /// Each present part is followed by a space except the suffix. So first "Ann" and last
        /// "Lee" give "Ann Lee " with a trailing space, and all-empty parts give "".
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;
            if (!string.IsNullOrEmpty(namePrefix))
                s += namePrefix + " ";
            if (!string.IsNullOrEmpty(firstName))
                s += firstName + " ";
            if (!string.IsNullOrEmpty(middle))
                s += middle + " ";
            if (!string.IsNullOrEmpty(lastName))
                s += lastName + " ";
            if (!string.IsNullOrEmpty(generation))
                s += generation + " ";
            if (!string.IsNullOrEmpty(nameSuffix))
                s += nameSuffix;
            return s;
        }

        /// <summary>
        /// Uses only the last and first names, as in "Lee, Ann "; middle name, prefix, generation
        /// and suffix are left out.
        /// </summary>
        public string ToLastCommaFirstString()
        {
            string s = string.Empty;

            if (!string.IsNullOrEmpty(lastName))
                s += lastName + ", ";
            if (!string.IsNullOrEmpty(firstName))
                s += firstName + " ";

            return s;
        }


        /// <summary>
        /// base.Equals here is object.Equals, so the same instance matches at once. Two names with
        /// empty first names and equal last names also match, because areEqual treats two empty
        /// values as equal. "Jon" and "JONATHAN" with last name "Lee" match through the containment
        /// check.
        /// </summary>
        public bool Equals(VSP_Name obj)
        {
            // Same Object
            if (base.Equals(obj))
                return true;
            if (obj == null)
                return false;

            // Same Names
            if (areSameName(firstName, obj.firstName) && areSameName(lastName, obj.lastName))
                return true;

            // First name contains or in an extention for the other
            if (!string.IsNullOrEmpty(firstName) && !string.IsNullOrEmpty(obj.firstName)
                && (firstName.ToUpper().Contains(obj.firstName.ToUpper()) 
                || obj.firstName.ToUpper().Contains(firstName.ToUpper())))
                if (areSameName(lastName, obj.lastName))
                    return true;
                    
            return false;
        }

        

        /// <summary>
        /// Null and empty count as the same. Otherwise it tries an ordinal comparison, then an
        /// invariant case-insensitive one.
        /// </summary>
        public static bool areEqual(string a, string b)
        {
            if (string.IsNullOrEmpty(a))
                return string.IsNullOrEmpty(b);
            if (a.Equals(b))
                return true;
            if (string.Equals(a, b, StringComparison.InvariantCultureIgnoreCase))
                return true;         
            return false;
        }

        /// <summary>
        /// After a direct miss, compares the values that NORMETOString.getAlphaNumericStr returns
        /// for both.
        /// </summary>
        public static bool areSameName(string a, string b)
        {
            if (areEqual(a, b))
                return true;

            // ONly Letters and Numbers
            if (areEqual(NORMETOString.getAlphaNumericStr(a),
              NORMETOString.getAlphaNumericStr(b)))
                return true;

            return false;
        }

    } // end VSP_Name

} // end namespace
