/*
 * Shared declarations for the kiosk sign-in form: the kinds of data-entry confirmation, a wrapper
 * for one such entry, the rotating loading-appointment messages, a kernel32 import with
 * execution-state flags, and a lookup of the current sign-in module's flag. The module lookup
 * reads the form's currentModules and currentModuleIndex.
 */
#region

using normeto.libs;
using normeto.opti.kiosk.Properties;
using normeto.opti.utilities;
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;

#endregion

namespace normeto.opti.kiosk
{
    public partial class KioskScreen_v2 : Form
    {
        #region Kiosk Confirm Data Entry Enum

        private enum KioskConfirmDataEntry
        {
            NULL = -1,
            oneString = 0,
            twoString = 1,
            date = 2,
            choice = 3,
            phone = 4,
            choiceWithOther = 5,
            insImages = 6
        }

        #endregion

        #region kiosk stuff

        /// <summary>
        /// The declared size of 11 must equal the number of initializers, or the compiler rejects
        /// the array.
        /// </summary>
        private static string[] loadingApptMessages = new string[11]
        {
            @"Gathering Appointments...",
            @"Organizing Appointments...",
            @"Finding Your Appointment...",
            @"Loading Many Appointments...",
            @"Calibrating Facilities...",
            @"Loading Appointments...",
            @"Finding Doctors...",
            @"Calibrating Appointments...",
            @"Taking A Moment To Focus...",
            @"Listulating Appointments...",
            @"Almost there..."
        };

        #endregion

        private class KioskConfirmDataEntryWrapper
        {
            public KioskConfirmDataEntry type;
            public bool allowChoosingNone;
            public string title;
            public object preInput;
            public string[] watermarks;

            /// <summary>
            /// Only the entry type and title are required; with no other arguments, preInput and
            /// watermarks stay null and choosing none is allowed.
            /// </summary>
            public KioskConfirmDataEntryWrapper(KioskConfirmDataEntry _type, string _title, object _preInput = null, bool _allowChoosingNone = true, string[] _watermarks = null)
            {
                this.type = _type;
                this.title = _title;
                this.preInput = _preInput;
                this.allowChoosingNone = _allowChoosingNone;
                this.watermarks = _watermarks;
            }
        }

        internal class NativeMethods
        {
            /// <summary>
            /// SetThreadExecutionState returns the previous state, or zero on failure, and
            /// SetLastError lets Marshal.GetLastWin32Error read the cause.
            /// </summary>
            [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
            public static extern EXECUTION_STATE SetThreadExecutionState(EXECUTION_STATE esFlags);
        }

        public enum EXECUTION_STATE : uint
        {
            ES_AWAYMODE_REQUIRED = 64u,
            /// <summary>
            /// ES_CONTINUOUS is 0x80000000; OR-ed with ES_DISPLAY_REQUIRED (2) it gives 2147483650,
            /// which keeps the display on until the state is reset.
            /// </summary>
            ES_CONTINUOUS = 2147483648u,
            ES_DISPLAY_REQUIRED = 2u
        }

        #region kiosk stuff

        private bool currentModuleFlag(Dictionary<KioskSignInModules, Tuple<bool, string[]>> moduleSettings)
        {
            // The module at currentModuleIndex is looked up in moduleSettings and its bool is
            // returned; a module missing from the dictionary throws KeyNotFoundException.
            return moduleSettings[this.currentModules[this.currentModuleIndex]].Item1;
        }

        private enum kioskPopUpSpecials
        {
            NONE,
            HomeAreYouSure
        }

        #endregion

        private delegate void twainScanDelegate();
    }
}
