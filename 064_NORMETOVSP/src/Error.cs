/*
 * Error carries a code and a message, plus an optional field id and field name, to report a
 * failure back to the caller. Code and message can only be set from inside this assembly, while
 * the field pair is public.
 */
using NORMETO.VSP.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace NORMETO.VSP {
    // designed to pass out errors if something goes wrong.
    // Should never have a reason to be passed in.
    [Serializable()]
    public class Error {
        private string _errorCode;
        public string ErrorCode { get { return _errorCode; } internal set { _errorCode = value; } }
        private string _errorMessage;
        public string ErrorMessage { get { return _errorMessage; } internal set { _errorMessage = value; } }
        private string _fieldId;
        public string FieldId { get { return _fieldId; } set { _fieldId = value; } }
        private string _fieldName;
        public string FieldName { get { return _fieldName; } set { _fieldName = value; } }

        internal Error() { }
        internal Error(string errorCode, string errorMessage) {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
        }
        internal Error(string errorCode, string errorMessage, string fieldId, string fieldName) {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            FieldId = fieldId;
            FieldName = fieldName;
        }

        /// <summary>
        /// Formats the given list, not this instance, into lines of the form "Error: message\nCode:
        /// code", adding the field id and name only when FieldId is not null. For example, one
        /// error with message "Bad", code "7" and no field gives "Error: Bad\nCode: 7\n". An empty
        /// list gives an empty string.
        /// </summary>
        public string buildErrorMessage(List<Error> errors) {
            StringBuilder sb = new StringBuilder();
            foreach (var e in errors) {
                sb.Append("Error: ").Append(e.ErrorMessage).Append("\nCode: ").Append(e.ErrorCode);
                if (e.FieldId != null) {
                    sb.Append("\nField ID: ").Append(e.FieldId)
                      .Append("\nField Name: ").Append(e.FieldName);
                }
                sb.Append("\n");
            }
            return sb.ToString();
        }
    }
}
