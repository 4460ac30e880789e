/*
 * Portal and API access payload: a user type stored as a raw int plus a reference id.
 */
using normeto.opti.utilities;
using System;

namespace normeto.libs.MU
{
    public class PatientPortalAndApiAccess : Data
    {
        public int userType;
        /// <summary>
        /// Casts in both directions without range checks, so 0 reads as Patient, 1 as AuthUser, and
        /// any other stored int comes back as an undefined UserType value.
        /// </summary>
        public UserType UserTypeEnum
        {
            get
            {
                return (UserType)userType;
            }

            set
            {
                this.userType = (int)value;
            }
        }
        public int refid;

        #region Enum
        public enum UserType
        {
            Patient,
            AuthUser
        }
        #endregion

        public PatientPortalAndApiAccess(int userType, int refid)
        {
            this.userType = userType;
            this.refid = refid;
        }
    }
}
