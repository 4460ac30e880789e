/*
 * Holds one waitlist record: id, account, location, free-text notes, priority, dates, appointment
 * type, employee and call status, with a shallow Clone. Static helpers collect distinct account
 * ids from a list and rewrite notes so scheduling-option phrases appear once in a fixed order.
 * Other static helpers hand out comparers that are created on first request and then reused. XML
 * serialization writes only priority, date, appType, empid, expiration_date and callstatus, since
 * the other instance fields carry XmlIgnore.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using normeto.opti.utilities;
using System.Xml.Serialization;

using static normeto.libs.NORMETOAdmin;

namespace normeto.libs
{
    [Serializable]
    public class WaitlistEntry : ICloneable
    {
        #region "Static Methods (& Members)"

        /// <summary>
        /// This array's order sets the order in which getNotesWithOptions appends option phrases.
        /// </summary>
        [XmlIgnore]
        public static NotesOptions[] allNotesOptions = new NotesOptions[] {NotesOptions.AnyTime, NotesOptions.Mornings, NotesOptions.Afternoons, 
                            NotesOptions.AnyDay, NotesOptions.Mondays, NotesOptions.Tuesdays, NotesOptions.Wednesdays, NotesOptions.Thursdays, NotesOptions.Fridays,
                            NotesOptions.Saturdays, NotesOptions.Sundays};

        public static List<int> getAcctidsForList(List<WaitlistEntry> wlEntryList)
        {
            // A null or empty input returns null, not an empty list.
            if (!ValneVo.NotNullOrEmpty(wlEntryList))
            {
                return null;
            }
            List<int> acctidList = new List<int>();
            foreach (WaitlistEntry wle in wlEntryList)
            {
                // Keeps the first occurrence of each acctid in input order. Contains is a linear
                // scan, so cost grows with the square of the list size.
                if (acctidList.Contains(wle.acctid)) { continue; } //if already in list continue
                acctidList.Add(wle.acctid);
            }
            if (ValneVo.NotNullOrEmpty(acctidList))
                return acctidList;

            return null;
        }
        //Get notes, given the option list.
        public static string getNotesWithOptions(List<NotesOptions> optionList, string notesTemp)
        {
            //Remove options from notes, no matter what.
            foreach (NotesOptions option in WaitlistEntry.allNotesOptions)
            {
                //Remove option with semi colon first
                notesTemp = notesTemp.Replace("; " + getShortNameForOption(option), string.Empty);
                //Remove non semicolon
                notesTemp = notesTemp.Replace(getShortNameForOption(option), string.Empty);
            }

            //Add from optionList
            foreach (NotesOptions option in WaitlistEntry.allNotesOptions)
            {
                // Looping over allNotesOptions instead of optionList keeps the fixed order and
                // writes a phrase once even if optionList repeats it. optionList and notesTemp
                // must be non-null.
                if (!optionList.Contains(option))
                { //if not in List continue.
                    continue;
                }
                // Each wanted phrase is appended after "; ". With options Fridays and Mornings,
                // notes "Call first; Fridays" first lose "; Fridays", then become "Call first;
                // Mornings; Fridays". The removal also strips these phrases where they appear in
                // the free text itself.
                notesTemp = notesTemp + "; " + getShortNameForOption(option);
            }

            //Remove leading separator
            if (notesTemp.StartsWith("; "))  notesTemp = notesTemp.Substring(2);
            // When the notes were empty, the leading "; " was dropped above, so the option
            // Mornings alone yields "Mornings".
            return notesTemp;
        }
        //Get option short name, given option.
        public static string getShortNameForOption(NotesOptions option)
        {
            // Each option maps to its display phrase; a value outside the enum yields "BLANK".
            if (option.Equals(NotesOptions.AnyTime)) return "Any Time";
            else if (option.Equals(NotesOptions.Mornings)) return "Mornings";
            else if (option.Equals(NotesOptions.Afternoons)) return "Afternoons";
            else if (option.Equals(NotesOptions.AnyDay)) return "Any Day";
            else if (option.Equals(NotesOptions.Mondays)) return "Mondays";
            else if (option.Equals(NotesOptions.Tuesdays)) return "Tuesdays";
            else if (option.Equals(NotesOptions.Wednesdays)) return "Wednesdays";
            else if (option.Equals(NotesOptions.Thursdays)) return "Thursdays";
            else if (option.Equals(NotesOptions.Fridays)) return "Fridays";
            else if (option.Equals(NotesOptions.Saturdays)) return "Saturdays";
            else if (option.Equals(NotesOptions.Sundays)) return "Sundays";
            else return "BLANK";
        }

        /// <summary>
        /// Each comparer exposes a static CompareStatic so that CompareLocidAcctid can reuse the
        /// single-key comparisons.
        /// </summary>
        private class ComparerClasses
        {
            public class CompareId : IComparer<WaitlistEntry>
            {
                public int Compare(WaitlistEntry wleA, WaitlistEntry wleB)
                {
                    return CompareStatic(wleA, wleB);
                }
                public static int CompareStatic(WaitlistEntry wleA, WaitlistEntry wleB)
                {
                    //Sorts by id, entries without id first
                    if (wleA.id == null)
                    {
                        // Entries without an id sort first, e.g. ids 5, null, 2 sort to null, 2,
                        // 5; two missing ids compare equal.
                        if (wleB.id == null) return 0; //A and B are null, no sort
                        else return -1; //A is null, B is not null, A comes before B.
                    }
                    if (wleB.id == null) return 1; //A is not null, B is null, B comes before A.
                    else return wleA.id.Value.CompareTo(wleB.id.Value); //Neither are null, normal sort
                }
            }
            public class CompareLocid : IComparer<WaitlistEntry>
            {
                public int Compare(WaitlistEntry wleA, WaitlistEntry wleB)
                {
                    return CompareStatic(wleA, wleB);
                }
                public static int CompareStatic(WaitlistEntry wleA, WaitlistEntry wleB)
                {
                    //Sort by LocationId
                    return wleA.locid.CompareTo(wleB.locid);
                }
            }
            public class CompareAcctid : IComparer<WaitlistEntry>
            {
                public int Compare(WaitlistEntry wleA, WaitlistEntry wleB)
                {
                    return CompareStatic(wleA, wleB);
                }
                public static int CompareStatic(WaitlistEntry wleA, WaitlistEntry wleB)
                {   //sorts by acctid
                    // Plain integer order on acctid; locid is compared the same way above.
                    return wleA.acctid.CompareTo(wleB.acctid);
                }
            }
            public class CompareLocidAcctid : IComparer<WaitlistEntry>
            {
                public int Compare(WaitlistEntry wleA, WaitlistEntry wleB)
                {
                    return CompareStatic(wleA, wleB);
                }
                public static int CompareStatic(WaitlistEntry wleA, WaitlistEntry wleB)
                {
                    //Sort by LocationId and Then acctid
                    int locidResult = ComparerClasses.CompareLocid.CompareStatic(wleA, wleB);
                    // locid decides first and acctid breaks ties, so location 1 with account 9
                    // comes before location 2 with account 3.
                    if (locidResult != 0) return locidResult;

                    return ComparerClasses.CompareAcctid.CompareStatic(wleA, wleB);
                }
            }
        }
        //for SortedList
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<WaitlistEntry> IdComparer;
        //for SortedList
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<WaitlistEntry> LocidComparer;
        //Returns Object to sort using Acctid
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<WaitlistEntry> AcctidComparer;
        //Returns Object to sort using Locid and Acctid
        [NonSerialized]
        [XmlIgnore]
        private static IComparer<WaitlistEntry> LocidAcctidComparer;

        /// <summary>
        /// Each accessor creates its comparer on the first call and returns the same instance
        /// afterwards; the cache fields are static and excluded from serialization.
        /// </summary>
        public static IComparer<WaitlistEntry> CompareId()
        {
            if (IdComparer == null) IdComparer = new ComparerClasses.CompareId();
            return IdComparer;
        }
        public static IComparer<WaitlistEntry> CompareLocid()
        {
            if (LocidComparer == null) LocidComparer = new ComparerClasses.CompareLocid();
            return LocidComparer;
        }
        public static IComparer<WaitlistEntry> CompareAcctid()
        {
            if (AcctidComparer == null) AcctidComparer = new ComparerClasses.CompareAcctid();
            return AcctidComparer;
        }
        public static IComparer<WaitlistEntry> CompareLocidAcctid()
        {
            if (LocidAcctidComparer == null) LocidAcctidComparer = new ComparerClasses.CompareLocidAcctid();
            return LocidAcctidComparer;
        }
        #endregion

        /// <summary>
        /// Declared order gives High 0, Normal 1 and Low 2.
        /// </summary>
        public enum Priority
        {
            High,
            Normal,
            Low
        }

        public enum NotesOptions
        {
            AnyTime,
            Mornings,
            Afternoons,
            AnyDay,
            Mondays,
            Tuesdays,
            Wednesdays,
            Thursdays,
            Fridays,
            Saturdays,
            Sundays
        }

        /// <summary>
        /// Not set by any constructor, so a new entry starts at High, the enum's zero value.
        /// </summary>
        public Priority priority;

        [XmlIgnore]
        public long? id;
        [XmlIgnore]
        public int acctid;
        [XmlIgnore]
        public int locid;
        [XmlIgnore]
        public string notes;
        public DateTime? date;

        public int? appType;

        [XmlIgnore]
        public string primaryContact;
        public int? empid;
        public DateTime? expiration_date;

        public string callstatus;

        /// <summary>
        /// Only this constructor and the (acctid, locid) one that chains through it set notes to
        /// empty; WaitlistEntry(Int64?) alone leaves notes null.
        /// </summary>
        public WaitlistEntry()
            :this((Int64?)null)
        {
            notes = string.Empty;
        }

        public WaitlistEntry(Int64? id)
        {
            this.id = id;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so notes starts empty and id null.
        /// </summary>
        public WaitlistEntry(int acctid, int locid)
            :this()
        {
            this.acctid = acctid;
            this.locid = locid;
        }

        /// <summary>
        /// MemberwiseClone copies fields shallowly. Strings are immutable and the other fields are
        /// values, so changing the clone's fields leaves the original untouched.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
