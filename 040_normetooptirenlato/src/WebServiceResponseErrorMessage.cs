/*
 * Describes response errors: a code, a message and a list of detail entries with untyped model
 * state.
 */
using System.Collections.Generic;
namespace normeto.opti.renlato
{
    public class ErrorMessage
    {
        public int code;
        public string message;
        public List<Error> errors;
    }
    public class Error
    {
        public string message;
        public object modelState;
    }
}
