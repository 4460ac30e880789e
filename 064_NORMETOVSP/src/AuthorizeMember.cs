/*
 * Holds one authorization reply: member, patient, groups, benefit with its services, service
 * grids, dates, codes, messages, HTML reports and errors. Most instances come from a flat list of
 * VSPNameValue pairs, which parseNameValue walks in order. Each known name is copied either into a
 * scalar property or into the latest object of a repeated kind (errors, groups, services, grids).
 * A new repeated object is started by look-ahead: when the next entry's name is the one that opens
 * that kind, a flag makes the next pass append a fresh empty object first. A second constructor
 * builds a summary from values already known, without any reply list.
 */
using System;
using System.Collections.Generic;

namespace NORMETO.VSP
{
    public class AuthorizeMember 
    {
        private int _dbID;

        /// <summary>
        /// Null after parsing when the first reply value was "0000", or when the list was null or
        /// empty.
        /// </summary>
        private List<Error> _errors = null;

        private String _memberID;

        private String _memberName;

        private List<Group> _Groups;

        private VSPPatient _patients;

        private Benefit _authorizeBenifit;

        private String _serviceGrid;

        private String _serviceGridStatus;

        private List<Grid> _grids;

        private Nullable<DateTime> _authoriationEffectiveDate;

        private Nullable<DateTime> _authorizationExpireDate;

        private Nullable<DateTime> _transactionDate;

        /// <summary>
        /// Set only by the summary constructor, so parsing leaves it false.
        /// </summary>
        private bool _hasbeensubmitted;

        private String _benifitCode;

        private String _planCode;

        private String _gridCode;

        private String _commentCode;

        /// <summary>
        /// Every Acpp entry is appended, so several comment flags can be kept. Other scalar fields
        /// keep only the last value seen for their name.
        /// </summary>
        private List<String> _commentFlag;

        private String _authorizationIdentifier;

        private String _message;

        private string _cob;

        private string _patientRecordReport;

        private string _patientCovergeReport;

        private string _patientHistoryReport;

        private string _wellVisionSavingsStatement;

        private string _groupComments;

        public int DbID
        {
            get { return _dbID; }
            set { _dbID = value; }
        }
        public List<Error> Errors
        {
            get { return _errors; }
            set { _errors = value; }
        }

        public String MemberID
        {
            get { return _memberID; }
            set { _memberID = value; }
        }

        public String MemberName
        {
            get { return _memberName; }
            set { _memberName = value; }
        }


        public List<Group> Groups
        {
            get { return _Groups; }
            set { _Groups = value; }
        }

        public VSPPatient Patients
        {
            get { return _patients; }
            set { _patients = value; }
        }

        public Benefit AuthorizeBenefit
        {
            get { return _authorizeBenifit; }
            set { _authorizeBenifit = value; }
        }

        public String ServiceGrid
        {
            get { return _serviceGrid; }
            set { _serviceGrid = value; }
        }

        public String ServiceGridStatus
        {
            get { return _serviceGridStatus; }
            set { _serviceGridStatus = value; }
        }

        public List<Grid> Grids
        {
            get { return _grids; }
            set { _grids = value; }
        }

        public Nullable<DateTime> AuthorizationEffectiveDate
        {
            get { return _authoriationEffectiveDate; }
            set { _authoriationEffectiveDate = value; }
        }

        public Nullable<DateTime> AuthorizationExpireDate
        {
            get { return _authorizationExpireDate; }
            set { _authorizationExpireDate = value; }
        }

        public Nullable<DateTime> TransactionDate
        {
            get { return _transactionDate; }
            set { _transactionDate = value; }
        }

        public bool hasBeenSubmitted
        {
            get { return _hasbeensubmitted; }
            set { _hasbeensubmitted = value; }
        }

        public String BenefitCode
        {
            get { return _benifitCode; }
            set { _benifitCode = value; }
        }

        public String PlanCode
        {
            get { return _planCode; }
            set { _planCode = value; }
        }

