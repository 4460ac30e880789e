/*
 * Groups an HL7 service with its list of service actions, and bundles the objects passed along
 * with one service action. HL7ServiceWrapper sorts by the wrapped service's table index and id
 * through the HL7BaseEntity comparer, and prints a short summary of the service's identity.
 * HL7ServiceActionWrapper only holds references, among them a thread wrapper and a countdown, and
 * has no behavior of its own.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;

using normeto.opti.utilities;

namespace normeto.libs {
    public class HL7ServiceWrapper {
        [XmlIgnore]
        [NonSerialized]
        private static IComparer<HL7ServiceWrapper> ServiceTableIndexAndIdComparer;

        public HL7Service s;
        public List<HL7ServiceAction> saList;

        public HL7ServiceWrapper() { }

        public HL7ServiceWrapper(HL7Service hl7Service) : this() {
            this.s = hl7Service;
        }

        public HL7ServiceWrapper(long? tableIndex, long? id) : this() {
            this.s = new HL7Service(tableIndex, id);
        }

        /// <summary>
        /// Prints only the service's id, garteLixId and hieType, each shown as "null" when it has
        /// no value. saList is left out, and for a non-null service the text ends with ", ".
        /// </summary>
        public override string ToString() {
            StringBuilder strB = new StringBuilder();

            strB.Append("s: ");
            if (s != null) {
                strB.Append("id: ").Append(s.id.HasValue ? s.id.Value.ToString() : "null").Append(", ");
                strB.Append("gartelixId: ").Append(s.garteLixId.HasValue ? s.garteLixId.Value.ToString() : "null").Append(", ");
                strB.Append("hieType: ").Append(s.hieType.HasValue ? s.hieType.Value.ToString() : "null").Append(", ");
            }
            else strB.Append("null");

            return strB.ToString();
        }

        /// <summary>
        /// Created on first call and then cached. It compares the wrapped s fields, so a wrapper
        /// whose s is null passes null on to the base comparer.
        /// </summary>
        public static IComparer<HL7ServiceWrapper> CompareHL7ServiceTableIndexAndId() {
            if (ServiceTableIndexAndIdComparer == null) ServiceTableIndexAndIdComparer = new ComparerClasses.CompareHL7ServiceTableIndexId();
            return ServiceTableIndexAndIdComparer;
        }

        public class ComparerClasses {
            public class CompareHL7ServiceTableIndexId : IComparer<HL7ServiceWrapper> {
                public int Compare(HL7ServiceWrapper a, HL7ServiceWrapper b) {
                    return CompareStatic(a, b);
                }

                public static int CompareStatic(HL7ServiceWrapper a, HL7ServiceWrapper b) {
                    return HL7BaseEntity.CompareTableIndexAndId().Compare(a.s, b.s);
                }
            }
        }
    }

    public class HL7ServiceActionWrapper {
        public HL7PromptCollection promptColl;
        public HL7Service s;
        public HL7ServiceAction sa;
        public List<HL7ServiceAction> saList;
        /// <summary>
        /// With countDown and argument, this carries what an operation on one service action needs
        /// besides the service and the action themselves.
        /// </summary>
        public ThreadWrapper bwWrap;
        public CountDown_ThreadSafe countDown;
        public object argument;

        public HL7ServiceActionWrapper() { }

        public HL7ServiceActionWrapper(HL7Service s, HL7ServiceAction sa) {
            this.s = s;
            this.sa = sa;
        }
    }
}
