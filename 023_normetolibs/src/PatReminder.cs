/*
 * Holds one patient reminder rule (age bounds, drug, medical record field and value, lab codes and
 * values, diagnosis codes) and a small criteria record of field, value, type and optional
 * comparison; both only store what they are given and do no matching.
 */
using System;

namespace normeto.libs
{
    public class PatReminder
    {
        public string name;
        public string ageFrom;
        public string ageTo;
        public string drug;
        public Field medRecField;
        public string medRecValue;
        public string labCodes;
        public string labStandard; 
        public string labValuesGt;
        public string labValuesLt; 
        public string diagCodes;

        public PatReminder(string name, string ageFrom, string ageTo, string drug, Field medRecField, string medRecValue, string labCodes, string labStandard, string labValuesGt, string labValuesLt, string diagCodes)
        {
            this.name = name;
            this.ageFrom = ageFrom;
            // An age bound of "0" and an empty drug, labCodes or diagCodes are stored as null, so
            // unset and zero end as one value; medRecValue, labStandard and the two lab value
            // strings are kept exactly as passed, empty or not.
            if (ageFrom == "0") this.ageFrom = null;
            this.ageTo = ageTo;
            if (ageTo == "0") this.ageTo = null;
            this.drug = drug;
            if (this.drug == "") this.drug = null;
            this.medRecField = medRecField;
            this.medRecValue = medRecValue;
            this.labCodes = labCodes;
            if (labCodes == "") this.labCodes = null;
            this.labStandard = labStandard;
            this.labValuesGt = labValuesGt;
            this.labValuesLt = labValuesLt; 
            this.diagCodes = diagCodes;
            if (diagCodes == "") this.diagCodes = null;
        }

        public override string ToString()
        {
            return this.name;
        }
    }

    public class PatReminderCriteria
    {
        public String field;
        public String value;
        public String type;
        public String comparison;

        /// <summary>
        /// Chains to the four-argument constructor with comparison set to null.
        /// </summary>
        public PatReminderCriteria(String field, String value, String type):this(field, value, type, null) { }

        public PatReminderCriteria(String field, String value, String type, String comparison) 
        {
            this.field = field;
            this.value = value;
            this.type = type;
            this.comparison = comparison;
        }
    }
}