        public String GridCode
        {
            get { return _gridCode; }
            set { _gridCode = value; }
        }

        public String CommentCode
        {
            get { return _commentCode; }
            set { _commentCode = value; }
        }

        public List<String> CommentFlag
        {
            get { return _commentFlag; }
            set { _commentFlag = value; }
        }
        public String AuthorizationIdentifier
        {
            get { return _authorizationIdentifier; }
            set { _authorizationIdentifier = value; }
        }

        public String Message
        {
            get { return _message; }
            set { _message = value; }
        }

        public string COB
        {
            get { return _cob; }
            set { _cob = value; }
        }

        public string PatientRecordReport
        {
            get { return _patientRecordReport; }
            set { _patientRecordReport = value; }
        }

        public string PatientCoverageReport
        {
            get { return _patientCovergeReport; }
            set { _patientCovergeReport = value; }
        }

        public string PatientHistoryReport
        {
            get { return _patientHistoryReport; }
            set { _patientHistoryReport = value; }
        }

        public string WellVisionSavingsStatement
        {
            get { return _wellVisionSavingsStatement; }
            set { _wellVisionSavingsStatement = value; }
        }

        public string GroupComments
        {
            get { return _groupComments; }
            set { _groupComments = value; }
        }

        /// <summary>
        /// Properties whose names do not appear in the reply stay null. A null or empty list leaves
        /// every property unset, the lists included.
        /// </summary>
        public AuthorizeMember(List<VSPNameValue> values)
        {
            parseNameValue(values);
        }



        /// <summary>
        /// Summary constructor. No reply list is parsed, so Errors, Groups, Grids, CommentFlag and
        /// Patients stay null; only a new Benefit holding the name is created.
        /// </summary>
        public AuthorizeMember (
            String authID,
            String memberID,
            String benefitName,  
            Nullable<DateTime> effectiveDate,
            Nullable<DateTime> expirationDate,
            DateTime transactionDate,
            bool hasBeenSubmitted
          )
        {
            this.AuthorizationIdentifier = authID;
            this.MemberID = memberID;
            this.AuthorizeBenefit = new Benefit();
            this.AuthorizeBenefit.BenefitName = benefitName;
            this.AuthorizationEffectiveDate = effectiveDate;
            this.AuthorizationExpireDate = expirationDate;
            this.TransactionDate = transactionDate;
            this.hasBeenSubmitted = hasBeenSubmitted;

            this.populateServicesAndGrids();
        }
        
       
        /// <summary>
        /// Returns the authorization id, which is null when no Aid entry was parsed.
        /// </summary>
        public override string ToString()
        {
              return this.AuthorizationIdentifier;
        }

        private void populateServicesAndGrids()
        {
        }

