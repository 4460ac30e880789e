/*
 * Holds the insured person for a claim: name, address, birth date, phone, gender, reference items,
 * signature and submitter flags, the patient's relationship to the insured, an order number and
 * the payer covering them. The constructor creates an empty name, address, payer and reference
 * array. Equality covers identity and coverage fields, ToString prints name and payer, and
 * addReferences appends identifiers.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs{
    [Serializable]
    public class InsSubscriber{
	    private InsName n;
	    private InsAddress a;
	    private DateTime d;
	    private SelectableItem[] r;
	    private string p;
	    private bool sig=false;
        private bool sub=false;
        private string ptR2i;
        private InsPayer py;
        private string g;
        /// <summary>
        /// Starts at 0, and no range is enforced.
        /// </summary>
        private int order;

        public InsSubscriber(){
            n=new InsName();
            a=new InsAddress();
            py=new InsPayer();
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

        public bool Submitter{
            get{return sub;}
            set{sub=value;}
        }

        public string PtRelationship2Insured{
            get{return ptR2i;}
            set{ptR2i=value;}
        }

        public InsPayer Payer{
            get{return py;}
            set{py=value;}
        }

        public string Gender{
            get{return g;}
            set{g=value;}
        }

        public int Order{
            get{return order;}
            set{order=value;}
        }

		/// <summary>
		/// Address, Phone, References, Submitter and Order are not compared, so subscribers
		/// differing only in those fields are equal; Payer is compared with its own Equals.
		/// </summary>
		public override bool Equals(object obj){
			if(base.Equals(obj))return true;
			if(!(obj is InsSubscriber))return false;
			InsSubscriber I=(InsSubscriber)obj;
			if(!NORMETOAdmin.areEqual(Name,I.Name))return false;
			if(!Payer.Equals(I.Payer))return false;
			if(!NORMETOAdmin.areEqualDate(DOB,I.DOB))return false;
			if(!NORMETOAdmin.areEqual(Gender,I.Gender))return false;
			if(!NORMETOAdmin.areEqual(PtRelationship2Insured,I.PtRelationship2Insured))return false;
			if(!NORMETOAdmin.areEqual(SigOnFile,I.SigOnFile))return false;
			return true;
		}

		public override int GetHashCode(){return base.GetHashCode();}

        /// <summary>
        /// Only name and payer appear; the other fields are left out.
        /// </summary>
        public override string ToString(){
            System.Text.StringBuilder S=new System.Text.StringBuilder();
            S.Append("InsSubscriber [");
            S.Append("Name(").Append(n.ToString()).Append(")");
            S.Append("Payer(").Append(py.ToString()).Append(")");
            S.Append("]");
            return S.ToString();
        }

        /// <summary>
        /// Same append logic as the patient's addReferences: a new array of existing then given
        /// items, duplicates kept, null or empty input ignored.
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
