/*
 * Carries the sender and receiver identity of a billing exchange as plain settable properties:
 * names, ETINs, a contact string and an array of contact items. Nothing here validates or defaults
 * any of them.
 */
using normeto.opti.utilities;
using System;

namespace normeto.libs{
    [Serializable]
    public class InsBiller{
	    private string n;
        private SelectableItem[] c;
	    private string m;
	    private string s;
	    private string r;
        private string e;

        public string SenderName{
            get{return n;}
            set{n=value;}
        }

        public SelectableItem[] SenderContactInfo {
            get{ return c; }
            set{ c=value; }
        }

        public string SenderContact{
            get{return m;}
            set{m=value;}
        }

        public string SenderETIN{
            get{return s;}
            set{s=value;}
        }

        public string ReceiverName{
            get{return r;}
            set{r=value;}
        }

        public string ReceiverETIN{
            get{return e;}
            set{e=value;}
        }

        /// <summary>
        /// The ?. call lets a null SenderContactInfo print as empty parentheses instead of
        /// throwing; null string fields print as empty text.
        /// </summary>
        public override string ToString()
        {
            return "InsBiller [SenderName("+n+"), SenderContact("+m+"), SenderETIN("+s+"), ReceiverName("+r+"), ReceiverETIN("+e+"), SenderContactInfo("+c?.ToString()+")]";
        }
    }
}
