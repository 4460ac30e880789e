/*
 * Specializes ccdWrapper_R21 for a summary document tagged with a ConformanceType. It adds more
 * blank sections, a patient language rule, and routing of medical record problems into admission
 * diagnosis, functional status, mental status or problem sections. Each constructor sets confType
 * once, and it is read only through ConfType; the constructor taking filterEmpid also stores that
 * value on the inherited field.
 */
using CCD_SDTC;
using NORMETO;
using static normeto.libs.NORMETOAdmin;
using static normeto.libs.NORMETOControl;
using VelteRix;
using normeto.opti.utilities;
using System;
using System.IO;
using static BRIBERO.Utilities;


namespace normeto.libs
{
    public class summaryOfEpisodeNoteCcd : ccdWrapper_R21
    {
        /// <summary>
        /// Set by every constructor; within this class it is only exposed through ConfType.
        /// </summary>
        private ConformanceType confType;
        public ConformanceType ConfType { get { return confType; } }

        public summaryOfEpisodeNoteCcd(ConformanceType confType, int acctid)
            : base(acctid)
        {
            this.confType = confType;
        }

        public summaryOfEpisodeNoteCcd(ConformanceType confType, int acctid, int? filterEmpid)
            : base(acctid)
        {
            this.confType = confType;
            // Stored on the inherited field; the other constructors leave it unset.
            this.filterEmpid = filterEmpid;
        }

        public summaryOfEpisodeNoteCcd(ConformanceType confType, int acctid, MedComp[] mcArr, Invoice[] invs, File[] files)
            : base(acctid, mcArr, invs, files)
        {
            this.confType = confType;
        }

        /// <summary>
        /// create the doc code
        /// </summary>
        /// <returns></returns>
        protected override CCD_SDTC.CE generateHeader_code()
        {
            // Returns the same code as ccdWrapper_R21's override.
            return createCodeE("34133-9", "2.16.840.1.113883.6.1", "LOINC", "Summarization of Episode Note");
        }

        /// <summary>
        /// Blanks nine sections: the six that ccdWrapper_R21 blanks, in a different order, plus
        /// mental status, reason for referral and instruction.
        /// </summary>
        protected override void createBlankSections()
        {
            ccdWrapper.allergySection aSec = sectionColl.getSection<allergySection>(null);
            aSec.createBlank();

            ccdWrapper.medicationSection medSec = sectionColl.getSection<medicationSection>(null);
            medSec.createBlank();

            ccdWrapper.problemSection probSec = sectionColl.getSection<problemSection>(null);
            probSec.createBlank();

            ccdWrapper.procedureSection procSec = sectionColl.getSection<procedureSection>(null);
            procSec.createBlank();

            ccdWrapper.vitalSignSection vitalSignSec = sectionColl.getSection<vitalSignSection>(null);
            vitalSignSec.createBlank();

            ccdWrapper.socialHistorySection socialHistSec = sectionColl.getSection<socialHistorySection>(null);
            socialHistSec.createBlank();

            ccdWrapper.mentalStatusSection mentalStatusSec = sectionColl.getSection<mentalStatusSection>(null);
            mentalStatusSec.createBlank();

            ccdWrapper.reasonForReferralSection reasonForReferralSec = sectionColl.getSection<reasonForReferralSection>(null);
            reasonForReferralSec.createBlank();

            ccdWrapper.instructionSection instructionSec = sectionColl.getSection<instructionSection>(null);
            instructionSec.createBlank();
        }

        /// <summary>
        /// Converts the item's three-letter code to two letters. The result is replaced by "en-us"
        /// when there is no item or code, or when the converted code is "eng" or "en"; any other
        /// converted code is kept.
        /// </summary>
        public override CCD_SDTC.CS createPatientLanguageCode(SelectableItem si)
        {
            CCD_SDTC.CS langCode = null;
            if (si != null && !string.IsNullOrEmpty(si.Code))
                langCode = createCodeS(SelectableItem.convert3LetterTo2LetterLanguageCode(si.Code));
            //if the converted code has an error, will be used "eng" instead of "en"
            if (!((langCode != null) && (!object.Equals(langCode.code, "eng"))) || (langCode.code == "en"))
                langCode = createCodeS("en-us");

            return langCode;
        }

        /// <summary>
        /// Adds the provided medrec problem to the provided CCD Sections if it should be added as data
        /// </summary>
        /// <param name="mrp">Med Rec Problem</param>
        /// <param name="admissionDiagSect"></param>
        /// <param name="probSect"></param>
        /// <param name="functStatusSect"></param>
        /// <param name="mentalStatusSect"></param>
        protected override void addMedRecProblemToSections(MedRecProblem mrp,
            ref ccdWrapper.admissionDiagnosisSection admissionDiagSect, ref ccdWrapper.problemSection probSect, ref ccdWrapper.functionalStatusSection functStatusSect, ref ccdWrapper.mentalStatusSection mentalStatusSect,
            MedComp mcArr, Company comp, NORMETOLocation loc, DateTime authoredDate, int providerEmpid, int providerLocid)
        {
            //This shouldn't happen, should be pre-processed for an account
            if (!shouldAddProblem(mrp))
                return;

            // A problem is placed only when its medRecDate equals the MedComp's start time; all
            // other problems are dropped. medRecDate must have a value because .Value is read.
            if (mcArr.startDateTime.Equals(mrp.medRecDate.Value))
            {
                // The type code picks the section. The first code goes to admission diagnoses, and
                // it is the same code createCCDEncounter puts on its diagnosis observation. The
                // next two go to functional and mental status, and any other or missing type goes
                // to the problem section.
                if (mrp.type != null && mrp.type.Code != null && mrp.type.Code.Equals("282291009"))
                {
                    admissionDiagSect.addDiagnosis(comp, loc, mrp.type, mrp.code, mcArr.startDateTime.Value, mrp.startDate, mrp.endDate);
                }
                else if (mrp.type != null && mrp.type.Code != null && mrp.type.Code.Equals("248536006"))
                {
                    functStatusSect.addFunctionalStatus(mrp.type, mrp.status, mcArr.startDateTime.Value, mrp.code, null, mrp.startDate, mrp.endDate);
                }
                else if (mrp.type != null && mrp.type.Code != null && mrp.type.Code.Equals("373930000"))
                {
                    mentalStatusSect.addMentalStatus(mrp.type, mrp.status, mcArr.startDateTime.Value, mrp.code, null, mrp.startDate, mrp.endDate);
                }
                else
                {
                    probSect.addProblem(mrp, mrp.type, mrp.status, mcArr.startDateTime.Value, mrp.code, null, mrp.startDate, mrp.endDate, authoredDate, providerEmpid, providerLocid);
                }
            }
        }

        public enum ConformanceType
        {
            None,
            MU3
        }
    }
}
