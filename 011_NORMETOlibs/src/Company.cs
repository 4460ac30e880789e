/*
 * Holds one company's settings: contact and tax details, employee lists, discount and tax values,
 * logging and security flags, and lock-out state. Equals compares the fields one at a time and
 * stops at the first difference. getXML serializes only the reset and lock-out settings through
 * the CNIcomponent makexml helpers.
 */
using System;
using System.Linq;
using normeto.libs;

namespace normeto.libs
{
    public class Company : CNIcomponent
    {
        public String name;
        public String address;
        public String phone;
        public String password;
        public String taxid;
        public byte[] logo;
        public String medgroup;
        public String mpassword;
        public int over_disc;
        public int stax;
        public String regEmp;
        public String limitedEmp;
        public String mastEmp;
        public int user_logging;
        public int security_access;
        public bool hcfa_form_zero;
        public bool resetPastDue;
        public bool useLockOut;
        public DateTime? lockOutDate;

        /// <summary>
        /// The parameterless constructor is private, so outside code must supply every field
        /// through the full constructor.
        /// </summary>
        private Company()
        {

        }

        /// <summary>
        /// Copies each argument into its field; _masterEmp is stored in mastEmp.
        /// </summary>
        public Company(String _name, String _address, String _phone, String _password, String _taxid,
                        byte[] _logo, String _medgroup, String _mpassword, int _over_disc, int _stax,
                        String _regEmp, String _limitedEmp, String _masterEmp, int _user_logging,
                        int _security_access, bool _hcfa_form_zero, bool _resetPastDue, 
                        bool _useLockOut, DateTime? _lockOutDate)
        {
            name = _name;
            phone = _phone;
            address = _address;
            password = _password;
            taxid = _taxid;
            logo = _logo;

            medgroup = _medgroup;
            mpassword = _mpassword;
            over_disc = _over_disc;
            stax = _stax;

            regEmp = _regEmp;
            limitedEmp = _limitedEmp;
            mastEmp = _masterEmp;

            user_logging = _user_logging;
            security_access = _security_access;
            hcfa_form_zero = _hcfa_form_zero;
            resetPastDue = _resetPastDue;

            useLockOut = _useLockOut;
            lockOutDate = _lockOutDate;
        }//Company

        /// <summary>
        /// Any object that is not a Company is unequal, including null, because the is test fails
        /// for null. Strings use string.Equals, so two nulls match. Logo bytes are compared by
        /// content with SequenceEqual, not by reference.
        /// </summary>
        public override bool Equals(object o)
        {
            if (!(o is Company)) return false;
            Company cmp = (Company)o;
            if (!string.Equals(name, cmp.name)) return false;
            if (!string.Equals(phone, cmp.phone)) return false;
            if (!string.Equals(address, cmp.address)) return false;
            if (!string.Equals(password, cmp.password)) return false;
            if (!string.Equals(taxid, cmp.taxid)) return false;
            if (logo != null && (cmp.logo == null || !logo.SequenceEqual(cmp.logo))) return false;

            if (!string.Equals(medgroup, cmp.medgroup)) return false;
            if (!string.Equals(mpassword, cmp.mpassword)) return false;
            if (over_disc != cmp.over_disc) return false;
            if (stax != cmp.stax) return false;

            if (!string.Equals(regEmp, cmp.regEmp)) return false;
            if (!string.Equals(limitedEmp, cmp.limitedEmp)) return false;
            if (!string.Equals(mastEmp, cmp.mastEmp)) return false;

            if (user_logging != cmp.user_logging) return false;
            if (security_access != cmp.security_access) return false;
            if (hcfa_form_zero != cmp.hcfa_form_zero) return false;
            if (resetPastDue != cmp.resetPastDue) return false;

            if (useLockOut != cmp.useLockOut) return false;
            if (!lockOutDate.HasValue || !lockOutDate.Equals(cmp.lockOutDate)) return false;

            return true;
        }//Equals
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Tags a, b and c hold resetPastDue, useLockOut and lockOutDate. False flags and a null
        /// date write nothing, so getBoolFromXML and getDateFromXML read them back as false and
        /// null. The nullable date goes through the object overload and is written as its ToString
        /// text.
        /// </summary>
        public virtual String getXML()
        {
            return makexml(resetPastDue, "a") + makexml(useLockOut, "b") + makexml(lockOutDate, "c");
        }//getXML

    }//Company
}
