/*
 * Models one billed service line: a procedure code with modifiers and description, diagnosis
 * codes, remark codes, cost and quantity as strings, emergency and copay flags, facility, note,
 * control, dates, payments and an optional medication. The constructor fills all five collections
 * with empty ones, so a fresh line can be looped over without null checks, though every setter
 * still accepts null. Equality walks the fields in turn through the statically imported areEqual
 * helper and stops at the first mismatch.
 */
using normeto.opti.utilities;
using System;
using System.Collections.Generic;

using static normeto.libs.NORMETOAdmin;

namespace normeto.libs{
    [Serializable]
    public class InsLineOfService{
        private string myCPT, cptDesc;

        private string[] myCPTmods, myICD9;

        private List<string> myRemarks;

        /// <summary>
        /// Amount and quantity stay as text, so no numeric parsing or range check happens in this
        /// class.
        /// </summary>
        private string myAmt,myQuantity;
        private bool myEmergency, myCopayWaived;
        private string myFacility, myNote;
        private string myControl;

        private SelectableObject[] myDates;

        private InsPayment[] myPayment;

        /// <summary>
        /// Not set by the constructor, so a line without medication keeps it null.
        /// </summary>
        private InsMedication myMedication;

        public InsLineOfService(){
            myCPTmods=new string[0];
            myICD9=new string[0];
            myDates=new SelectableObject[0];
            myPayment=new InsPayment[0];
            myRemarks=new List<string>();
        }

        public string CPTcode{
            get{return myCPT;}
            set{myCPT=value;}
        }

        public string[] CPTcodeModifiers{
            get{return myCPTmods;}
            set{myCPTmods=value;}
        }

        public string CPTDescription{
            get{return cptDesc;}
            set{cptDesc=value;}
        }

        public string[] ICD9codes{
            get{return myICD9;}
            set{myICD9=value;}
        }

        public List<string> RemarkCodes{
            get{return myRemarks;}
            set{myRemarks=value;}
        }

        public string UnitCost{
            get{ return myAmt; }
            set{ myAmt=value; }
        }

        public string Quantity{
            get{return myQuantity;}
            set{myQuantity=value;}
        }

        public bool Emergency{
            get{return myEmergency;}
            set{myEmergency=value;}
        }

        public bool CoPayWaived{
            get{return myCopayWaived;}
            set{myCopayWaived=value;}
        }

        public string Facility{
            get{return myFacility;}
            set{myFacility=value;}
        }

        public string Note{
            get{return myNote;}
            set{myNote=value;}
        }

        public string Control{
            get{ return myControl; }
            set{ myControl=value; }
        }

        public SelectableObject[] Dates{
            get{return myDates;}
            set{ myDates=value; }
        }

        public InsPayment[] Payment{
            get{return myPayment;}
            set{myPayment=value;}
        }

        /// <summary>
        /// RemarkCodes and CPTDescription take no part in this comparison; arrays such as
        /// CPTcodeModifiers, Dates and Payment go to areEqual whole, so how elements match is up to
        /// that helper.
        /// </summary>
        public override bool Equals(object obj){
            if(base.Equals(obj))return true;
            if(!(obj is InsLineOfService))return false;
            InsLineOfService I=(InsLineOfService)obj;
            if(!areEqual(CoPayWaived,I.CoPayWaived))return false;
            if(!areEqual(CPTcode,I.CPTcode))return false;
            if(!areEqual(CPTcodeModifiers,I.CPTcodeModifiers))return false;
            if(!areEqual(Dates,I.Dates))return false;
            if(!areEqual(Note,I.Note))return false;
            if(!areEqual(Medication,I.Medication))return false;
            if(!areEqual(Emergency,I.Emergency))return false;
            if(!areEqual(Control,I.Control))return false;
            if(!areEqual(Facility,I.Facility))return false;
            if(!areEqual(ICD9codes,I.ICD9codes))return false;
            if(!areEqual(Quantity,I.Quantity))return false;
            if(!areEqual(UnitCost,I.UnitCost))return false;
            if(!areEqual(Payment,I.Payment))return false;
            return true;
        }

        /// <summary>
        /// Declared after Equals but used by it: two lines with different medications under
        /// areEqual are unequal.
        /// </summary>
        public InsMedication Medication{
            get{return myMedication;}
            set{myMedication=value;}
        }

        public override int GetHashCode(){return base.GetHashCode();}
    }
}
