/*
 * Holds four code strings: control qualifier, control number, report code and transmit code. The
 * empty constructor leaves all of them null, and nothing here validates or links them; equality is
 * value-based through NORMETOAdmin.areEqual.
 */
using System;

namespace normeto.libs{
    [Serializable]
    public class InsPaperwork{
        private string myControlQualifier;
        private string myControlNumber;

        private string myReportCode, myTransmitCode;

        public InsPaperwork(){
        }

        public string ControlQualifier{
            get{return myControlQualifier;}
            set{myControlQualifier = value;}
        }

        public string ControlNumber{
            get{return myControlNumber;}
            set{myControlNumber = value;}
        }

        public string ReportCode{
            get{return myReportCode;}
            set{myReportCode = value;}
        }

        public string TransmitCode{
            get{return myTransmitCode;}
            set{myTransmitCode = value;}
        }

        /// <summary>
        /// After the same-instance shortcut, compares the four codes through areEqual and stops at
        /// the first difference; an object of any other type is never equal.
        /// </summary>
        public override bool Equals(object obj){
            if(base.Equals(obj))return true;
            if(!(obj is InsPaperwork))return false;
            InsPaperwork I=(InsPaperwork)obj;
            if(!NORMETOAdmin.areEqual(TransmitCode,I.TransmitCode))return false;
            if(!NORMETOAdmin.areEqual(ReportCode,I.ReportCode))return false;
            if(!NORMETOAdmin.areEqual(ControlQualifier,I.ControlQualifier))return false;
            if(!NORMETOAdmin.areEqual(ControlNumber,I.ControlNumber))return false;
            return true;
        }

        public override int GetHashCode(){return base.GetHashCode();}
    }
}
