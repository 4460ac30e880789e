/*
 * Carries one task's settings and state through NORMETOProcess. The caller sets async, useThread,
 * notBackground and preventCancelling to choose how the task runs; the process fills in bwWrap and
 * waitHandle, and errors from the run collect in errorTracker.
 */
#region

using System.Collections.Generic;
using System.Text;
using System.Threading;

#endregion

namespace normeto.opti.utilities
{
    public class NORMETOProcessWrapper
    {
        public NORMETOErrorTracker errorTracker;
        public System.Text.StringBuilder errMsgSb;
        public WaitHandle waitHandle;
        private bool success;
        /// <summary>
        /// No constructor sets this, so a wrap runs synchronously unless the caller sets it to
        /// true.
        /// </summary>
        public bool async;
        public BwWrapper bwWrap;
        public List<object> ctrlList;
        public bool err;
        public bool notBackground;
        /// <summary>
        /// Copied onto the run's own BwWrapper as its parent thread wrapper when the process starts
        /// it.
        /// </summary>
        public BwWrapper parentBwWrap;
        public bool preventCancelling;

        public bool Success
        {
            get { return success; }
            set { success = value; }
        }

        public bool useThread;

        public NORMETOProcessWrapper()
        {
            errMsgSb = new StringBuilder();
            errorTracker = new NORMETOErrorTracker();
        }

        /// <summary>
        /// Same as the five-argument constructor with no parent BwWrapper.
        /// </summary>
        public NORMETOProcessWrapper(bool preventCancelling, bool useThread, bool notBackground, List<object> ctrlList) : this(null, preventCancelling,
                                                                                                                           useThread,
                                                                                                                           notBackground,
                                                                                                                           ctrlList) { }

        public NORMETOProcessWrapper(BwWrapper parentBwWrap, bool preventCancelling, bool useThread, bool notBackground, List<object> ctrlList) : this()
        {
            this.parentBwWrap = parentBwWrap;
            this.preventCancelling = preventCancelling;
            this.useThread = useThread;
            this.notBackground = notBackground;
            this.ctrlList = ctrlList;
        }
    }
}
