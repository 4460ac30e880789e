/*
 * Tracks one external database together with an ignore flag that two event handlers switch on and
 * off. This lets a connection failure for that database be ignored and later re-enabled. Trackers
 * can be ordered by the integer value of their database.
 */
using System;
using System.Collections.Generic;

using static normeto.libs.NORMETO_SSH_DB;

using normeto.opti.utilities;

namespace normeto.libs
{
    public class WebDbConnectionTracker
    {
        public ExternalDB db;

        /// <summary>
        /// False until the ignore handler runs; the reenable handler sets it back to false.
        /// </summary>
        public bool ignore = false;

        [NonSerialized]
        [System.Xml.Serialization.XmlIgnore]
        private static IComparer<WebDbConnectionTracker> DbComparer;

        public WebDbConnectionTracker(ExternalDB db)
        { this.db = db; }

        public virtual void handle_ignoreConnectionFailure_ignore_Click_webDb(object sender, EventArgs e)
        { ignore = true; }
        public virtual void handle_ignoreConnectionFailure_reenable_Click_webDb(object sender, EventArgs e)
        { ignore = false; }

        //#NORMETO_CODE.BLOCK_1 1A START
        #region Comparer
        #region Compare
        public static IComparer<WebDbConnectionTracker> CompareDb()
        {
            if (DbComparer == null)
                DbComparer = new ComparerClasses.CompareDb();

            return DbComparer;
        }

        public class ComparerClasses
        {
            public class CompareDb : IComparer<WebDbConnectionTracker>
            {
                public int Compare(WebDbConnectionTracker a, WebDbConnectionTracker b) { return CompareStatic(a, b); }
                /// <summary>
                /// Orders trackers by the int cast of db, so two trackers for the same database
                /// compare equal.
                /// </summary>
                public static int CompareStatic(WebDbConnectionTracker a, WebDbConnectionTracker b)
                { return NORMETOInt.CompareNormal().Compare((int)a.db, (int)b.db); }
            }
        }
        #endregion
        #endregion
        //#NORMETO_CODE.BLOCK_1 1A END
    }
}
