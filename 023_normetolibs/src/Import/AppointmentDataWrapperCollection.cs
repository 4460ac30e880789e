/*
 * Holds the appointment wrappers for one import mode and runs a caller-supplied matching delegate
 * over each of them. The delegate, given at construction, does all the matching; the collection
 * only hands it the wrappers in list order.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs.Import
{
    public class AppointmentDataWrapperCollection
    {
        #region Fields
        protected NORMETOErrorTracker errorTracker;
        public Import.Mode mode;
        public List<AppointmentDataWrapper> apptDataWrapList;
        #endregion

        #region Delegates
        public delegate void MatchApptToExisting(AppointmentDataWrapper apptDataWrap);
        private MatchApptToExisting matchApptToExistingDel;
        #endregion

        #region Constructor
        /// <summary>
        /// The matching delegate is optional here, but matchToExistingAndSavePlaceholders throws if
        /// it was not supplied.
        /// </summary>
        public AppointmentDataWrapperCollection(Import.Mode mode, MatchApptToExisting matchApptToExistingDel = null, NORMETOErrorTracker errorTracker = null)
        {
            this.errorTracker = errorTracker;
            this.mode = mode;
            this.matchApptToExistingDel = matchApptToExistingDel;
        }
        #endregion

        #region "Match to Existing" method

        /// <summary>
        /// Match each appointment to existing records
        /// </summary>
        public void matchToExistingAndSavePlaceholders()
        {
            if (matchApptToExistingDel == null)
            {
                throw new Exception();
            }

            // A null or empty list is not an error: the method returns without calling the
            // delegate.
            if (!ValneVo.NotNullOrEmpty(this.apptDataWrapList))
                return;

            // Each wrapper goes to the delegate in list order, and the method writes nothing
            // itself.
            foreach (AppointmentDataWrapper apptDataWrap in this.apptDataWrapList)
            {
                this.matchApptToExistingDel(apptDataWrap);
            }
        }
        #endregion

        #region "Save" method
        public void save()
        {
            if (!ValneVo.NotNullOrEmpty(this.apptDataWrapList))
                return;

            foreach (AppointmentDataWrapper apptDataWrap in this.apptDataWrapList)
            {
            }
        }
        #endregion
    }
}
