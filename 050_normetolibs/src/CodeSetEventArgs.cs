/*
 * Event arguments that hand one CodeSetWrapper to event handlers.
 */
using System;

namespace normeto.libs
{
    public class CodeSetEventArgs : EventArgs
    {
        public CodeSetWrapper wrapper;

        /// <summary>
        /// Leaves wrapper null until a caller assigns it.
        /// </summary>
        public CodeSetEventArgs() 
        {

        }
        public CodeSetEventArgs(CodeSetWrapper _wrapper) { wrapper = _wrapper; }
    }
}
