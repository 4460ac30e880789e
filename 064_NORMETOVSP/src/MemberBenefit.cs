/*
 * Holds the outcome of one eligibility check: member and patient details, groups, benefits with
 * their services, and errors. It can fill itself from the flat list of name-value pairs that a VSP
 * reply consists of. The parser walks the list once and uses a one-field look-ahead to append a
 * new group, benefit, service or error just before the field that opens it. Each later field is
 * then written into the latest such entry. clone copies the scalar fields and gives the copy its
 * own lists.
 */
using System;
using System.Collections.Generic;

namespace NORMETO.VSP
{
    /// <summary>
    /// Fields stay null, apart from Id and transactionDate, until a constructor or a caller sets
    /// them. Of the constructors, only the parsing one creates the Patients object and the Groups
    /// and Benefits lists.
    /// </summary>
    [Serializable]
    public class MemberBenefit
    {
        private int _id;
        private DateTime _date;
        private List<Error> _error;
        private string _memberId;
        private string _memberName;
        private VSPPatient _patients;
        private List<Group> _groups;
        private List<Benefit> _benefits;
        private string _wellVisionPlanSummaryReport;
               
        public int Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public DateTime transactionDate
        {
            get { return _date; }
            set { _date = value; }
        }

        public List<Error> Errors
        {
            get { return _error; }
            set { _error = value; }
        }

        public string MemberID
        {
            get { return _memberId; }
            set { _memberId = value; }
        }
        public string MemberName
        {
            get { return _memberName; }
            set { _memberName = value; }
        }

        public VSPPatient Patients
        {
            get { return _patients; }
            set { _patients = value; }
        }

        public List<Group> Groups
        {
            get { return _groups; }
            set { _groups = value; }
        }

        public List<Benefit> Benefits
        {
            get { return _benefits; }
            set { _benefits = value; }
        }

        public string WellVisionPlanSummaryReport
        {
            get { return _wellVisionPlanSummaryReport; }
            set { _wellVisionPlanSummaryReport = value; }
        }

        public MemberBenefit() { }

        public MemberBenefit(int id, DateTime transactionDate)
        {
            Id = id;
            this.transactionDate = transactionDate;
        }

        /// <summary>
        /// transactionDate is set after parsing, so it holds today's date even for a null or empty
        /// reply.
        /// </summary>
        public MemberBenefit(List<VSPNameValue> values)
        {
            parseNameValue(values);
            transactionDate = DateTime.Today;
        }


