using System.Collections.Generic;

namespace normeto.opti
{
    /// <summary>
    /// One MagicMirror / SmartMirror measuring session of a store: the measurements taken, by
    /// their names in MMFields. A records button's settings map each name to the field that
    /// takes its value.
    /// </summary>
    public class Batch
    {
        public static readonly string[] MMFields = new string[]
        {
            "PD_OD", "PD_OS", "PD_Binocular", "Height_OD", "Height_OS", "Vertex", "PantoscopicTilt", "WrapAngle", "FrameA", "FrameB", "FrameDBL"
        };

        public string sessionID;
        private Dictionary<string, string> values = new Dictionary<string, string>();

        public Batch(string sessionID)
        {
            this.sessionID = sessionID;
        }

        /// <summary>The measurement's value; null when the session has none.</summary>
        public string getValue(string field)
        {
            string v;
            return values.TryGetValue(field, out v) ? v : null;
        }

        public void setValue(string field, string value)
        {
            values[field] = value;
        }
    }
}
