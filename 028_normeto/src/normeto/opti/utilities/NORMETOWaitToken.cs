/*
 * Lock-guarded flag; waitUntilCompleteAndReadComplete logs progress only while a given token is
 * Ready.
 */
namespace normeto.opti.utilities
{
    public class NORMETOWaitToken
    {
        private readonly object lockObj = new object();
        private bool ready;

        public bool Ready
        {
            get { lock (lockObj) { return ready; } }
            set{ lock (lockObj){ ready = value;} }
        }
    }
}
