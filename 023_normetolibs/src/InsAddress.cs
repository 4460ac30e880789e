/*
 * Holds a postal address as six free-text parts plus a type code, and is serializable like the
 * other insurance records here. Equality is value-based and case-insensitive over the six parts.
 */
using System;

namespace normeto.libs{
    [Serializable]
    public class InsAddress{
        private string s1,s2,c,st,z,cy,t;
        public string Street1{get{return s1;}set{s1=value;}}
        public string Street2{get{return s2;}set{s2=value;}}
        public string City{get{return c;}set{c=value;}}
        public string State{get{return st;}set{st=value;}}
        public string Zip{get{return z;}set{z=value;}}
        public string Country{get{return cy;}set{cy=value;}}
        /// <summary>
        /// Reads as "L" whenever nothing or an empty string is stored, so callers never get null
        /// here; setting null or "" brings that default back.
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

        /// <summary>
        /// Joins the six parts with ", " and leaves out Type; null parts become empty slots, so an
        /// address with only City "X" prints as "Address[, , X, , , ]".
        /// </summary>
        public override string ToString(){
            return "Address["+string.Join(", ", new string[]{
                s1,s2,c,st,z,cy
            })+"]";
        }

        /// <summary>
        /// Compares each part with invariant-culture, case-insensitive matching, so "Main St"
        /// equals "MAIN ST"; Type is not compared, and the base check returns true at once for the
        /// same instance.
        /// </summary>
        public override bool Equals(object obj){
            if(base.Equals(obj))return true;
            if(!(obj is InsAddress))return false;
            InsAddress I=(InsAddress)obj;
            if(!string.Equals(Street1,I.Street1,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(Street2,I.Street2,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(City,I.City,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(State,I.State,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(Zip,I.Zip,StringComparison.InvariantCultureIgnoreCase))return false;
            if(!string.Equals(Country,I.Country,StringComparison.InvariantCultureIgnoreCase))return false;
            return true;
        }

		public override int GetHashCode(){return base.GetHashCode();}
    }
}
