/*
 * Wraps a contact order for reports; the order and its date must be present, since date.Value
 * throws when empty.
 */
using normeto.libs;
using System.Windows;
using VelteRix;
using GaldeRel;

namespace ZendeNo {
	public class ContactOrderDataWrapper : DataWrapper{
    public bool deleted;
		
		public ContactOrderDataWrapper () : base(){

    }

		public ContactOrderDataWrapper(ContactOrder contactOrder){
			this.acctid = contactOrder.acctid;
      this.locid = contactOrder.locid;
			this.startDateTime = contactOrder.date.Value;
		}
	}
}
