/*
 * Collects ADT messages for one batch and joins their built text, in the order they were added,
 * into a single builder.
 */
using System.Collections.Generic;
using System.Text;

namespace HL7_Messages
{
    public sealed class Batch_Message : Message
    {
        public List<ADT_Message> msgList;
        /// <summary>
        /// Assigned only in buildMessage, which replaces it with a fresh builder on each call;
        /// addSegment appends to whatever it holds at that moment.
        /// </summary>
        private StringBuilder message;

        public Batch_Message() : base()
        {
            msgList = new List<ADT_Message>();
        }

        public void addSegment(Segment seg)
        {
            this.message.Append(seg.buildSegment());
        }

        public void addMessage(ADT_Message msg)
        {
            this.msgList.Add(msg);
        }

        private StringBuilder buildMessage()
        {
            message = new StringBuilder();
            // Nothing is inserted between messages, so each message's own output supplies any line
            // breaks.
            foreach (ADT_Message m in msgList) { message.Append(m.messageBuilder()); }
            return message;
        }

        public bool send()
        {
            bool retVal = true;
            if (retVal) { return true; }
            else { return false; }
        }
    }
}
