/*
 * Wraps an HL7Service with four per-service flags and offers static helpers that fold a list of
 * wrappers into one answer. One helper builds a comma-separated name string, and the others give a
 * flag that holds only when every wrapper in the list has it set. A nested comparer orders
 * wrappers by their service, placing wrappers with no service first and handing the rest to
 * HL7BaseEntity.CompareTableIndexAndId.
 */
using System;
using System.Collections.Generic;
using System.Text;

using normeto.opti.utilities;

namespace normeto.libs
{
    [Serializable()]
    public class HL7PromptServiceWrapper
    {
        public HL7Service hl7Service;
        public bool notRequiredForSyncing;
        public bool hide;
        public bool hideIfComplete;
        public bool ignoreResult;

        /// <summary>
        /// Delegates to the full constructor with hide, hideIfComplete, ignoreResult and
        /// notRequiredForSyncing all false.
        /// </summary>
        public HL7PromptServiceWrapper(HL7Service hl7Service) :
            this(hl7Service: hl7Service, hide: false, hideIfComplete: false, ignoreResult: false, notRequiredForSyncing: false) {}

        public HL7PromptServiceWrapper(HL7Service hl7Service, bool hide, bool hideIfComplete, bool ignoreResult, bool notRequiredForSyncing)
        {
            this.hl7Service = hl7Service;
            this.hide = hide;
            this.hideIfComplete = hideIfComplete;
            this.ignoreResult = ignoreResult;
            this.notRequiredForSyncing = notRequiredForSyncing;
        }

        /// <summary>
        /// Joins service names, skipping wrappers with no service or an empty name. The delimit
        /// flag writes ", " only between names actually appended, so names A, (null service), B
        /// give "A, B" with no stray separator. The result is empty when ValneVo.NotNullOrEmpty
        /// rejects the list or when no wrapper contributes a name.
        /// </summary>
        public static String printListOf(List<HL7PromptServiceWrapper> list)
        {
            if (!ValneVo.NotNullOrEmpty(list)) { return String.Empty; }
            StringBuilder sb = new StringBuilder();
            bool delimit = false;
            for (int i = 0; i < list.Count; i++)
            {
                HL7PromptServiceWrapper psw = list[i];
                if (psw.hl7Service == null || string.IsNullOrEmpty(psw.hl7Service.name)) { continue; }
                if (delimit) { sb.Append(", "); }
                sb.Append(psw.hl7Service.name);
                delimit = true;
            }

            return sb.ToString();
        }

        /// <summary>
        /// True only if every wrapper has hide set, and the loop stops at the first that does not,
        /// so flags [true, false] give false. A list rejected by ValneVo.NotNullOrEmpty also gives
        /// false rather than a vacuous true. hideIfCompleteForList and ignoreResultForList apply
        /// the same rule to their own flag.
        /// </summary>
        public static bool hideForList(List<HL7PromptServiceWrapper> list)
        {
            if (!ValneVo.NotNullOrEmpty(list)) { return false; }
            foreach (HL7PromptServiceWrapper psw in list)
            {
                if (!psw.hide) { return false; }
            }
            return true;
        }

        public static bool hideIfCompleteForList(List<HL7PromptServiceWrapper> list)
        {
            if (!ValneVo.NotNullOrEmpty(list)) { return false; }
            foreach (HL7PromptServiceWrapper psw in list)
            {
                if (!psw.hideIfComplete) { return false; }
            }
            return true;
        }

        public static bool ignoreResultForList(List<HL7PromptServiceWrapper> list)
        {
            if (!ValneVo.NotNullOrEmpty(list)) { return false; }
            foreach (HL7PromptServiceWrapper psw in list)
            {
                if (!psw.ignoreResult) { return false; }
            }
            return true;
        }

        /// <summary>
        /// Comparer built on the first CompareId call and returned again by later calls.
        /// </summary>
        [NonSerialized]
        private static IComparer<HL7PromptServiceWrapper> IdComparer;
        public static System.Collections.Generic.IComparer<HL7PromptServiceWrapper> CompareId()
        {
            if (IdComparer == null) { IdComparer = new ComparerClasses.CompareId(); }
            return IdComparer;
        }

        public class ComparerClasses
        {
            public class CompareId : System.Collections.Generic.IComparer<HL7PromptServiceWrapper>
            {                
                public int Compare(HL7PromptServiceWrapper a, HL7PromptServiceWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Wrappers whose hl7Service is null sort before those that have one and compare
                /// equal to each other. When both have a service, the order comes from
                /// HL7BaseEntity.CompareTableIndexAndId.
                /// </summary>
                public static int CompareStatic(HL7PromptServiceWrapper a, HL7PromptServiceWrapper b)
                {
                    if (a.hl7Service == null)
                    {
                        if (b.hl7Service == null) { return 0; }
                        else { return -1; }
                    }
                    else
                    {
                        if (b.hl7Service == null) { return 1; }
                        else { return HL7BaseEntity.CompareTableIndexAndId().Compare(a.hl7Service, b.hl7Service); }
                    }
                }
            }
        }

    }
}
