/*
 * Stores a person's name in five parts plus a type code, and renders it in several layouts through
 * the statically imported StringJoin helper and NameSplitOption.
 */
using System;

using static normeto.libs.NORMETOAdmin;

namespace normeto.libs{
    [Serializable]
    public class InsName{
        private string l,f,m,p,s,t;

        public InsName(){}

        /// <summary>
        /// Parameters run prefix, first, middle, last, suffix; Type stays unset and so reads as
        /// "L".
        /// </summary>
        public InsName(string prefix, string first, string middle, string last, string suffix){
            p=prefix;
            f=first;
            m=middle;
            l=last;
            s=suffix;
        }

        /// <summary>
        /// Sets only Last; every other part stays null.
        /// </summary>
        public InsName(string last){
	        l=last;
        }
    
        public string Last{
            get{return l;}
            set{l=value;}
        }

        public string First{
            get{return f;}
            set{f=value;}
        }

        public string Middle{
            get{return m;}
            set{m=value;}
        }

        public string Prefix{
            get{return p;}
            set{p=value;}
        }

        public string Suffix{
            get{return s;}
            set{s=value;}
        }

        /// <summary>
        /// A null or empty stored value reads back as "L".
        /// </summary>
        public string Type{
            get{
                if(string.IsNullOrEmpty(t))
                    return "L";
                return t;
            }
            set{
                t=value;
            }
        }

        public override int GetHashCode(){return base.GetHashCode();}

        /// <summary>
        /// Compares the five parts with invariant-culture, case-insensitive matching; Type is
        /// ignored, so names whose parts match are equal whatever their Type.
        /// </summary>
        public override bool Equals(object obj){
            if(base.Equals(obj))return true;
            if(!(obj is InsName))return false;
            InsName I=(InsName)obj;
            if(!string.Equals(First,I.First,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(Last,I.Last,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(Middle,I.Middle,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(Prefix,I.Prefix,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(Suffix,I.Suffix,StringComparison.InvariantCultureIgnoreCase))return false;
            return true;
        }

        /// <summary>
        /// Puts Last first, then a comma and First, Middle, Suffix, Prefix in that order; if the
        /// joined extra parts come back null or empty, Last alone is returned.
        /// </summary>
        public override string ToString(){
            string extra=StringJoin(" ", new string[]{f, m, s, p});
            if(string.IsNullOrEmpty(extra))return l;
            return l+", "+extra;
        }

        /// <summary>
        /// Each option fixes which parts appear and their order; any other option value falls back
        /// to the parameterless form.
        /// </summary>
        public string ToString(NameSplitOption option){
            switch(option){
            case NameSplitOption.FirstMiddleLastSuffix:
                return StringJoin(" ", new string[]{f, m, l, s});

            case NameSplitOption.PreFirstMiddleLastSuffix:
                return StringJoin(" ", new string[]{p, f, m, l, s});

            case NameSplitOption.LastCommaFirstCommaMIddle:
                return StringJoin(", ", new string[]{l, f, m});

            default:
                return ToString();
            }
        }
    }
}
