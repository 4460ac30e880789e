using System;

namespace CYDERO
{
    /// <summary>
    /// This class handles the parsing of a full HL7 message, including all segments.
    /// </summary>
    public class Parser
    {
        /** The HL7Message instance which is built through the parsing process */
        private HL7Message hl7Msg;

        /// <summary>
        /// The constructor for Parser
        /// </summary>
        public Parser()
        {
        }

        /// <summary>
        /// The method to execute the parsing process for a given HL7 text message.
        /// If the parsing process is successful, an HL7 Message object is built to model the parsed message.
        /// </summary>
        /// <param name="msgStr">The HL7 message text being passed in as a whole</param>
        /// <returns>An HL7Message instance which models the semantics of the parsed HL7 message string</returns>
        public HL7Message run(string msgStr)
        {
            // Any exception from parsing is swallowed and returned as null, the same result as
            // empty input, so null does not say which happened.
            try
            {
                if(String.IsNullOrEmpty(msgStr))
                {
                    return null;
                }

                // A fresh message is made per call; the field only keeps the latest result.
                hl7Msg = new HL7Message();

                hl7Msg.parse(msgStr);

                return hl7Msg;
            }
            catch (Exception)
            {
            }
            return null;
        }
    }
}
