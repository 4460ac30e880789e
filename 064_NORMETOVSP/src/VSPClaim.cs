/*
 * Turns an order held in VSPOrderProperties into an ordered list of name/value pairs, sends it
 * through RequestMessage.getResponse and wraps the returned pairs in a typed result. Each of the
 * three request methods first replaces the shared values list and appends header pairs (office id
 * and request type, plus office phone for the order requests). It then adds its own pairs and
 * passes the list to getResponse together with a template string separated by "|". Both order
 * requests use buildOrder, which maps each order field to its code through addValue, so blank
 * fields are left out. The submit request also takes a CalculateOrderInfoForVSP and appends one
 * group of pairs for each procedure service it holds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORMETO.VSP
{
    /// <summary>
    /// The only state besides the methods is the pair list, so one instance can serve several
    /// requests in turn, but overlapping calls on it would write into the same list.
    /// </summary>
    public class VSPClaim
    {
        /// <summary>
        /// Null until getSubmitVSPClaim, CalculateOrderInfo or getOrderStatus assigns a new list.
        /// addValue and buildOrder append to whatever list is current, so one of those methods must
        /// have run first. Each new request discards the pairs of the previous one.
        /// </summary>
        private List<VSPNameValue> values;
        /// <summary>
        /// Leaves values unassigned; the list is created for each request, not here.
        /// </summary>
        public VSPClaim()
        { }

        /// <summary>
        /// Appends the pair only when its value holds at least one character and reports whether it
        /// did; a value made only of spaces still counts as present. The callers in this class
        /// ignore the result.
        /// </summary>
        public bool addValue(VSPNameValue vspValue)
        {
            if (vspValue.Value != null && vspValue.Value != string.Empty)
            {
                // Pairs go to the end of the list, so the request keeps the order in which fields
                // are added.
                values.Add(vspValue);
                return true;
            }

            // Null and empty values are dropped without notice; for example a DoctorName of ""
            // produces no Dnm pair at all, rather than an empty one.
            return false;
        }

        /// <summary>
        /// Appends every order field as a pair, in a fixed sequence of claim, exam, contact,
        /// member, insured, patient, facility, illness, diagnosis, lens, prescription and frame
        /// data. It dereferences submitOrder.Contacts, Lens, Lens.LensOptions, Prescription and
        /// Frame without checks, so each must be set even when the order carries none of that data.
        /// It only appends; the caller must prepare values and add the header pairs before calling
        /// it.
        /// </summary>
        public void buildOrder(VSPOrderProperties submitOrder)
        {
            // Lab ids for which a lens order gets the extra ORsli and ORuli pairs; the list holds
            // one entry and is rebuilt on every call.
            List<string> labidValues = new List<string>();
            labidValues.Add("0557");

                        // Each property's string is sent unchanged under its code; no formatting
                        // or validation happens here, so values must already be in the form the
                        // request expects.
                        addValue(new VSPNameValue("ORid", submitOrder.AuthorizationNumber));
            addValue(new VSPNameValue("NPIrn", submitOrder.RenderingProviderNPI));
                addValue(new VSPNameValue("Dnm", submitOrder.DoctorName));
                        addValue(new VSPNameValue("Gid", submitOrder.GroupId));
                        addValue(new VSPNameValue("HCmef", submitOrder.Medicare));
                        addValue(new VSPNameValue("HCmdf", submitOrder.Medicaid));
                        addValue(new VSPNameValue("HCchf", submitOrder.Campus));
                        addValue(new VSPNameValue("HCcvf", submitOrder.Chamva));
                        addValue(new VSPNameValue("HCgcf", submitOrder.GroupHealthPlan));
                        addValue(new VSPNameValue("HCblf", submitOrder.FECABlkLung));

                        addValue(new VSPNameValue("HCopf", submitOrder.Other));

                        // Dates pass through Utils.getDateInVSP and then ToString, so the text
                        // sent is whatever that helper's result prints as; every date field below
                        // follows the same pattern.
                        addValue(new VSPNameValue("Sefd", Utils.getDateInVSP(submitOrder.DateOfService).ToString()));
            addValue(new VSPNameValue("ORexm", submitOrder.ExamService));
            addValue(new VSPNameValue("ORvet", submitOrder.TypeOfExam));
            addValue(new VSPNameValue("ORerf", submitOrder.Refraction));
            addValue(new VSPNameValue("ORdef", submitOrder.Dilation));
                        addValue(new VSPNameValue("ORemc", submitOrder.ExamCptCode));
                        addValue(new VSPNameValue("ORuce", submitOrder.UsualAndCustomaryFeeForExam));
                        // Contact lens fields come from the nested Contacts object, which must not
                        // be null here.
                        addValue(new VSPNameValue("ORrcr", submitOrder.Contacts.ContactLensTypeRight));
            addValue(new VSPNameValue("ORlcr", submitOrder.Contacts.ContactLensTypeLeft));
            addValue(new VSPNameValue("ORcas", submitOrder.Contacts.ContactLensSupplyProgram));
            addValue(new VSPNameValue("ORucs", submitOrder.Contacts.UsualAndCustomaryFeeContacts));
            addValue(new VSPNameValue("ORcm", submitOrder.Contacts.UsualAndCustomaryFeeMaterials));
                        addValue(new VSPNameValue("ORccl", submitOrder.Contacts.CoveredContactLensService));
                        addValue(new VSPNameValue("ORcsc", submitOrder.Contacts.ContactLensServiceCode));
                        addValue(new VSPNameValue("ORecl", submitOrder.Contacts.ElectiveContactLensService));
                        addValue(new VSPNameValue("ORrsc", submitOrder.Contacts.ElectiveContactLensReasonCode));
                        addValue(new VSPNameValue("ORcmd", submitOrder.Contacts.ModalityCode));
                        addValue(new VSPNameValue("Mid", submitOrder.MemberID));
                        addValue(new VSPNameValue("Mnm", submitOrder.MemberName));
            addValue(new VSPNameValue("Mma1", submitOrder.MemberAddressLine1));
            addValue(new VSPNameValue("Mmac", submitOrder.MemberCity));
            addValue(new VSPNameValue("Mmas", submitOrder.MemberState));
            addValue(new VSPNameValue("Mmaz", submitOrder.MemberZip));
                        addValue(new VSPNameValue("Idob", Utils.getDateInVSP(submitOrder.InsuredsDOB).ToString()));
            addValue(new VSPNameValue("Ipgm", submitOrder.InsurancePlanName));
            addValue(new VSPNameValue("Ienm", submitOrder.EmployersName));
            addValue(new VSPNameValue("Igof", submitOrder.InsuredPolicyGroup));
            addValue(new VSPNameValue("Isex", submitOrder.ISex));
            addValue(new VSPNameValue("ORpcf", submitOrder.IsAnotherHealthPlan));
            addValue(new VSPNameValue("OInm", submitOrder.OtherInsuredName));
            addValue(new VSPNameValue("OIpnb", submitOrder.OtherInsuredPolicyNum));
            addValue(new VSPNameValue("OIdb", Utils.getDateInVSP(submitOrder.OtherInsuredDOB).ToString()));
            addValue(new VSPNameValue("OIsex", submitOrder.OtherInsuredSex));
            addValue(new VSPNameValue("OIsch", submitOrder.OtherInsuredEmployer));
            addValue(new VSPNameValue("OIhnm", submitOrder.OtherInsuredPlanName));

            addValue(new VSPNameValue("Pcob", submitOrder.PatientSecAuthorizationNum));
            addValue(new VSPNameValue("Pid", submitOrder.PatientIDNumber));
            addValue(new VSPNameValue("Prd", submitOrder.PatientRelation));
            addValue(new VSPNameValue("Pnm", submitOrder.PatientName));
            addValue(new VSPNameValue("Pbd", Utils.getDateInVSP(submitOrder.PatientBirthDate).ToString()));
            addValue(new VSPNameValue("Psex", submitOrder.PatientGender));
            addValue(new VSPNameValue("Pa1", submitOrder.PatientAddressLine1));
            addValue(new VSPNameValue("Pac", submitOrder.PatientCity));
            addValue(new VSPNameValue("Pas", submitOrder.PatientState));
            addValue(new VSPNameValue("Paz", submitOrder.PatientZipCode));
            addValue(new VSPNameValue("Pph", submitOrder.PatientPhone));
            addValue(new VSPNameValue("Pact", submitOrder.PatientNo));
            addValue(new VSPNameValue("Pps", submitOrder.NewOrEstablishedPatient));
            addValue(new VSPNameValue("Pmrs", submitOrder.PatientStatus));
            addValue(new VSPNameValue("Pems", submitOrder.PatientStatusForVSPClaim));
            addValue(new VSPNameValue("HCtid", submitOrder.FederalTaxIDNumber));
            addValue(new VSPNameValue("HCtty", submitOrder.TaxIdType));
            addValue(new VSPNameValue("HCaaf", submitOrder.AcceptAssignment));
            addValue(new VSPNameValue("PAid", submitOrder.PaymentArrangementID));
            addValue(new VSPNameValue("FCa1", submitOrder.FacilityServiceRendered));
            addValue(new VSPNameValue("FCa2", submitOrder.FacilityServiceRenderedAddress1));
            addValue(new VSPNameValue("FCa3", submitOrder.FacilityServiceRenderedAddress2));
            addValue(new VSPNameValue("FCac", submitOrder.FacilityServiceRenderedCity));
            addValue(new VSPNameValue("FCas", submitOrder.FacilityServiceRenderedState));
            addValue(new VSPNameValue("FCaz", submitOrder.FacilityServiceRenderedZip));
                        addValue(new VSPNameValue("ORref", submitOrder.PatientsCondRelateEmployement));
                        addValue(new VSPNameValue("ORraf", submitOrder.PatientsCondRelateAutoAccident));
                        addValue(new VSPNameValue("ORrcs", submitOrder.AutoAccidentState));
                        addValue(new VSPNameValue("ORrof", submitOrder.PatientsCondRelateOtherAccident));
                        addValue(new VSPNameValue("ORrrf", submitOrder.RepairOrReplacement));
                        addValue(new VSPNameValue("ORrrfn", submitOrder.RepairOrReplacementNote));
                        addValue(new VSPNameValue("ORrcn", Utils.getDateInVSP(submitOrder.DateOfCurrentIllness).ToString()));
                        addValue(new VSPNameValue("ORron", Utils.getDateInVSP(submitOrder.SameOrSimilarIllnessDate).ToString()));
                        addValue(new VSPNameValue("ORwst", Utils.getDateInVSP(submitOrder.UnableToWorkStartDate).ToString()));
                        addValue(new VSPNameValue("ORwen", Utils.getDateInVSP(submitOrder.UnableToWorkEndDate).ToString()));
                        addValue(new VSPNameValue("ORdis", submitOrder.DisabilityType));
                        addValue(new VSPNameValue("RDnm", submitOrder.ReferringPhysicianName));
                        addValue(new VSPNameValue("NPIrf", submitOrder.ReferringPhysicianNPI));
                        addValue(new VSPNameValue("RDst", submitOrder.ReferringPhysicianState));
                        addValue(new VSPNameValue("ORhad", Utils.getDateInVSP(submitOrder.HospitalAdmissionDate).ToString()));
                        addValue(new VSPNameValue("ORhrd", Utils.getDateInVSP(submitOrder.HospitalReleaseDate).ToString()));
                        addValue(new VSPNameValue("ORmrc", submitOrder.MedicaidResubmissionCode));
                        addValue(new VSPNameValue("ORorn", submitOrder.ResubmissionReferenceNum));
                        addValue(new VSPNameValue("ORaui", submitOrder.PriorAuthApprovedIndicator));
                        addValue(new VSPNameValue("ORaun", submitOrder.PriorAuthApprovedNum));
                        addValue(new VSPNameValue("Psig", submitOrder.PatientsSignature));
                        addValue(new VSPNameValue("Psdt", Utils.getDateInVSP(submitOrder.PDate).ToString()));
                        addValue(new VSPNameValue("Isig", submitOrder.InsuredPersonSignature));
                        addValue(new VSPNameValue("Isdt", Utils.getDateInVSP(submitOrder.IDateOfSignature).ToString()));
                        addValue(new VSPNameValue("DGc1", submitOrder.PrimaryDiagnosis));
                        addValue(new VSPNameValue("DGc2", submitOrder.SecondaryDiagnosis));
                        addValue(new VSPNameValue("DGc3", submitOrder.TertiaryDiagnosis));
                        addValue(new VSPNameValue("DGc4", submitOrder.QuaternaryDiagnosis));
                        addValue(new VSPNameValue("ORpc", submitOrder.TotalCharges));
                        addValue(new VSPNameValue("ORppd", submitOrder.AmountPaid));

                        addValue(new VSPNameValue("ORlen", submitOrder.LensService));
            addValue(new VSPNameValue("ORwln", submitOrder.WhichLens));
            addValue(new VSPNameValue("ORfrm", submitOrder.FrameService));
                        addValue(new VSPNameValue("ORucl", submitOrder.UsualCustomaryFeeLens));
                        addValue(new VSPNameValue("ORucm", submitOrder.UsualCustomaryFeeMaterialsLF));
                        // Lid is added before the check below, so the lab id is sent whether or
                        // not the extra pairs follow it.
                        addValue(new VSPNameValue("Lid", submitOrder.LabIDNumber));
            // Both conditions must hold: LabIDNumber must be in labidValues and LensService must
            // equal "Y" exactly, case included; a null LensService makes "Y".Equals false. For
            // example, LabIDNumber "0557" with LensService "Y" adds ORsli=Y and ORuli=N, while the
            // same lab with LensService "N", or any other lab, adds neither.
            if (labidValues.Contains(submitOrder.LabIDNumber) && "Y".Equals(submitOrder.LensService))
            {
                // These constant pairs land right after Lid and before the lens fields, which
                // fixes their position in the request.
                addValue(new VSPNameValue("ORsli", "Y"));
                addValue(new VSPNameValue("ORuli", "N"));
            }
            addValue(new VSPNameValue("ORrvt", submitOrder.Lens.RightVisionType));
            addValue(new VSPNameValue("ORlvt", submitOrder.Lens.LeftVisionType));
            addValue(new VSPNameValue("ORrmt", submitOrder.Lens.LensMaterialOrrmt));
            addValue(new VSPNameValue("ORlmt", submitOrder.Lens.LensMaterialORlmt));
            addValue(new VSPNameValue("ORrls", submitOrder.Lens.LensStyleORrls));
            addValue(new VSPNameValue("ORlls", submitOrder.Lens.LensStyleORlls));
            addValue(new VSPNameValue("ORrln", submitOrder.Lens.LensStyleNotListedORrln));
            addValue(new VSPNameValue("ORlln", submitOrder.Lens.LensStyleNotListedORlln));
            addValue(new VSPNameValue("ORlb", submitOrder.Lens.BaseCurveLeft));
            addValue(new VSPNameValue("ORrb", submitOrder.Lens.BaseCurveRight));
            addValue(new VSPNameValue("ORlbc", submitOrder.Lens.BevelLeft));
            addValue(new VSPNameValue("ORlbn", submitOrder.Lens.BevelNoteLeft));
            addValue(new VSPNameValue("ORrbc", submitOrder.Lens.BevelRight));
            addValue(new VSPNameValue("ORrbn", submitOrder.Lens.BevelNoteRight));
            // Each lens option adds its own ORlod, ORlot, ORrod and ORrot group, so with two
            // options those names appear twice, in option order. Blank parts of an option are
            // skipped, so a group may hold fewer than four pairs. An empty LensOptions adds
            // nothing.
            foreach (LensOptionInfo lensOption in submitOrder.Lens.LensOptions)
            {
                addValue(new VSPNameValue("ORlod", lensOption.OptionLeft));
                addValue(new VSPNameValue("ORlot", lensOption.OptionNoteLeft));
                addValue(new VSPNameValue("ORrod", lensOption.OptionRight));
                addValue(new VSPNameValue("ORrot", lensOption.OptionNoteRight));
            }
            addValue(new VSPNameValue("ORleo", submitOrder.Lens.EdgeLeft));
            addValue(new VSPNameValue("ORled", submitOrder.Lens.EdgeNoteLeft));
            addValue(new VSPNameValue("ORreo", submitOrder.Lens.EdgeRight));
            addValue(new VSPNameValue("ORred", submitOrder.Lens.EdgeNoteRight));
            addValue(new VSPNameValue("ORltc", submitOrder.Lens.TintColorLeft));
            addValue(new VSPNameValue("ORltn", submitOrder.Lens.TintColorNoteLeft));
            addValue(new VSPNameValue("ORrtc", submitOrder.Lens.TintColorRight));
            addValue(new VSPNameValue("ORrtn", submitOrder.Lens.TintColorNoteRight));
            addValue(new VSPNameValue("ORltl", submitOrder.Lens.TintLevelLeft));
            addValue(new VSPNameValue("ORrtl", submitOrder.Lens.TintLevelRight));
            addValue(new VSPNameValue("ORltp", submitOrder.Lens.TintPercentLeft));
            addValue(new VSPNameValue("ORrtp", submitOrder.Lens.TintPercentRight));
            addValue(new VSPNameValue("ORlte", submitOrder.Lens.TintTypeLeft));
            addValue(new VSPNameValue("ORrte", submitOrder.Lens.TintTypeRight));
            addValue(new VSPNameValue("ORWrA", submitOrder.Lens.FrameWrap));
            addValue(new VSPNameValue("ORPnT", submitOrder.Lens.PantoscopicTilt));
            addValue(new VSPNameValue("ORVtx", submitOrder.Lens.Vertex));

            // Prescription fields come from the nested Prescription object, which must be
            // non-null; each value is added as given, one pair per eye and measure.
            addValue(new VSPNameValue("ORrs", submitOrder.Prescription.RightSphere));
            addValue(new VSPNameValue("ORls", submitOrder.Prescription.LeftSphere));
            addValue(new VSPNameValue("ORla", submitOrder.Prescription.AxisLeft));
            addValue(new VSPNameValue("ORra", submitOrder.Prescription.AxisRight));
            addValue(new VSPNameValue("ORlcy", submitOrder.Prescription.CylinderLeft));
            addValue(new VSPNameValue("ORrcy", submitOrder.Prescription.CylinderRight));
            addValue(new VSPNameValue("ORpme", submitOrder.Prescription.PdType));
            addValue(new VSPNameValue("ORbds", submitOrder.Prescription.PDBinocularDistant));
            addValue(new VSPNameValue("ORbnr", submitOrder.Prescription.PDBinocularNear));
            addValue(new VSPNameValue("ORrad", submitOrder.Prescription.AddRight));
            addValue(new VSPNameValue("ORlad", submitOrder.Prescription.AddLeft));
            addValue(new VSPNameValue("ORsmt", submitOrder.Prescription.SegmentHeight));
            addValue(new VSPNameValue("ORrsh", submitOrder.Prescription.SegmentRight));
            addValue(new VSPNameValue("ORlsh", submitOrder.Prescription.SegmentLeft));
            addValue(new VSPNameValue("ORlh", submitOrder.Prescription.HorizontalPrismLeft));
            addValue(new VSPNameValue("ORlhd", submitOrder.Prescription.HorizontalPrismDirectionLeft));
            addValue(new VSPNameValue("ORrh", submitOrder.Prescription.HorizontalPrismRight));
            addValue(new VSPNameValue("ORrhd", submitOrder.Prescription.HorizontalPrismDirectionRight));
            addValue(new VSPNameValue("ORomt", submitOrder.Prescription.OpticalCenterHeight));
            addValue(new VSPNameValue("ORlo", submitOrder.Prescription.OpticalCenterLeft));
            addValue(new VSPNameValue("ORro", submitOrder.Prescription.OpticalCenterRight));
            addValue(new VSPNameValue("ORldt", submitOrder.Prescription.PDMonocularDistantLeft));
            addValue(new VSPNameValue("ORrdt", submitOrder.Prescription.PDMonocularDistantRight));
            addValue(new VSPNameValue("ORlnr", submitOrder.Prescription.PDMonocularNearLeft));
            addValue(new VSPNameValue("ORrnr", submitOrder.Prescription.PDMonocularNearRight));
            addValue(new VSPNameValue("ORltd", submitOrder.Prescription.ThicknessCodeLeft));
            addValue(new VSPNameValue("ORrtd", submitOrder.Prescription.ThicknessCodeRight));
            addValue(new VSPNameValue("ORltv", submitOrder.Prescription.ThicknessValueLeft));
            addValue(new VSPNameValue("ORrtv", submitOrder.Prescription.ThicknessValueRight));
            addValue(new VSPNameValue("ORlv", submitOrder.Prescription.VerticalPrismLeft));
            addValue(new VSPNameValue("ORlvd", submitOrder.Prescription.VerticalPrismDirectionLeft));
            addValue(new VSPNameValue("ORrv", submitOrder.Prescription.VerticalPrismRight));
            addValue(new VSPNameValue("ORrvd", submitOrder.Prescription.VerticalPrismDirectionRight));

            // Frame fields come from the nested Frame object, which must be non-null; ORucf below
            // is read from the order itself, not from Frame.
            addValue(new VSPNameValue("ORfsc", submitOrder.Frame.FrameSource));
            addValue(new VSPNameValue("ORli", submitOrder.Frame.LabSpecialInstructions));
            addValue(new VSPNameValue("ORfty", submitOrder.Frame.FrameType));
            addValue(new VSPNameValue("OReye", submitOrder.Frame.FrameEyeSize));
            addValue(new VSPNameValue("ORdbl", submitOrder.Frame.DistanceBetweenLenses));
            addValue(new VSPNameValue("ORfmf", submitOrder.Frame.FrameManufacturer));
            addValue(new VSPNameValue("ORfnm", submitOrder.Frame.FrameName));
            addValue(new VSPNameValue("ORfco", submitOrder.Frame.FrameColor));
            addValue(new VSPNameValue("ORfcl", submitOrder.Frame.FrameCollection));
            addValue(new VSPNameValue("ORfwh", submitOrder.Frame.FrameWholesaleCost));
            addValue(new VSPNameValue("ORftm", submitOrder.Frame.FrameTempleMeasurement));
            addValue(new VSPNameValue("ORbb", submitOrder.Frame.BMeasurement));
            addValue(new VSPNameValue("ORbxc", submitOrder.Frame.CMeasurement));
            addValue(new VSPNameValue("ORbed", submitOrder.Frame.EDMeasurement));
            addValue(new VSPNameValue("ORfrt", submitOrder.Frame.FrameRetailCost));
            addValue(new VSPNameValue("ORfsh", submitOrder.Frame.FrameShape));

            addValue(new VSPNameValue("ORucf", submitOrder.UsualCustomaryFeeFrame));

        }

        /// <summary>
        /// Builds and sends a SUBMIT-ORDER request: the header pairs, then the full order from
        /// buildOrder, then procedure lines from calculatedOrderInfo. It wraps the returned pairs
        /// in SubmitOrderClaim. calculatedOrderInfo and its ProcedureServices must be non-null; an
        /// empty ProcedureServices list sends the order with no procedure lines.
        /// </summary>
        public SubmitOrderClaim getSubmitVSPClaim(VSPOrderProperties submitOrder, string officeId, string officePhone, CalculateOrderInfoForVSP calculatedOrderInfo)
        {
            // Replaces any list left by an earlier call on this instance, so only this request's
            // pairs are sent.
            values = new List<VSPNameValue>();
            // Template handed to getResponse along with the pairs: names separated by "|", each
            // followed by "=?". The calculate and status requests pass their own, different sets
            // of names.
            string valueToCompare = "|ORid=?|ORtyp=?|ORs=?|DSpl=?|PSpl=?|Eld=?|Eid=?|Fid=?|Fnm=?";
            RequestMessage reqMessage = new RequestMessage();
            // Header pairs go first, ahead of the order fields; they also pass through addValue,
            // so a null or empty officeId or officePhone is left out.
            addValue(new VSPNameValue("Oid", officeId));
            addValue(new VSPNameValue("Rt", "SUBMIT-ORDER"));
            addValue(new VSPNameValue("Oph", officePhone));
            // Must come after the header pairs, because buildOrder appends to the same list.
            buildOrder(submitOrder);

            // Procedure lines follow every order field. Each service repeats the same names, so a
            // claim with three services carries three HCcpt pairs, three HCcha pairs and so on,
            // grouped by service in list order.
            foreach (ProcedureService ps in calculatedOrderInfo.ProcedureServices)
            {
                addValue(new VSPNameValue("HCcpt", ps.ProSerCPT));
                // Both service dates use the same date helper as the order dates.
                addValue(new VSPNameValue("HCsdf", Utils.getDateInVSP(ps.ServiceFromDate).ToString()));
                addValue(new VSPNameValue("HCsdt", Utils.getDateInVSP(ps.ServiceToDate).ToString()));
                addValue(new VSPNameValue("HCpos", ps.POS));
                addValue(new VSPNameValue("HCcpm", ps.CPTModifier));
                addValue(new VSPNameValue("DGpt1", ps.DGpt1));
                addValue(new VSPNameValue("DGpt2", ps.DGpt2));
                addValue(new VSPNameValue("DGpt3", ps.DGpt3));
                addValue(new VSPNameValue("DGpt4", ps.DGpt4));
                addValue(new VSPNameValue("HCcha", ps.Charges));
                addValue(new VSPNameValue("HCduv", ps.Units));
                addValue(new VSPNameValue("HCeps", ps.EPSDT));
                addValue(new VSPNameValue("HCemg", ps.EMG));
                // Added as a constant "N" for each service, so each group ends with HCccf even
                // when all its other fields are blank.
                addValue(new VSPNameValue("HCccf", "N"));
            }
            // The reply comes back as another pair list, which the result type reads.
            List<VSPNameValue> respValues = reqMessage.getResponse(values, valueToCompare);
            SubmitOrderClaim response = new SubmitOrderClaim(respValues);
            
            return response;
        }

        /// <summary>
        /// Sends a CALCULATE-ORDER request with the same header and order pairs as the submit
        /// request but without procedure lines, and wraps the reply in CalculateOrderInfoForVSP.
        /// getSubmitVSPClaim takes an object of that type and reads its ProcedureServices.
        /// </summary>
        public CalculateOrderInfoForVSP CalculateOrderInfo(VSPOrderProperties calculateOrder, string officeId, string officePhone)
        {
            // Fresh list for this request; pairs from an earlier call on the instance are
            // discarded.
            values = new List<VSPNameValue>();
            // Unlike the submit template, this one names HCcpt, HCduv and Lid and leaves out DSpl
            // and PSpl.
            string valueToCompare = "|ORid=?|ORtyp=?|ORs=?|HCcpt=?|HCduv=?|Lid=?|Eld=?|Eid=?|Fid=?|Fnm=?";
            RequestMessage reqMessage = new RequestMessage();
            addValue(new VSPNameValue("Oid", officeId));
            addValue(new VSPNameValue("Rt", "CALCULATE-ORDER"));
            addValue(new VSPNameValue("Oph", officePhone));
            // For the same order, these are the same pairs the submit request builds.
            buildOrder(calculateOrder);
            List<VSPNameValue> respValues = reqMessage.getResponse(values, valueToCompare);
            CalculateOrderInfoForVSP response = new CalculateOrderInfoForVSP(respValues);

            return response;
        }

        /// <summary>
        /// Queries the status of one order with a GET-MULTI-ORDER-STATUS request and maps the reply
        /// to VSPOrderStatus.
        /// </summary>
        public VSPOrderStatus getOrderStatus(string orderId, string orderType, string officeId)
        {
            values = new List<VSPNameValue>();
            // ORecd and OReds are the names VSPOrderStatus reads into its error code and error
            // text.
            string valuesToCompare = "|ORid=?|ORtyp=?|ORs=?|ORecd=?|OReds=?|Eid=?|Eld=?|Fid=?|Fnm=?";
            RequestMessage reqMessage = new RequestMessage();
            // These four pairs use values.Add directly rather than addValue, so a null or empty
            // officeId, orderId or orderType is still sent as a pair; no office phone is included.
            values.Add(new VSPNameValue("Oid", officeId));
            values.Add(new VSPNameValue("Rt", "GET-MULTI-ORDER-STATUS"));
            values.Add(new VSPNameValue("ORid", orderId));
            values.Add(new VSPNameValue("ORtyp", orderType));

            // VSPOrderStatus deals with null, empty and error replies itself, so the reply is
            // passed on without checks here.
            List<VSPNameValue> respValues = reqMessage.getResponse(values, valuesToCompare);
            return new VSPOrderStatus(respValues);
        }
    }
}
