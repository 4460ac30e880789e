/*
 * DiagCollection keeps one shared cache of diagnosis codes loaded through NORMETOAdmin.Admin, and
 * DiagColl creates or refreshes it on access. The cache holds the raw list, a copy sorted by code,
 * and sorted lists of code and description strings. Every public property hands back a new list,
 * so callers cannot change the cached data.
 */
using System;
using System.Collections.Generic;

using normeto.opti.utilities;

namespace normeto.libs
{
  public class DiagCollection
  {
    private static DiagCollection diagColl;

    /// <summary>
    /// The cache is created on first access, which forces a load. After that it reloads only when
    /// the last load is more than five minutes old; an access six minutes after a load reloads, and
    /// one after four minutes does not.
    /// </summary>
    public static DiagCollection DiagColl
    {
        get
        {
            lock (lockObj)
            {
                bool needReload = false;
                if (diagColl == null)
                {
                    diagColl = new DiagCollection(NORMETOAdmin.Admin);
                    needReload = true;
                }

                if (diagColl.lastReloadDate.HasValue)
                {
                    // On first creation lastReloadDate is still null, so this step is skipped and
                    // the forced reload from creation stands.
                    needReload = (DateTime.Now - diagColl.lastReloadDate.Value).TotalMinutes > 5;                   
                }
                if (needReload)
                {
                    diagColl.reloadCodes();
                    diagColl.lastReloadDate = DateTime.Now;
                }

                return diagColl;
            }
        }
    }

    private DateTime? lastReloadDate;
    private NORMETOAdmin admin;
    private List<DiagCode> diagList;
    private List<DiagCode> diagCodeSortedList;
    private List<string> diagCodeStrList;
    private List<string> diagDescStrList;

    /// <summary>
    /// Each list property copies its list under the instance lock, so a caller's changes never
    /// reach the cache.
    /// </summary>
    public List<DiagCode> DiagList
    {
        get
        {
            lock (instLockObj)
            {
                return ValneVo.getNewList<DiagCode>(this.diagList);
            }
        }
    }

    public List<DiagCode> DiagCodeSortedList
    {
        get
        {
            lock (instLockObj)
            {
                return ValneVo.getNewList<normeto.libs.DiagCode>(this.diagCodeSortedList);
            }
        }
    }

    public List<string> DiagCodeStrList
    {
        get
        {
            lock (instLockObj)
            {
                return ValneVo.getNewList<string>(this.diagCodeStrList);
            }
        }
    }

    public List<string> DiagDescStrList
    {
        get
        {
            lock (instLockObj)
            {
                return ValneVo.getNewList<string>(this.diagDescStrList);
            }
        }
    }

    private readonly object instLockObj = new object();

    private DiagCollection(NORMETOAdmin admin)
    {
        this.admin = admin;
    }
    
    /// <summary>
    /// Fetches codes of type NORMETOAdmin.codeType and rebuilds the copy sorted by code. Then it
    /// derives the code and description strings and sorts them. Without an admin, only the string
    /// lists are rebuilt from the current diagList.
    /// </summary>
    private void reloadCodes()
    {
        if (this.admin != null)
        {
            DiagCode[] dcs = admin.getAllDiagCodes(NORMETOAdmin.codeType, NORMETOAdmin.diagsearch.search_rslip, true, null);
            ValneVo.AddRange<DiagCode>(ref this.diagList, dcs);
            this.diagCodeSortedList = ValneVo.getNewList<DiagCode>(this.diagList);
            ValneVo.Sort<DiagCode>(ref this.diagCodeSortedList, DiagCode.CompareCode());
        }
        // Reads the list through the DiagList property, so the string lists are built from a copy.
        // Each list starts with getStrings' empty entry before sorting.
        DiagCode.getStrings(ValneVo.ToArray<DiagCode>(this.DiagList) , out this.diagCodeStrList, out this.diagDescStrList);
        ValneVo.Sort<string>(ref this.diagCodeStrList, NORMETOString.CompareNormal());
        ValneVo.Sort<string>(ref this.diagDescStrList, NORMETOString.CompareNormal());
    }

    private static readonly object lockObj = new object();
  }
}
