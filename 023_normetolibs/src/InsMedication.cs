/*
 * Holds a drug entry (NDC, quantity, units, name) and converts it to and from a space-separated
 * text form that starts with "N4". fromCMSText reads that form and ToString(true) writes fields in
 * the same order, so the two round-trip when no part contains a space.
 */
using System;

namespace normeto.libs{
    [Serializable]
    public class InsMedication{
        public string NDC;
        public string quant;
        public string units;
        public string medName;

        /// <summary>
        /// Example: "N41234 ML 2 [Aspirin]" gives NDC "1234", units "ML", quant "2", medName
        /// "Aspirin". Null, empty, text not starting with "N4", or fewer than three tokens gives
        /// null; a bare "N4" first token gives an empty NDC.
        /// </summary>
        public static InsMedication fromCMSText(string text){
            if(string.IsNullOrEmpty(text) || !text.StartsWith("N4"))
                return null;
            string[] split=text.Split(new char[]{' '});
            if(split.Length<3)
                return null;
            InsMedication im=new InsMedication();
            if(split[0].Length>2)
                im.NDC=split[0].Substring(2);
            else
                im.NDC="";
            im.quant=split[2];
            im.units=split[1];
            // Only the fourth token is read, so any later tokens are dropped.
            im.medName=(split.Length<4)?(""):(removebrackets(split[3]));
            return im;
        }

        private static string removebrackets(string test){
            if(string.IsNullOrEmpty(test))
                return test;
            if(test.StartsWith("[")&&test.EndsWith("]"))
                return test.Substring(1,test.Length-2);
            return test;
        }

        public InsMedication(){
            NDC="";
        }

        public override int GetHashCode(){return base.GetHashCode();}

        /// <summary>
        /// medName is left out, so entries differing only in name compare equal.
        /// </summary>
        public override bool Equals(object obj){
            if(base.Equals(obj))return true;
            if(!(obj is InsMedication))return false;
            InsMedication I=(InsMedication)obj;
            if(!NORMETOAdmin.areEqual(NDC,I.NDC))return false;
            if(!NORMETOAdmin.areEqual(quant,I.quant))return false;
            if(!NORMETOAdmin.areEqual(units,I.units))return false;
            return true;
        }

        /// <summary>
        /// NDC, quant and units must be non-empty, and a quant of exactly "0" fails; "0.0" still
        /// passes and medName is not checked.
        /// </summary>
        public bool isValid(){
            if(string.IsNullOrEmpty(NDC))
                return false;
            if(string.IsNullOrEmpty(quant)||quant.Equals("0"))
                return false;
            if(string.IsNullOrEmpty(units))
                return false;
            return true;
        }

        public string ToString(bool ansi=false){
            if(!ansi)
                return NDC+((!string.IsNullOrEmpty(quant))?("\r\n"+quant):(""))+((!string.IsNullOrEmpty(units))?("\r\n"+units):(""));
            return "N4"+NDC+" "+units+" "+quant+((string.IsNullOrEmpty(medName))?(""):(" ["+medName+"]"));
        }

        public override string ToString(){
            return ToString(false);
        }
    }
}
