using System;
using System.Threading.Tasks;

using System.Windows.Interop;
using System.Windows.Forms;
using System.Windows;
using System.Security.Cryptography;


using System.Xml.Serialization;
using normeto.opti.utilities;

namespace normeto.libs.AuditLog {
    public partial class AuditLog_Utilities {
        public partial class Task : normeto.opti.utilities.NORMETOTask {
            /// <summary>
            /// willWaitOn defaults to false and is passed unchanged to the NORMETOTask base
            /// constructor.
            /// </summary>
            public Task(Boolean willWaitOn = false) : base(willWaitOn) { }
        }
    }
}
