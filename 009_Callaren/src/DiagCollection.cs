/*
 * Keeps one shared, lazily created collection of diagnosis codes fetched from NORMETOAdmin.Admin,
 * plus separate sorted lists of their code strings and description strings. The static DiagColl
 * accessor creates the instance on first use and refreshes it once more than five minutes have
 * passed since the last load, both under the static lock. The instance properties return lists
 * built by ValneVo.getNewList from the stored fields under a per-instance lock, so callers such as
 * the diagnosis picker never read the fields directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldeRel;


using normeto.libs;
using normeto.opti.utilities;


namespace Callaren
{
    public class DiagCollection
    {
        #region variables

        static DiagCollection diagColl;

        DateTime? lastReloadDate;
        NORMETOAdmin admin;
        List<DiagCode> diagList;
        List<string> diagCodeStrList;
        List<string> diagDescStrList;
        #endregion variables
        #region properties

        #region public

        public static DiagCollection DiagColl
        {
            get
            {
                lock (lockObj)
                {
                    // On first creation lastReloadDate is still null, so the age check below is
                    // skipped and reload stays true. After that, only the age decides: last load
                    // at 10:00 and a read at 10:04 gives 4 minutes and no reload, while a read at
                    // 10:06 gives 6 and a reload.
                    bool reload = false;

                    if (diagColl == null)
                    {
                        diagColl = new DiagCollection(NORMETOAdmin.Admin);
                        reload = true;
                    }

                    if (diagColl.lastReloadDate.HasValue)
                        reload = (DateTime.Now - diagColl.lastReloadDate.Value).TotalMinutes > 5;

                    if (reload)
                    {
                        diagColl.reloadCodes();
                        diagColl.lastReloadDate = DateTime.Now;
                    }

                    return diagColl;
                }
            }
        }

        public List<DiagCode> DiagList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<DiagCode>(diagList);
                }
            }
        }

        public List<string> DiagCodeStrList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<string>(diagCodeStrList);
                }
            }
        }

        public List<string> DiagDescStrList
        {
            get
            {
                lock (instLockObj)
                {
                    return ValneVo.getNewList<string>(diagDescStrList);
                }
            }
        }
        #endregion public
        #endregion properties

        #region constructor

        DiagCollection(NORMETOAdmin admin)
        {
            this.admin = admin;
        }

        #endregion constructor

        void reloadCodes()
        {
            if (admin != null)
            {
                DiagCode[] arrDiag = admin.getAllDiagCodes(NORMETOAdmin.codeType, NORMETOAdmin.diagsearch.All, true, null);
                ValneVo.AddRange<DiagCode>(ref diagList, arrDiag);

            }

            // The string lists are rebuilt from DiagList, which takes instLockObj, after the admin
            // fetch. With no admin they are rebuilt from whatever diagList already holds.
            DiagCode.getStrings(ValneVo.ToArray<DiagCode>(DiagList), out diagCodeStrList, out diagDescStrList);

            // Each list is sorted on its own with the same comparer, so the code at index i and
            // the description at index i need not come from the same DiagCode.
            ValneVo.Sort<string>(ref diagCodeStrList, NORMETOString.CompareNormal());
            ValneVo.Sort<string>(ref diagDescStrList, NORMETOString.CompareNormal());
        }   //    reloadCodes

        #region fields

        private readonly object instLockObj = new object();

        #endregion fields
        #region singleton items

        private static readonly object lockObj = new object();

        #endregion singleton items
    }
}