        /// <summary>
        /// The first value is the status. Anything other than "0000" creates the Errors list, but
        /// parsing still continues, so member and patient fields in an error reply are read too.
        /// </summary>
        private void parseNameValue(List<VSPNameValue> values)
        {
            if (values == null || values.Count == 0) return;
            if (values[0].Value != "0000")
            {
                Errors = new List<Error>();
                // When the second value is an error message, an Error is added at once so that the
                // Eld case has an entry to write into.
                if(values[1].Name == "Eld") Errors.Add(new Error());
            }
            Patients = new VSPPatient();
            Groups = new List<Group>();
            Benefits = new List<Benefit>();

            bool group = false;
            bool benefit = false;
            bool service = false;
            bool error = false;
            string fieldName = string.Empty;

            // Each pass first appends any entry the previous pass flagged, then stores the current
            // field, then checks the next field's name to set a flag. For example, in Bnm=Exam,
            // Snm=Eye, Sad=99999999, the field before Bnm flags a benefit, so a new Benefit exists
            // before Bnm sets its name. Bnm then flags a service, which is added to that benefit
            // before Snm fills in its name.
            for(int i=0; i < values.Count; i++)
            {
                if(group)
                {
                    Groups.Add(new Group());
                    group = false;
                }
                if(benefit)
                {
                    Benefits.Add(new Benefit());
                    benefit = false;
                }
                if(service)
                {
                    // A new service always goes to the most recently added benefit.
                    Benefits[Benefits.Count-1].Services.Add(new Service());
                    service = false;
                }
                if(error)
                {
                    Errors.Add(new Error());
                    error = false;
                }

                switch (values[i].Name)
                {
                    case "Mid": // MemberID
                        MemberID = values[i].Value;
                        break;
                    case "Mnm": //MemberName
                        MemberName = values[i].Value;
                        break;
                    case "WVPShtml":  //Well Vision Plan Summary Report
                        WellVisionPlanSummaryReport = values[i].Value;
                        break;
                    case "Gid": //GroupId
                        // Group, benefit, service and error fields write into the last entry of
                        // their list. Each therefore needs its opening field (Gid, Bnm, Snm or
                        // Eid) earlier in the reply, or an entry made up front.
                        Groups[Groups.Count - 1].GroupId = values[i].Value;
                        break;
                    case "Gnm": //GroupName
                        Groups[Groups.Count - 1].GroupName = values[i].Value;
                        break;
                    case "Gdti": //TracksDependent
                        // Only the exact value "Y" counts as true; anything else, including a
                        // lowercase y, is false.
                        Groups[Groups.Count - 1].TracksDependent = (values[i].Value == "Y" ? true : false);
                        break;
                    case "Pnm": //PatientName
                        Patients.PatientName = values[i].Value;
                        break;
                    case "Pbd": //Patient Bod
                        Patients.PatientDOB = Utils.getDateFromVSP(values[i].Value);
                        break;
                    case "Prd": //PatientRelation
                        Patients.PatientRelation = values[i].Value;
                        break;
                    case "Pfrl": //FeeRuleCode
                        Benefits[Benefits.Count-1].FeeRuleCode = values[i].Value;
                        break;
                    case "PLmpg": //ProgramId
                        Benefits[Benefits.Count - 1].ProgramID = values[i].Value;
                        break;
                    case "Bnm":  //BenefitName
                        Benefits[Benefits.Count-1].BenefitName = values[i].Value;
                        break;
                    case "MAnm": //MaximumAllowableName
                        Benefits[Benefits.Count - 1].MaximumAllowableName = values[i].Value;
                        break;  
                    case "MAt": //MaximumAllowableType
                        Benefits[Benefits.Count - 1].MaximumAllowableType = values[i].Value;
                        break;
                    case "MAa": //MaximumAllowableAmount
                        Benefits[Benefits.Count-1].MaximumAllowableAmount = values[i].Value;
                        break;
                    case "DEnm": //DeductibleName
                        Benefits[Benefits.Count - 1].DeductibleName = values[i].Value;
                        break; 
                    case "DEa": //DeductibleAmount
                        Benefits[Benefits.Count - 1].DeductibleAmount = values[i].Value;
                        break; 
                    case "DEd": //DeductibleDate
                        Benefits[Benefits.Count-1].DeductibleDate = Utils.getDateFromVSP(values[i].Value);
                        break;
                    case "Snm": //ServiceName
                        Benefits[Benefits.Count-1].Services[Benefits[Benefits.Count-1].Services.Count-1].Name = values[i].Value;
                        break;
                    case "Sad": //ServiceAvailableDate
                        // The all-nines value is stored as DateTime.MaxValue and is not passed to
                        // the date converter.
                        if(values[i].Value == "99999999")
                        {
                            Benefits[Benefits.Count - 1].Services[Benefits[Benefits.Count - 1].Services.Count - 1].ServiceAvailableDate = DateTime.MaxValue;
                        }
                        else
                        {
                            Benefits[Benefits.Count - 1].Services[Benefits[Benefits.Count - 1].Services.Count - 1].ServiceAvailableDate = Utils.getDateFromVSP(values[i].Value);
                        }
                        break;
                    case "Sat": //ServiceAvailableText
                        Benefits[Benefits.Count-1].Services[Benefits[Benefits.Count-1].Services.Count-1].ServiceAvailableText = values[i].Value;
                        break;
                    case "Ss": //ServiceStatus
                        Benefits[Benefits.Count - 1].Services[Benefits[Benefits.Count - 1].Services.Count - 1].ServiceStatus = values[i].Value;
                        break;
                    case "Eid": //ErrorCode
                        Errors[Errors.Count - 1].ErrorCode = values[i].Value;
                        break;
                    case "Eld": //ErrorMessage
                        Errors[Errors.Count - 1].ErrorMessage = values[i].Value;
                        break;
                    case "Fid": //FieldId
                        Errors[Errors.Count - 1].FieldId = values[i].Value;
                        break; 
                    case "Fnm": //FieldName
                        Errors[Errors.Count - 1].FieldName = values[i].Value;
                        break;
                }

                // The guard stops the look-ahead on the last value, which has no successor. A flag
                // set on the second-to-last value still creates its entry on the final pass.
                if(i != values.Count-1)
                {
                    switch (values[i + 1].Name)
                    {
                        case "Bnm":
                            benefit = true;
                            break;
                        case "Snm":
                            service = true;
                            break;
                        case "Gid":
                            group = true;
                            break;
                        case "Eid":
                            error = true;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Scalar fields and Patients are assigned directly. Groups, Benefits and Errors become new
        /// lists holding the original entries, so adding or removing entries on the copy leaves the
        /// original's lists as they were. Null lists stay null.
        /// </summary>
        public MemberBenefit clone()
        {
            MemberBenefit mb = new MemberBenefit(this.Id,this.transactionDate);
            mb.WellVisionPlanSummaryReport = this.WellVisionPlanSummaryReport;
            mb.Patients = this.Patients;
            mb.MemberName = this.MemberName;
            mb.MemberID = this.MemberID;
            mb.Groups = this.Groups == null ? null : new List<Group>(this.Groups);
            mb.Benefits = this.Benefits == null ? null : new List<Benefit>(this.Benefits);
            mb.Errors = this.Errors == null ? null : new List<Error>(this.Errors);

            return mb;
        }
    }
}
