using System;
using normeto.libs;
using NORMETO.CDate;

namespace normeto.libs
{
    /// <summary>
    /// One account comment. readXML and writeXML share the tags a to f and must stay in step.
    /// </summary>
    public class Comment : CNIcomponent
    {
        public int comid;
        public int acctid;
        public DateTime? day;
        public String text;
        public Char type;
        public String xml;

        private Comment()
        {
        }

        /// <summary>
        /// Leaves the comment's own xml empty, so both colours read as 0.
        /// </summary>
        public Comment(int _comid, int _acctid, DateTime? _day, String _text, Char _type)
            : this(_comid, _acctid, _day, _text, _type, "")
        {
        }

        public Comment(int _comid, int _acctid, DateTime? _day, String _text, Char _type, String _xml)
        {
            comid = _comid;
            acctid = _acctid;
            day = _day;
            text = _text;
            type = _type;
            xml = _xml;
        }

        /// <summary>
        /// This method will return 0 if the background is not found in the xml
        /// the xml is not suitable to convert, or an error has occured.
        /// </summary>
        /// <returns>
        /// </returns>
        public virtual int getBcolor()
        {
            // Read from this comment's own xml field. In the record text that readXML parses, "b"
            // holds acctid.
            return getIntFromXML(xml, "b");
        }

        /// <summary>
        /// This method will return 0 if the foreground color is not found in the xml
        /// the xml is not suitable to convert, or an error has occured.
        /// </summary>
        /// <returns>
        /// </returns>
        public virtual int getFcolor()
        {
            return getIntFromXML(xml, "a");
        }

        public static CNIcomponent readXML(String xml)
        {
            // Tags that are missing leave 0, null or a space.
            Comment com = new Comment();
            com.comid = getIntFromXML(xml, "a");
            com.acctid = getIntFromXML(xml, "b");
            com.day = getDateFromXML(xml, "c");
            com.text = getStrFromXML(xml, "d");
            com.type = getCharFromXML(xml, "e");
            com.xml = getStrFromXML(xml, "f");
            return com;
        }//readXML

        public virtual String writeXML()
        {
            // Zero ids, a null day and blank text or xml are omitted; type is always written.
            return makexml((long)comid, "a") + makexml((long)acctid, "b") +
                makexml(day, "c") + makexml(text, "d") + makexml(type, "e") + makexml(xml, "f");
        }//writeXML
    }//class Comment
}
