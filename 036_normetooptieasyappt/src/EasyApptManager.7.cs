/*
 * Declares the static state that the partial EasyApptManager class shares across its files: debug
 * and initialization flags, flags for processing and client status, a one-slot semaphore, the
 * current processing thread, the cached employee array and a retry count.
 */
using System.Security.Cryptography;
using normeto.libs;
using System.Threading;
using System.Windows.Forms;
using normeto.opti.utilities;
using Newtonsoft.Json;



namespace normeto.opti.easyappt
{
    public partial class EasyApptManager : IExternalAppointmentSync, IExternalProviderScheduleSync
    {
        public static bool isDebugModeOn = false;
        private static bool messageShown = false;
        private static bool initialization = true;
        private static string dmesg = "dmesg";
        /// <summary>
        /// Static field initializers run once, when the type is first initialized, so this INI
        /// value is read a single time per process.
        /// </summary>
        private static bool ignoreSYEOnThisClient = IniSettings.GetIniValue<bool>(IniSettings.Settings.IGNORE_SYE_ON_THIS_CLIENT);

        /// <summary>
        /// Initial and maximum count are both 1, so only one caller holds it at a time, and a
        /// Release without a matching wait throws SemaphoreFullException.
        /// </summary>
        private static Semaphore oneAtATime = new Semaphore(1, 1);
        
        private static Thread currentProcessingThread = null;
        private static bool isClientErroredOut = false;
        private static bool isInProcess = false;
        private static bool isPaused = false;
        private static bool isInProcessProviders = false;
        private static int threadsDeep = 0;
        public static bool outOfSync = false;
        public static bool disconnectedClient = false;
        private static Employee[] allemps;

        private static int readStatusRetryEvents = 4;
    }   
}
