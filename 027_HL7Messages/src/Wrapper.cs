/*
 * Collects Segments in insertion order and accumulates numbered error text alongside a message
 * builder that getMessageString returns.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HL7_Messages
{
    public class Wrapper
    {
        public List<Segment> segList;
        public StringBuilder msg;

        public bool errExists;
        public int errCount;
        public String errMsg = "";

        public Wrapper() {
            segList = new List<Segment>();
            msg = new StringBuilder();
        }

        public void addSegment(Segment seg) {
            segList.Add(seg);
        }

        /// <summary>
        /// The first call sets errExists and the header, so two calls with "a" and "b" give "Error
        /// List:\r\n1: a\r\n2: b".
        /// </summary>
        public void addError(String msg) {
            if (errCount == 0)
            {
                errExists = true;
                errMsg += "Error List:";
            }
            errCount++;
            errMsg += "\r\n" + errCount + ": " + msg;
        }

        public String getMessageString() {
            return msg.ToString();
        }

    }
}
