/*
 * Describes a provider with a type, name, address, reference items, communication channels, a
 * signature flag and a taxonomy code. The constructor creates empty defaults for name, address,
 * references and channels. Equals compares field values, while RefersToSamePerson matches two
 * providers by identifier references alone.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

namespace normeto.libs{
    [Serializable]
    public class InsProvider{
	    private string t;
	    private InsAddress a;
	    private InsName n;
        private SelectableItem[] r;
        private List<InsCommunication> cc;
	    private bool sig=false;

	    private string x;

        public InsProvider(){
            a=new InsAddress();
            n=new InsName();
            r=new SelectableItem[0];
            cc=new List<InsCommunication>();
        }

        public string Type{
            get{return t;}
            set{t=value;}
        }

        public InsAddress Address{
            get{return a;}
            set{a=value;}
        }

        public InsName Name{
            get{return n;}
            set{n=value;}
        }

        public SelectableItem[] References{
            get{return r;}
            set{r=value;}
        }

        public List<InsCommunication> CommunicationChannels{
            get{return cc;}
            set{cc=value;}
        }

        public bool SigOnFile{
            get{return sig;}
            set{sig=value;}
        }

        /// <summary>
        /// With no stored code (null or empty), falls back to the Text of the first non-null
        /// reference coded "ZZ"; without one, the stored null or empty value is returned as is.
        /// </summary>
        public string TaxonomyCode{
            get{
                if(string.IsNullOrEmpty(x)){
                    foreach(SelectableItem S in r)
                        if(S!=null&&"ZZ".Equals(S.Code))
                            return S.Text;
                }
                return x;
            }
            set{ x=value; }
        }

        public override string ToString(){
            // Name, then address; either prints empty if null.
            return n?.ToString()+", "+a?.ToString();
        }

		public override int GetHashCode(){return base.GetHashCode();}

		/// <summary>
		/// CommunicationChannels are not compared; TaxonomyCode is read through its getter, so a
		/// "ZZ" reference can make two providers equal even when one has no stored code.
		/// </summary>
		public override bool Equals(object obj){
            if(obj == null)return false;
			if(base.Equals(obj))return true;
			if(!(obj is InsProvider))return false;
			InsProvider I=(InsProvider)obj;
			if(!NORMETOAdmin.areEqual(References,I.References))return false;
			if(!NORMETOAdmin.areEqual(Address,I.Address))return false;
			if(!NORMETOAdmin.areEqual(Name,I.Name))return false;
			if(!NORMETOAdmin.areEqual(SigOnFile,I.SigOnFile))return false;
			if(!NORMETOAdmin.areEqual(TaxonomyCode,I.TaxonomyCode))return false;
			if(!NORMETOAdmin.areEqual(Type,I.Type))return false;
			return true;
        }

        /// <summary>
        /// Tries reference codes in the order XX, 1G, 0B, and the first code both sides carry
        /// decides: if both have XX, matching XX texts give true and differing ones false, whatever
        /// their 1G or 0B. Only the first matching item on each side is compared. With no shared
        /// code the result is false.
        /// </summary>
        public bool RefersToSamePerson(object obj){
            if(obj == null)return false;
			if(base.Equals(obj))return true;
			if(!(obj is InsProvider))return false;
			InsProvider I=(InsProvider)obj;
			foreach(SelectableItem A in References){
                if(A.Code.Equals("XX")){
                    foreach(SelectableItem B in I.References){
                        if(B.Code.Equals("XX"))
                            return A.Text.Equals(B.Text);
                    }
                }
            }
			foreach(SelectableItem A in References){
                if(A.Code.Equals("1G")){
                    foreach(SelectableItem B in I.References){
                        if(B.Code.Equals("1G"))
                            return A.Text.Equals(B.Text);
                    }
                }
            }
			foreach(SelectableItem A in References){
                if(A.Code.Equals("0B")){
                    foreach(SelectableItem B in I.References){
                        if(B.Code.Equals("0B"))
                            return A.Text.Equals(B.Text);
                    }
                }
            }
			return false;
        }
    }
}
