/*
 * Holds the insurance wrappers for one import mode and drives their matching and saving, visiting
 * each insurance before its plans. Matching for insurances and for plans is done by two delegates
 * given at construction. Each delegate returns false to stop the matching run, and errors flow
 * back through the caller's tracker.
 */
using System.Collections.Generic;
using System.Text;
using normeto.opti.utilities;

namespace normeto.libs.Import
{
    public class InsuranceDataWrapperCollection
    {
        #region Fields
        protected NORMETOErrorTracker errorTracker;
        public Import.Mode mode;
        public List<InsuranceDataWrapper> insDataWrapList;
        #endregion

        #region Delegates
        /// <summary>
        /// Returning false aborts matchToExistingAndSavePlaceholders; the tracker is passed by ref
        /// so the delegate can add to the caller's tracker.
        /// </summary>
        public delegate bool MatchInsToExisting(InsuranceDataWrapper insDataWrap, ref NORMETOErrorTracker errorTracker);
        private MatchInsToExisting matchInsToExistingDel;

        public delegate bool MatchInsPlanToExisting(InsurancePlanDataWrapper insPlanDataWrap, ref NORMETOErrorTracker errorTracker);
        private MatchInsPlanToExisting matchInsPlanToExistingDel;
        #endregion

        public InsuranceDataWrapperCollection(Import.Mode mode, MatchInsToExisting matchInsToExistingDel, MatchInsPlanToExisting matchInsPlanToExistingDel, NORMETOErrorTracker errorTracker)
        {
            this.errorTracker = errorTracker;
            this.mode = mode;
            this.matchInsToExistingDel = matchInsToExistingDel;
            this.matchInsPlanToExistingDel = matchInsPlanToExistingDel;
        }

        /// <summary>
        /// Match each insurance and insurance plan to existing records, and save placeholders for them
        /// </summary>
        /// <param name="errorTracker"></param>
        /// <returns></returns>
        public bool matchToExistingAndSavePlaceholders(ref NORMETOErrorTracker errorTracker)
        {
            StringBuilder logSb = null;
            
            // A missing insurance matcher is logged with the calling type and method name, added
            // to the tracker at error level, and reported as false.
            if (matchInsToExistingDel == null)
            {
                logSb = new StringBuilder();
                logSb.Append(VelteRix.NORMETOStackTrace.getTypeAndMethodStr(true))
                    .Append("ERROR: ")
                    .Append("matchInsToExistingDel is null");
                NORMETOLog.printToLog(logSb.ToString());
                NORMETOErrorTracker.addStr(ref errorTracker, 
                        logSb.ToString(),
                        NORMETOErrorTracker.Item.Level.Error);
                return false;
            }

            // A null or empty list counts as success.
            if (!ValneVo.NotNullOrEmpty(this.insDataWrapList))
                return true;

            // For each insurance the order is: match it, save it, then match and save each of its
            // plans. Plan saves copy the parent's ins.insid, so the insurance save must come
            // first. The first false return ends the method at once, leaving earlier writes in the
            // database.
            foreach (InsuranceDataWrapper insDataWrap in this.insDataWrapList)
            {
                if (!matchInsToExistingDel(insDataWrap, ref errorTracker))
                    return false;
                
                // Save placeholder for insuranceDataWrap
                if (!insDataWrap.save(null, ref errorTracker))
                    return false;
                
                if (ValneVo.NotNullOrEmpty(insDataWrap.planDataWrapList))
                {
                    foreach (InsurancePlanDataWrapper insPlanDataWrap in insDataWrap.planDataWrapList)
                    {
                        if (!this.matchInsPlanToExistingDel(insPlanDataWrap, ref errorTracker))
                            return false;

                        // Save placeholder
                        if (!insPlanDataWrap.save(null, ref errorTracker))
                            return false;
                    }
                }
            }
            return true;
        }

        public bool save(ref NORMETOErrorTracker errorTracker)
        {
            if (!ValneVo.NotNullOrEmpty(this.insDataWrapList))
                return true;

            // Saves each insurance and then its plans; a plan failure returns false right away.
            foreach (InsuranceDataWrapper insDataWrap in this.insDataWrapList)
            {
                insDataWrap.save(null, ref errorTracker);
                if (ValneVo.NotNullOrEmpty(insDataWrap.planDataWrapList))
                {
                    foreach (InsurancePlanDataWrapper insPlanDataWrap in insDataWrap.planDataWrapList)
                    {
                        if (!insPlanDataWrap.save(null, ref errorTracker)) // Save insurancePlanDataWrap
                            return false;
                    }
                }
            }
            return true;
        }
    }
}
