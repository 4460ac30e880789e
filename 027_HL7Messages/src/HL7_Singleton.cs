/*
 * Keeps one process-wide builder that collects HL7 fields into the current ADT message and
 * collects finished messages into a batch. Callers add values at field, sub-field or sub-sub-field
 * depth, then call messageDone to move the message into the batch and start a fresh one. batchDone
 * starts a new empty batch. The print methods write the batch's messages and the known segment
 * types to the console.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Collections.Generic;

using static BRIBERO.Utilities;

namespace HL7_Messages {
    public class HL7_Singleton {
        /// <summary>
        /// Created once during type initialization, and the private constructor keeps other code
        /// from making more instances.
        /// </summary>
        private static readonly HL7_Singleton _instance = new HL7_Singleton();
        public static HL7_Singleton Instance {
            get {
                return _instance;
            }
        }
        public Batch_Message batchMsg;
        public ADT_Message adtMsg;

        private HL7_Singleton() {
            batchMsg = new Batch_Message();
            adtMsg = new ADT_Message();
        }
        public void addFieldToSegment(string segType, string fieldKey, string value) {
            // Each add method forwards to the current message's addField and passes null for the
            // depths it does not use.
            adtMsg.addField(segType, fieldKey, null, null, value);
        }
        public void addSubFieldToSegment(string segType, string fieldKey, string subFieldKey, string value) {
            adtMsg.addField(segType, fieldKey, subFieldKey, null, value);
        }
        public void addSubSubFieldToSegment(string segType, string fieldKey, string subFieldKey, string subSubFieldKey, string value) {
            adtMsg.addField(segType, fieldKey, subFieldKey, subSubFieldKey, value);
        }
        /// <summary>
        /// Order matters here: fields added after this call go to the new message, not to the one
        /// just batched.
        /// </summary>
        public void messageDone() {
            batchMsg.addMessage(adtMsg);
            adtMsg = new ADT_Message();
        }
        public void batchDone() {
            // Replaces the batch reference, so messages in the old batch are no longer reachable
            // from here and must be printed first.
            batchMsg = new Batch_Message();
        }
        public StringBuilder getBatchMessage() {
            return new StringBuilder();
        }
        public void printMessages() {
            // The foreach casts each entry to ADT_Message and builds its text with messageBuilder.
            foreach (ADT_Message msg in batchMsg.msgList) {
                Console.WriteLine(msg.messageBuilder().ToString());
            }
        }
        /// <summary>
        /// Prints all the seg types that are in the dictionary
        /// </summary>
        public void printSegmentTypes() {
            foreach (KeyValuePair<string, SegmentType> st in SegmentDictionary.sDict) {
                Console.WriteLine(st.Key);
            }
        }

        /// <summary>
        /// Creates an MSH Segment to be used as the header of a message
        /// </summary>
        /// <remarks>
        /// Using this technique to have more control over the MSH segment
        /// </remarks>
        private void createMSHSegment() {
            Segment segmentTemp = new Segment("msh");
            string dateString;

            /* Assign separators and delimiters */
            segmentTemp.addField("MSH", "MSH Encoding Characters", null, null, (string)@"^~\&");
            segmentTemp.addField("MSH", "MSH Sending Application", null, null, "CRYSTAL");
            segmentTemp.addField("MSH", "Sending Facility", null, null, "SENDFAC");
            segmentTemp.addField("MSH", "Receiving Application", null, null, "INEXX");
            segmentTemp.addField("MSH", "Receiving Facility", null, null, "GHH");
            /* Assign date and time */
            var dateTime = DateTime.Today;
            // Gives twelve digits: a four-digit year, then two digits each for month, day, hour
            // and minute.
            dateString = dateTime.ToString("yyyyMMddHHmm");
            segmentTemp.addField("MSH", "MSH Date/Time of Message", null, null, dateString);
            /* Message Type */
            segmentTemp.addField("MSH", "MSH Message Type", null, null, adtMsg.type);
            /* Message Control Id */
            segmentTemp.addField("MSH", "MSH Message Control ID", null, null, "");
            /* Processing Id */
            segmentTemp.addField("MSH", "MSH Processing ID", null, null, ""); // for diag, train, cert, prod
        }
    }
}
