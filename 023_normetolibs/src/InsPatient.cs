/*
 * Collects a patient's name, address, birth date, gender, phone, account number, signature flag
 * and reference items. The constructor supplies an empty name, an empty address and an empty
 * reference array so callers can read them at once, and addReferences grows that array. Equality
 * compares these fields one by one, mostly through NORMETOAdmin helpers.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs{
    [Serializable]
    public class InsPatient{
	    private InsName n;
	    private InsAddress a;
	    private DateTime d;
	    private string g;
	    private SelectableItem[] r;
	    private string p;
	    private bool sig=false;
        private string acct;

        public InsPatient(){
            n=new InsName();
            a=new InsAddress();
            r=new SelectableItem[0];
        }

        public InsName Name{
            get{return n;}
            set{n=value;}
        }

        public InsAddress Address{
            get{return a;}
            set{a=value;}
        }

        public DateTime DOB{
            get{return d;}
            set{d=value;}
        }

        public string Gender{
            get{return g;}
            set{g=value;}
        }

        public SelectableItem[] References{
            get{return r;}
            set{r=value;}
        }

        public string Phone{
            get{return p;}
            set{p=value;}
        }

        public bool SigOnFile{
            get{return sig;}
            set{sig=value;}
        }

        public string AccountNumber{
            get{return acct;}
            set{acct=value;}
        }

		public override bool Equals(object obj){
			if(base.Equals(obj))return true;
			if(!(obj is InsPatient))return false;
			InsPatient I=(InsPatient)obj;
			if(!NORMETOAdmin.areEqual(Name,I.Name))return false;
			if(!NORMETOAdmin.areEqual(Address,I.Address))return false;
			if(!NORMETOAdmin.areEqual(Phone,I.Phone))return false;
			if(!NORMETOAdmin.areEqual(References,I.References))return false;
			// Only AccountNumber uses plain ordinal string.Equals, so a case difference alone
			// makes patients unequal; DOB goes through the date-specific helper.
			if(!string.Equals(AccountNumber,I.AccountNumber))return false;
			if(!NORMETOAdmin.areEqualDate(DOB,I.DOB))return false;
			if(!NORMETOAdmin.areEqual(Gender,I.Gender))return false;
			if(!NORMETOAdmin.areEqual(SigOnFile,I.SigOnFile))return false;
			return true;
		}

		public override int GetHashCode(){return base.GetHashCode();}

        /// <summary>
        /// Builds a new array of the current references followed by the given ones, for example 2
        /// existing plus 3 new gives 5 in that order; duplicates are kept, and null or empty input
        /// leaves References as it was.
        /// </summary>
        public void addReferences(SelectableItem[] n){
            if(n==null||n.Length<1)
                return;
            List<SelectableItem> l=new List<SelectableItem>();
            l.AddRange(r);
            l.AddRange(n);
            r=l.ToArray();
        }
    }
}
