/*
 * Sends a terms-acceptance request and wraps its reply. acceptTerms checks its four inputs, builds
 * the name/value list with a fixed tail and sends it through RequestMessage.getResponse. It then
 * hands the returned pairs to TermConditionAcknowledgment, which records either an error or the
 * Msg text.
 */
using System.Collections.Generic;

namespace NORMETO.VSP
{
    public class TermsandConditions : RequestItem
    {
        public TermsandConditions(string requesterId, string requesterPassword)
            : base(requesterId, requesterPassword)
        { }

        public TermConditionAcknowledgment acceptTerms(string officePhone, string officeId, string doctorId, string accept)
        {   
            // Any null or empty argument returns null before a request is built or sent, so the
            // caller cannot tell which input was missing.
            if (string.IsNullOrEmpty(officePhone))
            {
                return null;
            }
            else if (string.IsNullOrEmpty(officeId))
            {
                return null;
            }
            else if (string.IsNullOrEmpty(doctorId))
            {
                return null;
            }
            else if (string.IsNullOrEmpty(accept))
            {
                return null;
            }

            var values = new List<VSPNameValue>();
            // Appended verbatim after the fields; it starts with a pipe because getResponse adds
            // none before the tail.
            var tail = "|Msg=?|Eld=?|Eid=?|Fid=?|Fnm=?";
            //Terms and conditions are mandatory fields
            var request = new RequestMessage();
            values.Add(new VSPNameValue("Rt", "TERMS-ACCEPT"));
            values.Add(new VSPNameValue("Oph", officePhone));
            values.Add(new VSPNameValue("Oid", officeId));
            values.Add(new VSPNameValue("DrNPI", doctorId));
            values.Add(new VSPNameValue("Acpt", accept));

            // Partner Message Interface (PMI) message
            var responseData = request.getResponse(values, tail);

            var TermConditionObject = new TermConditionAcknowledgment(responseData);
            return TermConditionObject;
        }
    }

    #region TermConditionAcknowledgment
    public class TermConditionAcknowledgment
    {
        private Error _errors;
        private string _message;

        public Error Errors
        {
            get { return this._errors; }
            set { this._errors = value; }
        }

        public string Message
        {
            get { return this._message; }
            set { this._message = value; }
        }

        public TermConditionAcknowledgment(List<VSPNameValue> values)
        {
            parseNameValue(values);
        }

        private void parseNameValue(List<VSPNameValue> values)
        {
            if (values == null || values.Count == 0)
            {
                return;
            }
            // Success requires the first pair's value to be exactly "0000". Any other value builds
            // Errors from the first two values, so a failing reply needs at least two pairs, and
            // Message stays null.
            if (values[0].Value != "0000")
            {
                this.Errors = new Error(values[0].Value, values[1].Value);
                return;
            }
            // Only pairs named "Msg" are read; if several appear, the last one wins.
            for (var i = 0; i < values.Count; i++)
            {
                switch (values[i].Name)
                {
                    case "Msg":
                        this.Message = values[i].Value;
                        break;
                }
            }
        }
    }
    #endregion TermConditionAcknowledgment
}
