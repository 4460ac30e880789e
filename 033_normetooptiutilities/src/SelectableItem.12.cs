/*
 * Builds the pick lists of coded items used by the UI and quality-measure code, and caches each
 * list in static fields the first time it is requested. Each cached getter checks an `_isInit`
 * flag, takes its own lock object, checks the flag again, builds the value, sets the flag, and
 * then returns the shared field. Most groups form a chain: a base array, then a List made from it,
 * then a code-sorted copy and a text-sorted copy of that list, and last an array made from the
 * text-sorted list. Each getter calls the one below it, so the first call to any upper getter also
 * fills every lower cache it depends on. The three properties are not cached: they build a new
 * array on each get.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

namespace normeto.opti.utilities {
    public partial class SelectableItem : SelectableObject, ICloneable {

        #region <data tables>
        /// <summary>
        /// Returns one shared DataTable built from the result of getNullflavorDescSortedList(),
        /// passing true and "None" to getDT. It is built on the first call only, and later calls
        /// get the same instance back.
        /// </summary>
        public static DataTable getNullflavorDt() {

            // Double-checked locking: the unlocked test skips the lock once the table exists, and
            // the test inside the lock stops a second thread from building it again. For example,
            // threads A and B both see false; A takes the lock, builds the table and sets the
            // flag; B then enters, sees true and returns A's table.
            if (!nullflavorDt_isInit) {
                lock (nullflavorDt_lockObj) {
                    if (!nullflavorDt_isInit) {
                        // "http://phinvads.cdc.gov/baseStu3/ValueSet/2.16.840.1.113883.1.11.20.1.9",
                        nullflavorDt = getDT(getNullflavorDescSortedList(), true, "None");
                        // The flag is set only after the field is assigned, so any caller that
                        // passes the flag test finds the field already filled. If getDT throws,
                        // the flag stays false and the next call tries again.
                        nullflavorDt_isInit = true;
                    }
                }
            }

            // Callers share this DataTable, so a change one caller makes to its rows or columns is
            // seen by every later caller.
            return nullflavorDt;
        }

        #endregion </data tables>

        #region <SelectableItemArrays - non static>

        #endregion </SelectableItemArrays - non static>

        #region <SelectableItemArrays - non static - cqm / aoa>

        #endregion </SelectableItemArrays - non static - cqm / aoa>

        #region <SelectableItemArrays - static - non cqm / aoa>

        /// <summary>
        /// Returns a new array of 21 items on every get, so callers may reorder or change it
        /// without affecting others. Code "SPRX i" matches position i: 0–9 are the OD fields, 10–19
        /// the same fields for OS in the same order, and 20 is notes.
        /// </summary>
        static public SelectableItem[] SpectacleRxItems {
            get {
                // Each item here is built with only a code and a text, unlike the coded value-set
                // items below, which also pass a third string.
                return new SelectableItem[] {
                    new SelectableItem("SPRX 0","Spectacle RX OD MR"),
                    new SelectableItem("SPRX 1","Spectacle RX OD Sphere"),
                    new SelectableItem("SPRX 2","Spectacle RX OD Cylinder"),
                    new SelectableItem("SPRX 3","Spectacle RX OD Axis"),
                    new SelectableItem("SPRX 4","Spectacle RX OD Vert Prism"),
                    new SelectableItem("SPRX 5","Spectacle RX OD Horizontal Prism"),
                    new SelectableItem("SPRX 6","Spectacle RX OD Add"),
                    new SelectableItem("SPRX 7","Spectacle RX OD Seg Height"),
                    new SelectableItem("SPRX 8","Spectacle RX OD Dist PD"),
                    new SelectableItem("SPRX 9","Spectacle RX OD Mono PD"),
                    new SelectableItem("SPRX 10","Spectacle RX OS MR"),
                    new SelectableItem("SPRX 11","Spectacle RX OS Sphere"),
                    new SelectableItem("SPRX 12","Spectacle RX OS Cylinder"),
                    new SelectableItem("SPRX 13","Spectacle RX OS Axis"),
                    new SelectableItem("SPRX 14","Spectacle RX OS Vert Prism"),
                    new SelectableItem("SPRX 15","Spectacle RX OS Horizontal Prism"),
                    new SelectableItem("SPRX 16","Spectacle RX OS Add"),
                    new SelectableItem("SPRX 17","Spectacle RX OS Seg Height"),
                    new SelectableItem("SPRX 18","Spectacle RX OS Dist PD"),
                    new SelectableItem("SPRX 19","Spectacle RX OS Mono PD"),
                    new SelectableItem("SPRX 20","Spectacle RX Notes")
                };
            }
        }

        #region <SmokingStatus> http://phinvads.cdc.gov/baseStu3/ValueSet/2.16.840.1.113883.1.11.11127
        //  http://phinvads.cdc.gov/baseStu3/ValueSet/2.16.840.1.113883.11.20.9.38
        public static SelectableItem[] getSmokingStatusArr() {
            // Base of the smoking-status chain. The eight items are written in place and built
            // only once, and every item shares the same third constructor argument. The list,
            // sorted-list and sorted-array getters below all start from this array.
            if (!smokingStatusArr_isInit) {
                lock (smokingStatusArr_lockObj) {
                    if (!smokingStatusArr_isInit) {
                        // http://phinvads.cdc.gov/baseStu3/ValueSet/2.16.840.1.113883.1.11.20.9.38
                        smokingStatusArr = new SelectableItem[] {
                            new SelectableItem("266919005", "Never smoker (<100 cigs equiv)", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("8517006", "Former smoker (no longer smokes)", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("428041000124106", "Current some day smoker (not daily)", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("428061000124105", "Light smoker (<10 cigs/day)", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("428071000124103", "Heavy smoker (>10 cigs/day)", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("77176002", "Smoker (current status unknown)", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("449868002", "Current every day smoker", "2.16.840.1.113883.6.96") ,
                            new SelectableItem("266927001", "Unknown if ever smoked", "2.16.840.1.113883.6.96")
                        };
                        // The flag is set after the array is stored, so a thread waiting on the
                        // lock sees the finished array and never builds a second one.
                        smokingStatusArr_isInit = true;
                    }
                }
            }
            // Returns the shared array itself. An element changed by one caller is seen by every
            // later caller and by the lists built from this array.
            return smokingStatusArr;
        }
        /// <summary>
        /// Turns the cached base array into a List once, through NORMETOArray.ToList with false,
        /// and caches the result. It calls getSmokingStatusArr() while holding its own lock, so
        /// that array is built first if needed.
        /// </summary>
        public static List<SelectableItem> getSmokingStatusList() {
            if (!smokingStatusList_isInit) {
                lock (smokingStatusList_lockObj) {
                    if (!smokingStatusList_isInit) {
                        // The order of this list matches the order the array literal gives;
                        // sorting happens only in the two sorted getters below.
                        smokingStatusList = NORMETOArray.ToList<SelectableItem>(getSmokingStatusArr(), false);
                        smokingStatusList_isInit = true;
                    }
                }
            }
            return smokingStatusList;
        }
        /// <summary>
        /// Builds the code-ordered view: it passes the cached list to ValneVo.getNewList, then
        /// sorts the result in place through ref with CompareCode(). Its own flag and lock keep it
        /// apart from the text-sorted view, so building one never builds the other.
        /// </summary>
        public static List<SelectableItem> getSmokingStatusCodeSortedList() {
            if (!smokingStatusCodeSortedList_isInit) {
                lock (smokingStatusCodeSortedList_lockObj) {
                    if (!smokingStatusCodeSortedList_isInit) {
                        smokingStatusCodeSortedList = ValneVo.getNewList<SelectableItem>(getSmokingStatusList());
                        // The field is passed by ref, so whatever ValneVo.Sort leaves in it is
                        // what gets cached and returned.
                        ValneVo.Sort<SelectableItem>(ref smokingStatusCodeSortedList, CompareCode());
                        smokingStatusCodeSortedList_isInit = true;
                    }
                }
            }
            return smokingStatusCodeSortedList;
        }
        /// <summary>
        /// Same steps as the code-sorted getter, but sorted with CompareText(). It has its own flag
        /// and lock, so the two orderings are cached on their own.
        /// </summary>
        public static List<SelectableItem> getSmokingStatusDescSortedList() {
            if (!smokingStatusDescSortedList_isInit) {
                lock (smokingStatusDescSortedList_lockObj) {
                    if (!smokingStatusDescSortedList_isInit) {
                        smokingStatusDescSortedList = ValneVo.getNewList<SelectableItem>(getSmokingStatusList());
                        ValneVo.Sort<SelectableItem>(ref smokingStatusDescSortedList, CompareText());
                        smokingStatusDescSortedList_isInit = true;
                    }
                }
            }
            return smokingStatusDescSortedList;
        }
        /// <summary>
        /// Array form of the text-sorted list. Locks are nested here: this lock is held while
        /// getSmokingStatusDescSortedList takes its lock, and that one is held while
        /// getSmokingStatusList takes its lock. In this file these locks are always taken from the
        /// top of the chain down.
        /// </summary>
        public static SelectableItem[] getSmokingStatusDescSortedArr() {
            if (!smokingStatusDescSortedArr_isInit) {
                lock (smokingStatusDescSortedArr_lockObj) {
                    if (!smokingStatusDescSortedArr_isInit) {
                        smokingStatusDescSortedArr = ValneVo.ToArray<SelectableItem>(getSmokingStatusDescSortedList());
                        smokingStatusDescSortedArr_isInit = true;
                    }
                }
            }
            return smokingStatusDescSortedArr;
        }
        #endregion </SmokingStatus>
        #region <TobaccoCodes>
        /// <summary>
        /// Not cached: each get returns a new array of ten items, so callers never share it.
        /// Several codes here also appear in the smoking-status array, for example "8517006" and
        /// "449868002", but with a different third argument and, for "266919005", a longer text.
        /// </summary>
        public static SelectableItem[] tobaccocodes {
            get {
                // http://phinvads.cdc.gov/baseStu3/ValueSet/2.16.840.1.113883.1.11.20.9.41
                return new SelectableItem[] {
                new SelectableItem("81703003", "Chews tobacco", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("228494002", "Snuff user", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("59978006", "Cigar smoker", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("43381005", "Passive smoker", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("449868002", "Current every day smoker", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("428041000124106", "Current some day smoker (not daily)", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("8517006", "Former smoker (no longer smokes)", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("266919005", "Never smoker (<100 lifetime cigarettes or equivalent quantity of cigar or pipe smoke)", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("77176002", "Smoker (current status unknown)", "2.16.840.1.113883.11.20.9.41") ,
                new SelectableItem("266927001", "Unknown if ever smoked", "2.16.840.1.113883.11.20.9.41")
            };
            }
        }
		#endregion </TobaccoCodes>

        #region <tobacco user>
        /// <summary>
        /// Base of the tobacco-user chain. It loads its items by passing one value-set identifier
        /// string to getCqmValueSetCodeArr. Whatever comes back is stored and the flag is set, so
        /// later calls return that value without a second lookup, even if it was null or empty.
        /// </summary>
        public static SelectableItem[] getTobaccoUserArr() {
            if (!tobaccoUserArr_isInit) {
                lock (tobaccoUserArr_lockObj) {
                    if (!tobaccoUserArr_isInit) {
                        tobaccoUserArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1170");
                        tobaccoUserArr_isInit = true;
                    }
                }
            }
            return tobaccoUserArr;
        }
        /// <summary>
        /// List form of the tobacco-user array. Its first call triggers the lookup in
        /// getTobaccoUserArr if that has not run yet.
        /// </summary>
        public static List<SelectableItem> getTobaccoUserList() {
            if (!tobaccoUserList_isInit) {
                lock (tobaccoUserList_lockObj) {
                    if (!tobaccoUserList_isInit) {
                        tobaccoUserList = NORMETOArray.ToList<SelectableItem>(getTobaccoUserArr(), false);
                        tobaccoUserList_isInit = true;
                    }
                }
            }
            return tobaccoUserList;
        }
        /// <summary>
        /// Code-ordered copy of the tobacco-user list, sorted with CompareCode() and cached under
        /// its own flag and lock.
        /// </summary>
        public static List<SelectableItem> getTobaccoUserCodeSortedList() {
            if (!tobaccoUserCodeSortedList_isInit) {
                lock (tobaccoUserCodeSortedList_lockObj) {
                    if (!tobaccoUserCodeSortedList_isInit) {
                        tobaccoUserCodeSortedList = ValneVo.getNewList<SelectableItem>(getTobaccoUserList());
                        ValneVo.Sort<SelectableItem>(ref tobaccoUserCodeSortedList, CompareCode());
                        tobaccoUserCodeSortedList_isInit = true;
                    }
                }
            }
            return tobaccoUserCodeSortedList;
        }
        /// <summary>
        /// Copy of the tobacco-user list sorted with CompareText() and cached on its own, apart
        /// from the code-ordered copy.
        /// </summary>
        public static List<SelectableItem> getTobaccoUserDescSortedList() {
            if (!tobaccoUserDescSortedList_isInit) {
                lock (tobaccoUserDescSortedList_lockObj) {
                    if (!tobaccoUserDescSortedList_isInit) {
                        tobaccoUserDescSortedList = ValneVo.getNewList<SelectableItem>(getTobaccoUserList());
                        ValneVo.Sort<SelectableItem>(ref tobaccoUserDescSortedList, CompareText());
                        tobaccoUserDescSortedList_isInit = true;
                    }
                }
            }
            return tobaccoUserDescSortedList;
        }
        /// <summary>
        /// Array form of the text-sorted tobacco-user list. Calling it first builds the whole chain
        /// beneath it: array, list, then sorted list.
        /// </summary>
        public static SelectableItem[] getTobaccoUserDescSortedArr() {
            if (!tobaccoUserDescSortedArr_isInit) {
                lock (tobaccoUserDescSortedArr_lockObj) {
                    if (!tobaccoUserDescSortedArr_isInit) {
                        tobaccoUserDescSortedArr = ValneVo.ToArray<SelectableItem>(getTobaccoUserDescSortedList());
                        tobaccoUserDescSortedArr_isInit = true;
                    }
                }
            }
            return tobaccoUserDescSortedArr;
        }
        #endregion </tobacco user>
        #region <tobacco use screening 9279></tobacco use screening>
        /// <summary>
        /// Base of the tobacco-use-screening chain, filled once from getCqmValueSetCodeArr with its
        /// own identifier string. It follows the same pattern as the tobacco-user group but keeps
        /// separate fields, flags and locks.
        /// </summary>
        public static SelectableItem[] getTobaccoUseScreeningArr() {
            if (!tobaccoUseScreeningArr_isInit) {
                lock (tobaccoUseScreeningArr_lockObj) {
                    if (!tobaccoUseScreeningArr_isInit) {
                        tobaccoUseScreeningArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1278");
                        tobaccoUseScreeningArr_isInit = true;
                    }
                }
            }
            return tobaccoUseScreeningArr;
        }
        /// <summary>
        /// List form of the screening array, cached once. Callers get back the same List instance
        /// on each call.
        /// </summary>
        public static List<SelectableItem> getTobaccoUseScreeningList() {
            if (!tobaccoUseScreeningList_isInit) {
                lock (tobaccoUseScreeningList_lockObj) {
                    if (!tobaccoUseScreeningList_isInit) {
                        tobaccoUseScreeningList = NORMETOArray.ToList<SelectableItem>(getTobaccoUseScreeningArr(), false);
                        tobaccoUseScreeningList_isInit = true;
                    }
                }
            }
            return tobaccoUseScreeningList;
        }
        /// <summary>
        /// Code-ordered copy of the screening list, built with getNewList and then sorted by
        /// CompareCode().
        /// </summary>
        public static List<SelectableItem> getTobaccoUseScreeningCodeSortedList() {
            if (!tobaccoUseScreeningCodeSortedList_isInit) {
                lock (tobaccoUseScreeningCodeSortedList_lockObj) {
                    if (!tobaccoUseScreeningCodeSortedList_isInit) {
                        tobaccoUseScreeningCodeSortedList = ValneVo.getNewList<SelectableItem>(getTobaccoUseScreeningList());
                        ValneVo.Sort<SelectableItem>(ref tobaccoUseScreeningCodeSortedList, CompareCode());
                        tobaccoUseScreeningCodeSortedList_isInit = true;
                    }
                }
            }
            return tobaccoUseScreeningCodeSortedList;
        }
        /// <summary>
        /// Screening list ordered by CompareText(), cached under its own flag so it does not depend
        /// on the code-ordered copy.
        /// </summary>
        public static List<SelectableItem> getTobaccoUseScreeningDescSortedList() {
            if (!tobaccoUseScreeningDescSortedList_isInit) {
                lock (tobaccoUseScreeningDescSortedList_lockObj) {
                    if (!tobaccoUseScreeningDescSortedList_isInit) {
                        tobaccoUseScreeningDescSortedList = ValneVo.getNewList<SelectableItem>(getTobaccoUseScreeningList());
                        ValneVo.Sort<SelectableItem>(ref tobaccoUseScreeningDescSortedList, CompareText());
                        tobaccoUseScreeningDescSortedList_isInit = true;
                    }
                }
            }
            return tobaccoUseScreeningDescSortedList;
        }
        /// <summary>
        /// Array form of the text-sorted screening list. Its first call fills the sorted list, the
        /// base list and the base array in turn.
        /// </summary>
        public static SelectableItem[] getTobaccoUseScreeningDescSortedArr() {
            if (!tobaccoUseScreeningDescSortedArr_isInit) {
                lock (tobaccoUseScreeningDescSortedArr_lockObj) {
                    if (!tobaccoUseScreeningDescSortedArr_isInit) {
                        tobaccoUseScreeningDescSortedArr = ValneVo.ToArray<SelectableItem>(getTobaccoUseScreeningDescSortedList());
                        tobaccoUseScreeningDescSortedArr_isInit = true;
                    }
                }
            }
            return tobaccoUseScreeningDescSortedArr;
        }
        #endregion </tobacco use screening 9279>
        #region <tobacco use >
        /// <summary>
        /// Base of the cessation-counseling chain, filled once from the value set whose identifier
        /// ends in ".509". The upper getters below reach this array through
        /// getTobaccoUseCessationCounselingList.
        /// </summary>
        public static SelectableItem[] getTobaccoUseCessationCounselingArr() {
            if (!tobaccoUseCessationCounselingArr_isInit) {
                lock (tobaccoUseCessationCounselingArr_lockObj) {
                    if (!tobaccoUseCessationCounselingArr_isInit) {
                        tobaccoUseCessationCounselingArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.509");
                        tobaccoUseCessationCounselingArr_isInit = true;
                    }
                }
            }
            return tobaccoUseCessationCounselingArr;
        }
        /// <summary>
        /// List form of the cessation-counseling array, built through NORMETOArray.ToList with
        /// false.
        /// </summary>
        public static List<SelectableItem> getTobaccoUseCessationCounselingList() {
            if (!tobaccoUseCessationCounselingList_isInit) {
                lock (tobaccoUseCessationCounselingList_lockObj) {
                    if (!tobaccoUseCessationCounselingList_isInit) {
                        tobaccoUseCessationCounselingList = NORMETOArray.ToList<SelectableItem>(getTobaccoUseCessationCounselingArr(), false);
                        tobaccoUseCessationCounselingList_isInit = true;
                    }
                }
            }
            return tobaccoUseCessationCounselingList;
        }
        /// <summary>
        /// Code-ordered cessation-counseling list, sorted by ref with CompareCode() and cached.
        /// </summary>
        public static List<SelectableItem> getTobaccoUseCessationCounselingCodeSortedList() {
            if (!tobaccoUseCessationCounselingCodeSortedList_isInit) {
                lock (tobaccoUseCessationCounselingCodeSortedList_lockObj) {
                    if (!tobaccoUseCessationCounselingCodeSortedList_isInit) {
                        tobaccoUseCessationCounselingCodeSortedList = ValneVo.getNewList<SelectableItem>(getTobaccoUseCessationCounselingList());
                        ValneVo.Sort<SelectableItem>(ref tobaccoUseCessationCounselingCodeSortedList, CompareCode());
                        tobaccoUseCessationCounselingCodeSortedList_isInit = true;
                    }
                }
            }
            return tobaccoUseCessationCounselingCodeSortedList;
        }
        /// <summary>
        /// Cessation-counseling list sorted with CompareText(). It uses a separate cache from the
        /// code-ordered list.
        /// </summary>
        public static List<SelectableItem> getTobaccoUseCessationCounselingDescSortedList() {
            if (!tobaccoUseCessationCounselingDescSortedList_isInit) {
                lock (tobaccoUseCessationCounselingDescSortedList_lockObj) {
                    if (!tobaccoUseCessationCounselingDescSortedList_isInit) {
                        tobaccoUseCessationCounselingDescSortedList = ValneVo.getNewList<SelectableItem>(getTobaccoUseCessationCounselingList());
                        ValneVo.Sort<SelectableItem>(ref tobaccoUseCessationCounselingDescSortedList, CompareText());
                        tobaccoUseCessationCounselingDescSortedList_isInit = true;
                    }
                }
            }
            return tobaccoUseCessationCounselingDescSortedList;
        }
        /// <summary>
        /// Array form of the text-sorted cessation-counseling list, built once.
        /// </summary>
        public static SelectableItem[] getTobaccoUseCessationCounselingDescSortedArr() {
            if (!tobaccoUseCessationCounselingDescSortedArr_isInit) {
                lock (tobaccoUseCessationCounselingDescSortedArr_lockObj) {
                    if (!tobaccoUseCessationCounselingDescSortedArr_isInit) {
                        tobaccoUseCessationCounselingDescSortedArr = ValneVo.ToArray<SelectableItem>(getTobaccoUseCessationCounselingDescSortedList());
                        tobaccoUseCessationCounselingDescSortedArr_isInit = true;
                    }
                }
            }
            return tobaccoUseCessationCounselingDescSortedArr;
        }
        #endregion </tobacco use >
        #region <tobacco use >
        /// <summary>
        /// Although its region label is the same as the group above, this group fills the
        /// tobaccoNonUser fields from the value set ending in ".1189".
        /// </summary>
        public static SelectableItem[] getTobaccoNonUserArr() {
            if (!tobaccoNonUserArr_isInit) {
                lock (tobaccoNonUserArr_lockObj) {
                    if (!tobaccoNonUserArr_isInit) {
                        tobaccoNonUserArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.526.3.1189");
                        tobaccoNonUserArr_isInit = true;
                    }
                }
            }
            return tobaccoNonUserArr;
        }
        /// <summary>
        /// List form of the tobacco-non-user array, cached on first call.
        /// </summary>
        public static List<SelectableItem> getTobaccoNonUserList() {
            if (!tobaccoNonUserList_isInit) {
                lock (tobaccoNonUserList_lockObj) {
                    if (!tobaccoNonUserList_isInit) {
                        tobaccoNonUserList = NORMETOArray.ToList<SelectableItem>(getTobaccoNonUserArr(), false);
                        tobaccoNonUserList_isInit = true;
                    }
                }
            }
            return tobaccoNonUserList;
        }
        /// <summary>
        /// Code-ordered copy of the tobacco-non-user list, sorted with CompareCode().
        /// </summary>
        public static List<SelectableItem> getTobaccoNonUserCodeSortedList() {
            if (!tobaccoNonUserCodeSortedList_isInit) {
                lock (tobaccoNonUserCodeSortedList_lockObj) {
                    if (!tobaccoNonUserCodeSortedList_isInit) {
                        tobaccoNonUserCodeSortedList = ValneVo.getNewList<SelectableItem>(getTobaccoNonUserList());
                        ValneVo.Sort<SelectableItem>(ref tobaccoNonUserCodeSortedList, CompareCode());
                        tobaccoNonUserCodeSortedList_isInit = true;
                    }
                }
            }
            return tobaccoNonUserCodeSortedList;
        }
        /// <summary>
        /// Tobacco-non-user list sorted with CompareText() and cached on its own.
        /// </summary>
        public static List<SelectableItem> getTobaccoNonUserDescSortedList() {
            if (!tobaccoNonUserDescSortedList_isInit) {
                lock (tobaccoNonUserDescSortedList_lockObj) {
                    if (!tobaccoNonUserDescSortedList_isInit) {
                        tobaccoNonUserDescSortedList = ValneVo.getNewList<SelectableItem>(getTobaccoNonUserList());
                        ValneVo.Sort<SelectableItem>(ref tobaccoNonUserDescSortedList, CompareText());
                        tobaccoNonUserDescSortedList_isInit = true;
                    }
                }
            }
            return tobaccoNonUserDescSortedList;
        }
        /// <summary>
        /// Array form of the text-sorted tobacco-non-user list. Like the other top-level getters,
        /// its first call builds every lower level of its chain.
        /// </summary>
        public static SelectableItem[] getTobaccoNonUserDescSortedArr() {
            if (!tobaccoNonUserDescSortedArr_isInit) {
                lock (tobaccoNonUserDescSortedArr_lockObj) {
                    if (!tobaccoNonUserDescSortedArr_isInit) {
                        tobaccoNonUserDescSortedArr = ValneVo.ToArray<SelectableItem>(getTobaccoNonUserDescSortedList());
                        tobaccoNonUserDescSortedArr_isInit = true;
                    }
                }
            }
            return tobaccoNonUserDescSortedArr;
        }
        #endregion </tobacco use >

        #region <limitedLifeExpectancy>
        /// <summary>
        /// Not cached: each get builds a new five-item array. All five items share the same third
        /// argument that the smoking-status items use.
        /// </summary>
        public static SelectableItem[] limitedLifeExpectancy {
            get {
                return new SelectableItem[] {
                    new SelectableItem("170969009", "Prognosis bad (finding)", "2.16.840.1.113883.6.96") ,
                    new SelectableItem("162608008", "Terminal illness - late stage (finding)", "2.16.840.1.113883.6.96") ,
                    new SelectableItem("27143004", "Patient status determination, pre-terminal (finding)", "2.16.840.1.113883.6.96") ,
                    new SelectableItem("162607003", "Terminal illness - early stage (finding)", "2.16.840.1.113883.6.96") ,
                    new SelectableItem("300936002", "Terminal illness (finding)", "2.16.840.1.113883.6.96")
                };
            }
        }
        #endregion </limitedLifeExpectancy>

        #region <medical or other reason not done>
        /// <summary>
        /// Merges three value sets into one base array. It starts from a null list and, for each
        /// identifier, passes the list by ref to ValneVo.InsertListIntoSortedList with
        /// CompareCode() and false. The order of the result therefore comes from CompareCode, not
        /// from the order of the three calls.
        /// </summary>
        public static SelectableItem[] getMedicalOrOtherReasonNotDoneArr() {
            if (!medicalOrOtherReasonNotDoneArr_isInit) {
                lock (medicalOrOtherReasonNotDoneArr_lockObj) {
                    if (!medicalOrOtherReasonNotDoneArr_isInit) {
                        // It starts as null and is passed by ref, so the first insert call
                        // receives null and the later calls receive whatever the call before left
                        // in it.
                        List<SelectableItem> mdornr = null;
                        ValneVo.InsertListIntoSortedList<SelectableItem>(ref mdornr, getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1007"), CompareCode(), false);
                        ValneVo.InsertListIntoSortedList<SelectableItem>(ref mdornr, getCqmValueSetCodeList("2.16.840.1.113883.3.526.3.1582"), CompareCode(), false);
                        ValneVo.InsertListIntoSortedList<SelectableItem>(ref mdornr, getCqmValueSetCodeList("2.16.840.1.113883.3.600.1.1502"), CompareCode(), false);
                        // The merged list is turned into an array and cached. The lists from
                        // getCqmValueSetCodeList are only read here and are not stored by this
                        // group.
                        medicalOrOtherReasonNotDoneArr = ValneVo.ToArray<SelectableItem>(mdornr);
                        medicalOrOtherReasonNotDoneArr_isInit = true;
                    }
                }
            }
            return medicalOrOtherReasonNotDoneArr;
        }
        /// <summary>
        /// List form of the merged array, built with NORMETOArray.ToList and false, like the other
        /// groups.
        /// </summary>
        public static List<SelectableItem> getMedicalOrOtherReasonNotDoneList() {
            if (!medicalOrOtherReasonNotDoneList_isInit) {
                lock (medicalOrOtherReasonNotDoneList_lockObj) {
                    if (!medicalOrOtherReasonNotDoneList_isInit) {
                        medicalOrOtherReasonNotDoneList = NORMETOArray.ToList<SelectableItem>(getMedicalOrOtherReasonNotDoneArr(), false);
                        medicalOrOtherReasonNotDoneList_isInit = true;
                    }
                }
            }
            return medicalOrOtherReasonNotDoneList;
        }
        /// <summary>
        /// Merged items re-sorted with CompareCode(). Because the inserts above already used
        /// CompareCode, this copy comes from the unsorted-list path of the chain rather than from
        /// the base array directly.
        /// </summary>
        public static List<SelectableItem> getMedicalOrOtherReasonNotDoneCodeSortedList() {
            if (!medicalOrOtherReasonNotDoneCodeSortedList_isInit) {
                lock (medicalOrOtherReasonNotDoneCodeSortedList_lockObj) {
                    if (!medicalOrOtherReasonNotDoneCodeSortedList_isInit) {
                        medicalOrOtherReasonNotDoneCodeSortedList = ValneVo.getNewList<SelectableItem>(getMedicalOrOtherReasonNotDoneList());
                        ValneVo.Sort<SelectableItem>(ref medicalOrOtherReasonNotDoneCodeSortedList, CompareCode());
                        medicalOrOtherReasonNotDoneCodeSortedList_isInit = true;
                    }
                }
            }
            return medicalOrOtherReasonNotDoneCodeSortedList;
        }
        /// <summary>
        /// Merged items sorted with CompareText(). This group names its sorted fields with "Text"
        /// where the others use "Desc".
        /// </summary>
        public static List<SelectableItem> getMedicalOrOtherReasonNotDoneTextSortedList() {
            if (!medicalOrOtherReasonNotDoneTextSortedList_isInit) {
                lock (medicalOrOtherReasonNotDoneTextSortedList_lockObj) {
                    if (!medicalOrOtherReasonNotDoneTextSortedList_isInit) {
                        medicalOrOtherReasonNotDoneTextSortedList = ValneVo.getNewList<SelectableItem>(getMedicalOrOtherReasonNotDoneList());
                        ValneVo.Sort<SelectableItem>(ref medicalOrOtherReasonNotDoneTextSortedList, CompareText());
                        medicalOrOtherReasonNotDoneTextSortedList_isInit = true;
                    }
                }
            }
            return medicalOrOtherReasonNotDoneTextSortedList;
        }
        /// <summary>
        /// Array form of the text-sorted merged list, built once.
        /// </summary>
        public static SelectableItem[] getMedicalOrOtherReasonNotDoneTextSortedArr() {
            if (!medicalOrOtherReasonNotDoneTextSortedArr_isInit) {
                lock (medicalOrOtherReasonNotDoneTextSortedArr_lockObj) {
                    if (!medicalOrOtherReasonNotDoneTextSortedArr_isInit) {
                        medicalOrOtherReasonNotDoneTextSortedArr = ValneVo.ToArray<SelectableItem>(getMedicalOrOtherReasonNotDoneTextSortedList());
                        medicalOrOtherReasonNotDoneTextSortedArr_isInit = true;
                    }
                }
            }
            return medicalOrOtherReasonNotDoneTextSortedArr;
        }
        /// <summary>
        /// DataTable built from the text-sorted merged list, passing true and "None" to getDT in
        /// the same way as getNullflavorDt. Its first call can fill all five caches beneath it,
        /// from the text-sorted list down to the merged array.
        /// </summary>
        public static DataTable getMedicalOrOtherReasonNotDoneDt() {
            if (!medicalOrOtherReasonNotDoneDt_isInit) {
                lock (medicalOrOtherReasonNotDoneDt_lockObj) {
                    if (!medicalOrOtherReasonNotDoneDt_isInit) {
                        medicalOrOtherReasonNotDoneDt = getDT(getMedicalOrOtherReasonNotDoneTextSortedList(), true, "None");
                        medicalOrOtherReasonNotDoneDt_isInit = true;
                    }
                }
            }
            return medicalOrOtherReasonNotDoneDt;
        }
        #endregion </medical or other reason not done>

        #region "reason current meds not documented" - AoA_9345_Aw
        /// <summary>
        /// Base of this chain, read from the CurrentMedsNotDocumented resource of
        /// AwsConsoleApp1.Properties.Resources through getAoaCqmValueSetArr instead of from a
        /// value-set identifier. The resource is read only on the first call.
        /// </summary>
        public static SelectableItem[] getReasonCurrentMedicationsNotDocumentedAoaArr() {
            if (!reasonCurrentMedicationsNotDocumentedAoaArr_isInit) {
                lock (reasonCurrentMedicationsNotDocumentedAoaArr_lockObj) {
                    if (!reasonCurrentMedicationsNotDocumentedAoaArr_isInit) {
                        reasonCurrentMedicationsNotDocumentedAoaArr = getAoaCqmValueSetArr(AwsConsoleApp1.Properties.Resources.CurrentMedsNotDocumented);
                        reasonCurrentMedicationsNotDocumentedAoaArr_isInit = true;
                    }
                }
            }
            return reasonCurrentMedicationsNotDocumentedAoaArr;
        }
        /// <summary>
        /// List form of the resource-loaded array, cached on first call.
        /// </summary>
        public static List<SelectableItem> getReasonCurrentMedicationsNotDocumentedAoaList() {
            if (!reasonCurrentMedicationsNotDocumentedAoaList_isInit) {
                lock (reasonCurrentMedicationsNotDocumentedAoaList_lockObj) {
                    if (!reasonCurrentMedicationsNotDocumentedAoaList_isInit) {
                        reasonCurrentMedicationsNotDocumentedAoaList = NORMETOArray.ToList<SelectableItem>(getReasonCurrentMedicationsNotDocumentedAoaArr(), false);
                        reasonCurrentMedicationsNotDocumentedAoaList_isInit = true;
                    }
                }
            }
            return reasonCurrentMedicationsNotDocumentedAoaList;
        }
        /// <summary>
        /// Code-ordered copy of the resource-loaded list, sorted with CompareCode().
        /// </summary>
        public static List<SelectableItem> getReasonCurrentMedicationsNotDocumentedAoaCodeSortedList() {
            if (!reasonCurrentMedicationsNotDocumentedAoaCodeSortedList_isInit) {
                lock (reasonCurrentMedicationsNotDocumentedAoaCodeSortedList_lockObj) {
                    if (!reasonCurrentMedicationsNotDocumentedAoaCodeSortedList_isInit) {
                        reasonCurrentMedicationsNotDocumentedAoaCodeSortedList = ValneVo.getNewList<SelectableItem>(getReasonCurrentMedicationsNotDocumentedAoaList());
                        ValneVo.Sort<SelectableItem>(ref reasonCurrentMedicationsNotDocumentedAoaCodeSortedList, CompareCode());
                        reasonCurrentMedicationsNotDocumentedAoaCodeSortedList_isInit = true;
                    }
                }
            }
            return reasonCurrentMedicationsNotDocumentedAoaCodeSortedList;
        }
        /// <summary>
        /// Resource-loaded list sorted with CompareText(), cached on its own.
        /// </summary>
        public static List<SelectableItem> getReasonCurrentMedicationsNotDocumentedAoaDescSortedList() {
            if (!reasonCurrentMedicationsNotDocumentedAoaDescSortedList_isInit) {
                lock (reasonCurrentMedicationsNotDocumentedAoaDescSortedList_lockObj) {
                    if (!reasonCurrentMedicationsNotDocumentedAoaDescSortedList_isInit) {
                        reasonCurrentMedicationsNotDocumentedAoaDescSortedList = ValneVo.getNewList<SelectableItem>(getReasonCurrentMedicationsNotDocumentedAoaList());
                        ValneVo.Sort<SelectableItem>(ref reasonCurrentMedicationsNotDocumentedAoaDescSortedList, CompareText());
                        reasonCurrentMedicationsNotDocumentedAoaDescSortedList_isInit = true;
                    }
                }
            }
            return reasonCurrentMedicationsNotDocumentedAoaDescSortedList;
        }
        /// <summary>
        /// Array form of the text-sorted resource-loaded list. Its first call reads the resource if
        /// nothing earlier has.
        /// </summary>
        public static SelectableItem[] getReasonCurrentMedicationsNotDocumentedAoaDescSortedArr() {
            if (!reasonCurrentMedicationsNotDocumentedAoaDescSortedArr_isInit) {
                lock (reasonCurrentMedicationsNotDocumentedAoaDescSortedArr_lockObj) {
                    if (!reasonCurrentMedicationsNotDocumentedAoaDescSortedArr_isInit) {
                        reasonCurrentMedicationsNotDocumentedAoaDescSortedArr = ValneVo.ToArray<SelectableItem>(getReasonCurrentMedicationsNotDocumentedAoaDescSortedList());
                        reasonCurrentMedicationsNotDocumentedAoaDescSortedArr_isInit = true;
                    }
                }
            }
            return reasonCurrentMedicationsNotDocumentedAoaDescSortedArr;
        }
        #endregion    

        #region "Dilated Eye Exam Low|High (CQMDilatedOrRetinalEyeExamPctLow|High) - code 2013-?"

        public static SelectableItem[] getRetinalOrDilatedEyeExamArr() {
            if (!retinalOrDilatedEyeExamArr_isInit) {
                lock (retinalOrDilatedEyeExamArr_lockObj) {
                    if (!retinalOrDilatedEyeExamArr_isInit) {
                        // 2.16.840.1.113883.3.464.1003.115.12.1088
                        retinalOrDilatedEyeExamArr = getCqmValueSetCodeArr("2.16.840.1.113883.3.464.1003.115.12.1088");
                        // The flag is set after the lookup result is stored, so the identifier is
                        // looked up only once for the process, whatever result comes back.
                        retinalOrDilatedEyeExamArr_isInit = true;
                    }
                }
            }
            return retinalOrDilatedEyeExamArr;
        }
        /// <summary>
        /// List form of the retinal-or-dilated-exam array, cached like the other groups.
        /// </summary>
        public static List<SelectableItem> getRetinalOrDilatedEyeExamList() {
            if (!retinalOrDilatedEyeExamList_isInit) {
                lock (retinalOrDilatedEyeExamList_lockObj) {
                    if (!retinalOrDilatedEyeExamList_isInit) {
                        retinalOrDilatedEyeExamList = NORMETOArray.ToList<SelectableItem>(getRetinalOrDilatedEyeExamArr(), false);
                        retinalOrDilatedEyeExamList_isInit = true;
                    }
                }
            }
            return retinalOrDilatedEyeExamList;
        }
        /// <summary>
        /// Code-ordered copy sorted with CompareCode(). Its lock field is spelled `_lockobj`, so a
        /// new getter must use the exact spelling of the field it locks.
        /// </summary>
        public static List<SelectableItem> getRetinalOrDilatedEyeExamCodeSortedList() {
            if (!retinalOrDilatedEyeExamCodeSortedList_isInit) {
                lock (retinalOrDilatedEyeExamCodeSortedList_lockobj) {
                    if (!retinalOrDilatedEyeExamCodeSortedList_isInit) {
                        retinalOrDilatedEyeExamCodeSortedList = ValneVo.getNewList<SelectableItem>(getRetinalOrDilatedEyeExamList());
                        ValneVo.Sort<SelectableItem>(ref retinalOrDilatedEyeExamCodeSortedList, CompareCode());
                        retinalOrDilatedEyeExamCodeSortedList_isInit = true;
                    }
                }
            }
            return retinalOrDilatedEyeExamCodeSortedList;
        }
        /// <summary>
        /// Retinal-or-dilated-exam list sorted with CompareText(), cached under its own flag.
        /// </summary>
        public static List<SelectableItem> getRetinalOrDilatedEyeExamDescSortedList() {
            if (!retinalOrDilatedEyeExamDescSortedList_isInit) {
                lock (retinalOrDilatedEyeExamDescSortedList_lockobj) {
                    if (!retinalOrDilatedEyeExamDescSortedList_isInit) {
                        retinalOrDilatedEyeExamDescSortedList = ValneVo.getNewList<SelectableItem>(getRetinalOrDilatedEyeExamList());
                        ValneVo.Sort<SelectableItem>(ref retinalOrDilatedEyeExamDescSortedList, CompareText());
                        retinalOrDilatedEyeExamDescSortedList_isInit = true;
                    }
                }
            }
            return retinalOrDilatedEyeExamDescSortedList;
        }
        /// <summary>
        /// Array form of the text-sorted list. Its first call builds the sorted list, the base list
        /// and the base array.
        /// </summary>
        public static SelectableItem[] getRetinalOrDilatedEyeExamDescSortedArr() {
            if (!retinalOrDilatedEyeExamDescSortedArr_isInit) {
                lock (retinalOrDilatedEyeExamDescSortedArr_lockobj) {
                    if (!retinalOrDilatedEyeExamDescSortedArr_isInit) {
                        retinalOrDilatedEyeExamDescSortedArr = ValneVo.ToArray<SelectableItem>(getRetinalOrDilatedEyeExamDescSortedList());
                        retinalOrDilatedEyeExamDescSortedArr_isInit = true;
                    }
                }
            }
            return retinalOrDilatedEyeExamDescSortedArr;
        }
        /// <summary>
        /// Stands apart from the chain above: it caches only a List, loaded once from the
        /// EyeExamPerformed resource through getAoaCqmValueSetList, and no sorted or array form of
        /// it is built here. It locks on its own `_lockObject` field.
        /// </summary>
        public static List<SelectableItem> getRetinalOrDilatedEyeExamAoaList() {
            if (!retinalOrDilatedEyeExamAoaList_isInit) {
                lock (retinalOrDilatedEyeExamAoaList_lockObject) {
                    if (!retinalOrDilatedEyeExamAoaList_isInit) {
                        retinalOrDilatedEyeExamAoaList = getAoaCqmValueSetList(AwsConsoleApp1.Properties.Resources.EyeExamPerformed);
                        retinalOrDilatedEyeExamAoaList_isInit = true;
                    }
                }
            }
            return retinalOrDilatedEyeExamAoaList;
        }

        #endregion </"Dilated Eye Exam Low|High (CQMDilatedOrRetinalEyeExamPctLow|High) - code 2013-?">

        #endregion
    }
}
