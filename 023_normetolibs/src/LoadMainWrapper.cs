/*
 * Carries the HL7 prompt objects along with the screen type, account and date read from the
 * prompt, so a loadMainEventArgs can be built from it.
 */
using System;
using System.Windows.Forms;
using normeto.opti.utilities;
namespace normeto.libs
{
    public class LoadMainWrapper
    {
        public Utilities.mwtype type;
        public int acctid;
        public int invoiceid;
        public DateTime? date;

        public HL7Prompt hl7Prompt = null;
        public hl7_promptCtrl hl7PromptCtrl = null;
        public HL7PromptForm hl7PromptForm = null;

        /// <summary>
        /// With a null prompt, only the three references are stored and the other fields keep their
        /// defaults. invoiceid is never set here, so it stays 0.
        /// </summary>
        public LoadMainWrapper(HL7PromptForm hl7PromptForm, hl7_promptCtrl hl7PromptCtrl, HL7Prompt hl7Prompt)
        {
            this.hl7PromptForm = hl7PromptForm;
            this.hl7PromptCtrl = hl7PromptCtrl;
            this.hl7Prompt = hl7Prompt;
            if (this.hl7Prompt == null)
                return;
            type = this.hl7Prompt.infoLocation;
            acctid = this.hl7Prompt.parentPromptColl.acctid;
            date = hl7Prompt.date;
        }
    }
}
