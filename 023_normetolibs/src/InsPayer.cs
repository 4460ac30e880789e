/*
 * Describes an insurance payer: name, address, tax ID, policy and group numbers, claim filing and
 * insurance types, plan ID and a foreign-currency flag. Only the address gets a default instance;
 * the strings start null and the flag false.
 */
using System;

using static normeto.libs.NORMETOAdmin;

namespace normeto.libs{
    [Serializable]
    public class InsPayer{
	    private string n;
	    private InsAddress a;
	    private string tin;
	    private string p;
	    private string g;
	    private bool cur=false;

        private string t;
        private string it;
        private string id;

        public InsPayer(){
	        a=new InsAddress();
        }

        public string Name{
            get{return n;}
            set{n=value;}
        }

        public InsAddress Address{
            get{return a;}
            set{a=value;}
        }

        public string ETIN{
            get{return tin;}
            set{tin=value;}
        }

        public string Policy{
            get{return p;}
            set{p=value;}
        }

        public string Group{
            get{return g;}
            set{g=value;}
        }

        public bool IsForeignCurrency{
            get{return cur;}
            set{cur=value;}
        }

        public string ClaimFilingType{
            get{ return t; }
            set{ t=value; }
        }

        public string InsuranceType{
            get{ return it; }
            set{ it=value; }
        }

        public string PlanID{
            get{ return id; }
            set{ id=value; }
        }

        /// <summary>
        /// Prints every field, the address through its own ToString, and the ?. call keeps a null
        /// address from throwing.
        /// </summary>
        public override string ToString(){
            return "InsPayer [PlanID("+id+"), Name("+n+"), ClaimFilingType("+t+"), InsType("+it+"), Group("+g+"), Policy("+p+"), ETIN("+tin+"), Address("+a?.ToString()+"), IsForeignCurrency("+cur.ToString()+")]";
        }

        /// <summary>
        /// Compares only Name, ETIN, Group, ClaimFilingType, InsuranceType and the currency flag,
        /// so two payers can be equal while Address, Policy or PlanID differ. A null argument gives
        /// false before the base same-instance check.
        /// </summary>
        public override bool Equals(object obj){
            if(obj==null)return false;
            if(base.Equals(obj))return true;
            if(!(obj is InsPayer))return false;
            InsPayer I=(InsPayer)obj;
            if(!areEqual(Name,I.Name))return false;
            if(!areEqual(ETIN,I.ETIN))return false;
            if(!areEqual(Group,I.Group))return false;
            if(!areEqual(ClaimFilingType,I.ClaimFilingType))return false;
            if(!areEqual(InsuranceType,I.InsuranceType))return false;
            // The flag is a non-nullable bool, so bool.Equals is enough here without the helper.
            if(!IsForeignCurrency.Equals(I.IsForeignCurrency))return false;
            return true;
        }

        public override int GetHashCode(){return base.GetHashCode();}
    }
}
