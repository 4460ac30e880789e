/*
 * Keeps an ordered list of segments for one message and renders them as text, one segment per
 * line. addField sends a value to the segment of the given type, creating and appending that
 * segment the first time, so its fields gather in one segment; addSegment and addSegments append
 * with no such check.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace HL7_Messages
{
    public class Message
    {
        private List<Segment> segmentList;
        public String type;
        private int patientId;

        public Message() { segmentList = new List<Segment>(); }
        
        public Message(int _patientId) : this() { patientId = _patientId; }
        public Message(int _patientId, String _type) : this(_patientId) { type = _type; }

        public void addField(String segType, String fieldKey, String subFieldKey, String subSubFieldKey, String value)
        {
            SegmentType st;
            // The dictionary maps the caller's key to the type name that getSegment matches on.
            HL7_Messages.SegmentDictionary.sDict.TryGetValue(segType, out st);
            Segment seg = getSegment(st.segType);
            if (seg == null)
            {
                seg = new Segment(segType);
                segmentList.Add(seg);
            }
            seg.addField(segType, fieldKey, subFieldKey, subSubFieldKey, value);
        }

        public void addSegment(Segment seg) { segmentList.Add(seg); }
        
        public void addSegments(List<Segment> segs) { segmentList.AddRange(segs); }

        public StringBuilder messageBuilder()
        {
            StringBuilder message = new StringBuilder();
            foreach (Segment s in this.segmentList) {message.Append(s.buildSegment().ToString()).Append(Environment.NewLine);}
            return message;
        }

        private Segment getSegment(String _segType)
        {
            foreach (Segment s in segmentList) 
                if (s.segType.ToString().ToUpper().Equals(_segType)) return s;
            return null;
        }

    }
}
