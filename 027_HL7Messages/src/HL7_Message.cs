/*
 * ADT and VXU message kinds are sealed subclasses of Message that only pass an optional patient id
 * on to its constructor.
 */
using System.Windows.Forms;

namespace HL7_Messages {
    public sealed class ADT_Message : Message {
        public ADT_Message() {}
        public ADT_Message(int _patientId) : base (_patientId) {}
    }

    public sealed class VXU_Message : Message {
        public VXU_Message() {}
        public VXU_Message(int _patientId) : base(_patientId) { }
    }
}
