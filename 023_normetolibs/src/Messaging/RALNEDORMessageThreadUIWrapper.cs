/*
 * Ties a message thread to its tab page and viewer, tracks which message ids have been loaded, and
 * supplies comparers for sorting wrappers by a per-instance temporary id or by thread id. Once a
 * viewer is attached, reads of the thread go through the viewer, and writes update both the local
 * field and the viewer. Each comparer is created on its first request and reused after that.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace normeto.libs.Messaging
{
    public class RALNEDORMessageThreadUIWrapper
    {
        [NonSerialized]
        private static IComparer<RALNEDORMessageThreadUIWrapper> TempIdComparer = null;
        [NonSerialized]
        private static IComparer<RALNEDORMessageThreadUIWrapper> ThreadIdComparer = null;

        public int tempId;
        public TabPage tp;
        public RALNEDORMessageThreadViewer threadViewer;
        private RALNEDORMessageThread thread;

        private readonly object loadedMsgIdListLockObj = new object();
        private List<long> loadedMsgIdList;

        /// <summary>
        /// Shared by all instances and starts at 1, so the first numbered wrapper gets tempId 1.
        /// </summary>
        public static int lastTempId = 1;

        /// <summary>
        /// When the flag is set, the wrapper takes the current counter value and then advances it.
        /// For example, with lastTempId at 1 the wrapper gets tempId 1 and leaves the counter at 2.
        /// Otherwise tempId stays 0.
        /// </summary>
        public RALNEDORMessageThreadUIWrapper(bool setIncrementTempId)
        {
            if (setIncrementTempId)
            {
                tempId = lastTempId;
                lastTempId++;
            }
        }

        public static IComparer<RALNEDORMessageThreadUIWrapper> CompareTempId()
        {
            if (TempIdComparer == null)
                TempIdComparer = new ComparerClasses.CompareTempId();
            return TempIdComparer;
        }

        public static IComparer<RALNEDORMessageThreadUIWrapper> CompareThreadId()
        {
            if (ThreadIdComparer == null)
                ThreadIdComparer = new ComparerClasses.CompareThreadId();
            return ThreadIdComparer;
        }

        public class ComparerClasses
        {
            public class CompareTempId : IComparer<RALNEDORMessageThreadUIWrapper>
            {
                public int Compare(RALNEDORMessageThreadUIWrapper a, RALNEDORMessageThreadUIWrapper b)
                {
                    return CompareStatic(a, b);
                }
                public static int CompareStatic(RALNEDORMessageThreadUIWrapper a, RALNEDORMessageThreadUIWrapper b)
                {
                    return a.tempId.CompareTo(b.tempId);
                }
            }

            public class CompareThreadId : IComparer<RALNEDORMessageThreadUIWrapper>
            {
                public int Compare(RALNEDORMessageThreadUIWrapper a, RALNEDORMessageThreadUIWrapper b)
                {
                    return CompareStatic(a, b);
                }
                /// <summary>
                /// Wrappers without a thread sort before those with one, and two wrappers without a
                /// thread count as equal. In every other case the order comes from the id comparer
                /// of NORMETOObject.
                /// </summary>
                public static int CompareStatic(RALNEDORMessageThreadUIWrapper a, RALNEDORMessageThreadUIWrapper b)
                {
                    if (a.Thread == null)
                    {
                        if (b.Thread == null)
                            return 0;
                        else
                            return -1;
                    }
                    else if (b.Thread == null)
                        return 1;
                    else
                        return NORMETOObject.ComparerClasses.CompareId.CompareStatic(a.Thread, b.Thread);
                }
            }
        }

        public RALNEDORMessageThread Thread
        {
            get
            {
                // The viewer's thread takes precedence, so the local field is read only while no
                // viewer is attached.
                if (threadViewer != null)
                    return threadViewer.Thread;
                else
                    return thread;
            }
            set
            {
                this.thread = value;
                if(threadViewer!=null)
                    threadViewer.Thread = this.thread;
            }
        }

        public List<long> LoadedMsgIdList
        {
            get
            {
                lock (loadedMsgIdListLockObj)
                {
                    // The list is created on first read, and also on the next read after the
                    // setter stores null. Every caller then gets this same instance until the
                    // setter replaces it.
                    if (loadedMsgIdList == null)
                        loadedMsgIdList = new List<long>();

                    return loadedMsgIdList;
                }
            }
            set
            {
                lock (loadedMsgIdListLockObj)
                {
                    loadedMsgIdList = value;
                }
            }
        }
    }
}