        private void parseNameValue(List<VSPNameValue> values)
        {

           
            if (values == null)
            {
                
                return;
            }
            else if (values.Count == 0)
            {
                return;
            }

            else
            {

                // The first entry is read as a status. Any value other than "0000" creates Errors.
                // When the second entry is Eld, an Error is added at once so that message has an
                // object to fill. The first entry still goes through the switch below under its
                // own name.
                if(values[0].Value != "0000")
                {
                   Errors = new List<Error>();

                   if(values.Count > 1 && values[1].Name =="Eld")
                        Errors.Add(new Error());
                  
                }
                // These are created fresh on every parse, so each list exists before the
                // look-ahead adds elements for later writes to fill.
                Groups = new List<Group>();
                Patients = new VSPPatient();
                AuthorizeBenefit = new Benefit();
                Grids = new List<Grid>();
                CommentFlag = new List<String>();

                bool addService = false;
                bool addGrid = false;
                bool addError = false;
                bool addGroup = false;
                string serviceAvailable = string.Empty;

                // Each pass first appends any object that the previous pass's look-ahead asked
                // for, then stores the current entry. Trace for [.., Gid=1, Gnm=A, Gid=2, Gnm=B]:
                // seeing Gid next sets addGroup, so the next pass adds a Group that receives 1 and
                // A. The second Gid repeats this, giving two groups.
                for (int i = 0; i < values.Count; i++)
                {
                    if (addService)
                    {
                        AuthorizeBenefit.Services.Add(new Service());
                        addService = false;
               
                    }
                    if (addGrid)
                    {
                        Grids.Add(new Grid());
                        addGrid = false;
                    }
                    if (addError)
                    {
                        this.Errors.Add(new Error());
                        addError = false;
                    }

                    if (addGroup)
                    {
                        this.Groups.Add(new Group());
                        addGroup = false;
                    }
                    switch (values[i].Name)
                    {
                        // Error fields write into the last Error, so one must already exist:
                        // either the one added up front or one added because an Eid came next. An
                        // Eid that follows another entry always starts a new Error, so the fields
                        // after it, up to the next Eid, belong to that Error.
                        case "Eid":
                            Errors[Errors.Count-1].ErrorCode = values[i].Value;
                            break;

                        case "Eld":
                            Errors[Errors.Count-1].ErrorMessage = values[i].Value;
                            break;
                        case "Fid":
                            Errors[Errors.Count-1].FieldId = values[i].Value;
                            break;
                        case "Fnm":
                            Errors[Errors.Count-1].FieldName = values[i].Value;
                            break;
                        case "Mid":
                          
                            this.MemberID = values[i].Value;
                            break;

                        case "Mnm":
                            this.MemberName = values[i].Value;
                            break;

                        // Group fields go to the latest Group, which exists only once a Gid entry
                        // has been reached. A Gnm or Gfc before any Gid has no Group to fill.
                        case "Gid":
                            Groups[Groups.Count-1].GroupId = values[i].Value;
                            break;

                        case "Gnm":
                            Groups[Groups.Count-1].GroupName = values[i].Value;
                            break;
                        case "Gfc":
                            Groups[Groups.Count-1].GroupVisionCode = values[i].Value;
                            break;

                        case "Ginti":

                            serviceAvailable = values[i].Value;
                            break;

                        case "Pnm":
                            this.Patients.PatientName = values[i].Value;
                            break;

                        case "Pbd":
                            // Dates are converted through Utils.getDateFromVSP into nullable
                            // values.
                            this.Patients.PatientDOB = Utils.getDateFromVSP(values[i].Value);
                            break;

                        case "Prd":
                            this.Patients.PatientRelation = values[i].Value;
                            break;

                        case "Prc":

                            Patients.PatientPrc = values[i].Value;
                            break;

                        case "Bnm":
                            this.AuthorizeBenefit.BenefitName = values[i].Value;

                            break;

                        case "Bfla":
                            this.AuthorizeBenefit.BenefitAllowanceAmount = values[i].Value;

                            break;

                        case "Bfra":
                            this.AuthorizeBenefit.FrameRetail = values[i].Value;
                            break;

                        case "Bflc":
                            this.AuthorizeBenefit.BenefitAllowanceCode = values[i].Value;
                            break;

                        // Service fields fill the latest Service, which is started by an Snm and
                        // appended to the Services of the Benefit created above.
                        case "Snm":
                            AuthorizeBenefit.Services[AuthorizeBenefit.Services.Count-1].Name = values[i].Value;
                            break;

                        case "Sad":
                            AuthorizeBenefit.Services[AuthorizeBenefit.Services.Count-1].ServiceAvailableDate = Utils.getDateFromVSP(values[i].Value);
                            break;

                        case "Sat":
                            AuthorizeBenefit.Services[AuthorizeBenefit.Services.Count-1].ServiceAvailableText = values[i].Value;
                            break;

                        case "Ss":
                            AuthorizeBenefit.Services[AuthorizeBenefit.Services.Count-1].ServiceStatus = values[i].Value;
                            break;
                        case "MAnm":
                            this.AuthorizeBenefit.MaximumAllowableName = values[i].Value;
                            break;
                        case "MAt":
                            this.AuthorizeBenefit.MaximumAllowableType = values[i].Value;
                            break;
                        case "MAld":
                            this.AuthorizeBenefit.AllowanceTypeDescriptor = values[i].Value;
                            break;
                        case "MAa":
                            this.AuthorizeBenefit.MaximumAllowableAmount = values[i].Value;
                            break;
                        case "DEnm":
                            this.AuthorizeBenefit.DeductibleName = values[i].Value;
                            break;
                        case "DEa":
                            this.AuthorizeBenefit.DeductibleAmount = values[i].Value;
                            break;
                        case "DEd":
                            this.AuthorizeBenefit.DeductibleDate = Utils.getDateFromVSP(values[i].Value);
                            break;

                        case "Pfrl":
                            this.AuthorizeBenefit.FeeRuleCode = values[i].Value;
                            break;

                        case "PLmpg":
                            this.AuthorizeBenefit.ProgramID = values[i].Value;
                            break;
                        // Sgrid is a single value on the member, unlike SGnm, which starts a new
                        // Grid.
                        case "Sgrid":
                            this.ServiceGrid = values[i].Value;
                            break;
                        case "SGnm":
                            Grids[Grids.Count-1].ServiceGridName = values[i].Value;
                                    break;
                        case "SGs":
                            Grids[Grids.Count-1].ServiceGridStatus = values[i].Value;
                            break;
                        case "OCid":
                            // Option codes go into the OptionCode that each Grid creates in its
                            // constructor. A grid holds one set, so a second OCid in the same grid
                            // overwrites the first.
                            Grids[Grids.Count-1].OptionCodes.OptionCodeID = values[i].Value;
                            break;
                        case "OCnm":
                            Grids[Grids.Count-1].OptionCodes.OptionCodeName = values[i].Value;
                            break;
                        case "OCpsc":
                            Grids[Grids.Count-1].OptionCodes.OptionCodeSingleCost = values[i].Value;
                            break;
                        case "OCpmc":
                            Grids[Grids.Count-1].OptionCodes.OptionCodeMultiCost = values[i].Value;
                            break;

                        case "Aefd":
                            this.AuthorizationEffectiveDate = Utils.getDateFromVSP(values[i].Value);
                            break;

                        case "Aexd":
                            this.AuthorizationExpireDate = Utils.getDateFromVSP(values[i].Value);
                            break;

                        case "Abc":
                            this.BenefitCode = values[i].Value;
                            break;

                        case "Appc":
                            this.PlanCode = values[i].Value;
                            break;

                        case "Agpc":
                            this.GridCode = values[i].Value;
                            break;

                        case "Acpc":
                            this.CommentCode = values[i].Value;
                            break;

                        case "Acpp":
                            this.CommentFlag.Add(values[i].Value);
                            break;

                        case "Aid":
                            this.AuthorizationIdentifier = values[i].Value;
                            break;

                        case "Msg":
                            this.Message = values[i].Value;
                            break;

                        case "Gcob":
                            this.COB = values[i].Value;
                            break;

                        case "Gc":
                            this.GroupComments = values[i].Value;
                            break;

                        case "PRhtml":
                            this.PatientRecordReport = values[i].Value;
                            break;

                        case "PChtml":
                            this.PatientCoverageReport = values[i].Value;
                            break;

                        case "PHhtml":
                            this.PatientHistoryReport = values[i].Value;
                            break;

                        case "WVSShtml":
                            this.WellVisionSavingsStatement = values[i].Value;
                            break;
                    }

                    // Look-ahead is skipped on the last entry so values[i + 1] stays in range.
                    // Only Eid, Gid, Snm and SGnm start new objects; any other next name sets no
                    // flag.
                    if (i != values.Count - 1)
                    {
                        switch (values[i + 1].Name)
                        {
                            case "Eid":
                                addError = true;
                                break;
                            case "Gid":
                                addGroup = true;
                                break;
                            case "Snm":
                                addService = true;
                                break;
                            case "SGnm":
                                addGrid = true;
                                break;
                        }
                    }        
                }
            }
        }
    }
}
