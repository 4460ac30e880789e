/*
 * Pairs an edited flag with an untyped value, both set by the constructor.
 */
using System;

namespace normeto.libs {
	public class MedCompControlHelp {
		public Boolean edited;
		public object f8val;
		public MedCompControlHelp(Boolean _edited, object _f8val){
			edited = _edited;
			f8val = _f8val;
		}
	}
}
