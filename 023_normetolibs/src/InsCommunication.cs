/*
 * Describes one contact channel as three strings, type, code and value, and compares two channels
 * by those strings through the shared NORMETOAdmin.areEqual helper.
 */
using System;

namespace normeto.libs{
    [Serializable]
    public class InsCommunication{
        public enum commType{DirectEmail,Email,Phone,Fax};
        private string z,cy,t;
        public string Code{get{return z;}set{z=value;}}
        public string Value{get{return cy;}set{cy=value;}}
        public string Type{get{return t;}set{t=value;}}

        /// <summary>
        /// Prints Type first, then Code and Value, separated by ", ".
        /// </summary>
        public override string ToString(){
            return string.Join(", ", new string[]{
                t,z,cy
            });
        }

        /// <summary>
        /// The same instance gives true at once and any other type gives false; otherwise all three
        /// strings must match under areEqual.
        /// </summary>
        public override bool Equals(object obj){
            if(base.Equals(obj))return true;
            if(!(obj is InsCommunication))return false;
            InsCommunication o=((InsCommunication)obj);
            if(!NORMETOAdmin.areEqual(Value,o.Value))return false;
            if(!NORMETOAdmin.areEqual(Type,o.Type))return false;
            if(!NORMETOAdmin.areEqual(Code,o.Code))return false;
            return true;
        }

        public override int GetHashCode(){return base.GetHashCode();}
    }
}
