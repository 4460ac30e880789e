/*
 * Adds plan of treatment entries: requested procedures, intended medication administrations,
 * requested acts and observations, and intended encounters for referrals and future appointments.
 * Every add method builds its objects, hands a list of new entries to initSection with the last
 * flag false, and raises entryCount. The action, observation, referral and appointment paths go
 * through the typed addPlanOfCare overloads into addPlanOfCare2Section, which wraps one object in
 * one entry. The static create helpers only fill in fixed header fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Xml.Schema;


using CCD_SDTC;

using static normeto.libs.NORMETOAdmin;

using normeto.opti.utilities;

namespace normeto.libs
{
    public partial class ccdWrapper : Wrapper
    {     
		#region planOfTreatmentSection

        public partial class planOfTreatmentSection : ccdSection
        {
            /// <summary>
            /// Builds one requested (RQO) procedure entry with a fresh id and active status. Its
            /// effective time comes from the record's dateTime.
            /// </summary>
            public void addPlanProcedure(MedRecPlanProcedure mrpProcedure)
            {               
                List<POCD_MT000040Entry> entries = null;						
				POCD_MT000040Entry entry = new POCD_MT000040Entry();
				ValneVo.Add(ref entries, entry);

				POCD_MT000040Procedure procedure = new POCD_MT000040Procedure();
				entry.Item = procedure;

				procedure.moodCode = x_DocumentProcedureMood.RQO;
				procedure.classCode = "PROC";

				List<II> templateIds = null;
				ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.4.41"));
				procedure.templateId = ValneVo.ToArray(templateIds);
				procedure.id = new II[] { createUniqueId() };

                if (mrpProcedure != null && mrpProcedure.Procedure != null && !String.IsNullOrEmpty(mrpProcedure.Procedure.Text))
                {
                    procedure.text = new ED();
                    procedure.text.Text = new string[1];
                    procedure.text.Text[0] = mrpProcedure.Procedure.Text;
                }

                // This runs after the Procedure.Text block, so when both are present the narrative
                // replaces the procedure text.
                if (mrpProcedure != null && !String.IsNullOrEmpty(mrpProcedure.narrative))
                {
                    procedure.text = new ED();
                    procedure.text.Text = new string[1];
                    procedure.text.Text[0] = mrpProcedure.narrative;
                }
					
                // A code is set only when the procedure has one. The coding system value is passed
                // both as the system and as the system name.
                if (mrpProcedure.Procedure != null && !String.IsNullOrEmpty(mrpProcedure.Procedure.Code))
                    procedure.code = createCode(mrpProcedure.Procedure.Code, mrpProcedure.Procedure.CodingSystem, mrpProcedure.Procedure.CodingSystem, mrpProcedure.Procedure.Text);

                procedure.statusCode = createCodeS("active");

                procedure.effectiveTime = convertDateTime(mrpProcedure.dateTime);

                initSection(entries, null, null, false);

                // The count goes up after the entry has been handed to initSection.
                entryCount++;

            }
            /// <summary>
            /// Produces one intended (INT) substance administration entry for each direction of the
            /// MedicationOrder inside the plan's basic order. authoredDate and the provider ids are
            /// passed through to createCCDMedication.
            /// </summary>
            public void addPlanSubstanceAdministration(MedRecPlanMedication mrpMedication, DateTime authoredDate, Int32 providerEmpid, Int32 providerLocid)
            {
                List<POCD_MT000040Entry> entries = null;

                if (mrpMedication != null)
                {
                    if (mrpMedication.basicOrder != null)
                    {
                        #region MedicationLoop

                        BasicOrder bo = mrpMedication.basicOrder;

                        // Other item types build no entries, but entryCount is still raised and
                        // initSection is still called.
                        if (bo.Item != null && bo.Item is MedicationOrder)
                        {
                            MedicationOrder med = (MedicationOrder)bo.Item;


                            string rxnCode = null;
                            string brandname = null;
                            string substanceAmount = null;
                            string substanceUnits = null;

                            // Without a strength, the amount and units become empty strings;
                            // without a drug, the code, brand name and strength all stay null.
                            if (med.Drug != null)
                            {
                                Medication drug = med.Drug;

                                rxnCode = drug.RxCode;
                                brandname = drug.ToString(Medication.DisplayText.BrandFirst);
                                Amount strength = drug.Strength;
                                substanceAmount = strength != null ? strength.Value.ToString() : "";
                                substanceUnits = strength != null ? strength.Units : "";
                            }

                            List<POCD_MT000040Act> extraInstructions = new List<POCD_MT000040Act>();

                            // A non-empty drug free text becomes one fill-instruction act. The
                            // same extraInstructions list is passed to every direction's
                            // medication.
                            if (med.Drug != null)
                            {
                                Medication drug = med.Drug;

                                string freeText = drug.FreeText;

                                if (!String.IsNullOrEmpty(freeText))
                                {
                                    POCD_MT000040Act act = createCCDMedFillIntructions(freeText);
                                    extraInstructions.Add(act);
                                }
                            }                                   

                            // This changes the caller's order: a null Directions becomes an empty
                            // list, and an empty list gets one blank SIG. An order with no
                            // directions therefore still yields one entry.
                            if (med.Directions == null)
                                med.Directions = new List<MedOrderSIG>();

                            if (med.Directions.Count < 1)
                                med.Directions.Add(MedOrderSIG.createBlank());

                            foreach (MedOrderSIG direction in med.Directions)
                            {
                                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                                ValneVo.Add(ref entries, entry);

                                CE routeCode = null;

                                // Route2 is looked up by code in the sorted route list and takes
                                // priority over Route. If Route2 is set but not found, routeCode
                                // stays null and Route is never consulted.
                                if (!String.IsNullOrEmpty(direction.Route2))
                                {                                            
                                    SelectableItem routeCodeItem = ValneVo.SearchList_GetFirstMatching(new SelectableItem(direction.Route2,(String) null), SelectableItem.getRouteOfAdministrationNcitCodeSortedList(), SelectableItem.CompareCode());
                                    if (routeCodeItem != null)
                                        routeCode = createCodeE(routeCodeItem.Code, routeCodeItem.CodingSystem, String.Empty, routeCodeItem.Text);
                                }
                                else if (!String.IsNullOrEmpty(direction.Route))
                                {
                                    // The raw Route text is used as the code unless it is found in
                                    // medroutesccd, in which case that list item replaces it.
                                    routeCode = createCodeE(direction.Route, String.Empty, String.Empty, String.Empty);                                            

                                    int i = SelectableObject.getIndex(SelectableItem.medroutesccd, direction.Route);
                                    if (i > -1)
                                        routeCode = createCodeE(SelectableItem.medroutesccd[i]);                                            
                                }

                                IVL_PQ doseQuantity = null;

                                // A missing periodic amount gives a quantity of "0" with empty
                                // units.
                                if (direction.PeriodicAmount != null)
                                    doseQuantity = parentCcdWrap.createCCDquantity(direction.PeriodicAmount.Value.ToString(), direction.PeriodicAmount.Units);
                                else
                                    doseQuantity = parentCcdWrap.createCCDquantity("0", "");


                                // The interval starts at the order date. For example, a ten-day
                                // duration ends it ten days later, while a duration with no time
                                // span leaves the end null.
                                TimePeriod tp = direction.Duration;
                                if (tp == null)
                                    tp = new TimePeriod();

                                TimeSpan? ts = tp.getTimeSpan();
                                DateTime? dtE = null;
                                if (ts != null)
                                    dtE = new DateTime?(bo.Date.Add(ts.Value));

                                IVL_TS timeInterval = createTimeIntervalWithDateTime(new DateTime?(bo.Date), dtE);

                                SXCM_TS frequency = createCCDMedicationFrequency(direction.Rate);

                                IVL_PQ strength = parentCcdWrap.createCCDquantity(substanceAmount, substanceUnits);
                                POCD_MT000040ManufacturedProduct drug2 = parentCcdWrap.createCCDdrug(createCodeE(rxnCode, "2.16.840.1.113883.6.88", "RxNorm", brandname), brandname, (string)null, (int?)null);
                                // Any originalText that createCCDdrug put on the material's code
                                // is removed.
                                if (drug2.Item != null && drug2.Item is POCD_MT000040Material)
                                {
                                    POCD_MT000040Material mat = (POCD_MT000040Material)drug2.Item;
                                    if (mat.code != null)
                                        mat.code.originalText = null;
                                }

                                POCD_MT000040SubstanceAdministration medication = createCCDMedication(null, frequency, timeInterval, routeCode, strength, doseQuantity, drug2, extraInstructions, direction, null, authoredDate, providerEmpid, providerLocid);

                                entry.Item = medication;

                                // The template id, id, mood and class are set on the returned
                                // object after createCCDMedication has built it.
                                List<II> templateIds = null;
                                ValneVo.Add(ref templateIds, createIdentifier("2.16.840.1.113883.10.20.22.4.42"));
                                medication.templateId = ValneVo.ToArray(templateIds);

                                medication.id = new II[] { createUniqueId() };

                                medication.moodCode = x_DocumentSubstanceMood.INT;

                                medication.classCode = "SBADM";

                                // The plan-level instructions become the text of every direction's
                                // entry.
                                if (!String.IsNullOrEmpty(mrpMedication.instructions))
                                {
                                    ED instruction = new ED();
                                    instruction.Text = new string[1];
                                    instruction.Text[0] = mrpMedication.instructions;
                                    medication.text = instruction;
                                }

                                medication.statusCode = createStatusCode(entryStatus.Active);



                                entry.Item = medication;

                            }
                        }
                        #endregion
                    }
                }

                // The count goes up once per call, whatever the number of directions. Two
                // directions give two entries but add one to entryCount, and a call with no
                // medication still adds one.
                entryCount++;

                // entries is still null here when nothing was built.
                initSection(entries, null, null, false);
            }
            /// <summary>
            /// Adds one requested act whose interval starts and ends at the same time, using
            /// plannedAction as its code. A null plannedAction adds nothing.
            /// </summary>
            public void addPlanAction(DateTime time, SelectableItem plannedAction)
            {
                try
                {
                    if (plannedAction == null)
                        return;

                    IVL_TS timems = createTimeIntervalWithDateTime(time, time);   

                    CD code = createCode(plannedAction);
                    // When the item has no code, the code value is set to null instead of whatever
                    // createCode produced.
                    if (String.IsNullOrEmpty(plannedAction.Code))
                        code.code = null;

                    addPlanOfCare(createCCDPlanAct(timems, code));

                    entryCount++;
                }
                catch (Exception ex)
                {

                }
            }
            /// <summary>
            /// Same as addPlanAction but adds a requested observation, and it keeps the code
            /// exactly as createCode builds it.
            /// </summary>
            public void addPlanObservation(DateTime time, SelectableItem plannedAction)
            {
                try
                {
                    if (plannedAction == null)
                        return;

                    IVL_TS timems = createTimeIntervalWithDateTime(time, time);

                    CD code = createCode(plannedAction);

                    addPlanOfCare(createCCDPlanObservation(timems, code));

                    entryCount++;
                }
                catch (Exception ex)
                {

                }
            }
            /// <summary>
            /// The text reads "Referral to &lt;name&gt; for &lt;forWhat&gt;", and the effective
            /// time is the given time. A null provider or name throws inside the try, so no entry
            /// is added.
            /// </summary>
            public void addPlanReferral(DateTime time, InsProvider reffered2, string forWhat)
            {
                try
                {
                    StringBuilder sbReferral = new StringBuilder();
                    sbReferral.Append("Referral to ").Append(reffered2.Name.ToString());
                    sbReferral.Append(" for ").Append(forWhat);

                    POCD_MT000040Encounter plan = createCCDPlanEncounter(sbReferral.ToString());
                    plan.effectiveTime = convertDateTime((DateTime?)time);

                    addPlanOfCare(plan);

                    entryCount++;
                }
                catch (Exception ex)
                {

                }
            }
            /// <summary>
            /// Not wrapped in a try, so a failure in the employee lookup reaches the caller.
            /// </summary>
            public void addPlanFutureAppt(Schedule sched)
            {
                if (sched == null)
                    return;

                StringBuilder sbAppt = new StringBuilder();
                sbAppt.Append("Appointment with ").Append(Admin.getEmployee(sched.empid).getProName());
                // The date and time parts are added only when present and follow the current
                // culture's short formats.
                if (sched.date != null)
                    sbAppt.Append(" on ").Append(sched.date.Value.ToShortDateString());
                if (sched.time != null)
                    sbAppt.Append(" at ").Append(sched.time.Value.ToShortTimeString());

                POCD_MT000040Encounter plan = createCCDPlanEncounter(sbAppt.ToString());
                // The effective time is today, not the appointment's date.
                plan.effectiveTime = convertDateTime((DateTime?)DateTime.Today);

                addPlanOfCare(plan);

                entryCount++;
            }
            /// <summary>
            /// These overloads limit which object types can be added as plans; they all forward to
            /// addPlanOfCare2Section.
            /// </summary>
            private void addPlanOfCare(POCD_MT000040Observation plan)
            {
                addPlanOfCare2Section(plan);
            }
            private void addPlanOfCare(POCD_MT000040SubstanceAdministration plan)
            {
                addPlanOfCare2Section(plan);
            }
            private void addPlanOfCare(POCD_MT000040Procedure plan)
            {
                addPlanOfCare2Section(plan);
            }
            private void addPlanOfCare(POCD_MT000040Act plan)
            {
                addPlanOfCare2Section(plan);
            }
            private void addPlanOfCare(POCD_MT000040Encounter plan)
            {
                addPlanOfCare2Section(plan);
            }
            /// <summary>
            /// A null plan adds nothing. Otherwise the plan becomes the Item of a single new entry,
            /// which is passed alone to initSection.
            /// </summary>
            private void addPlanOfCare2Section(object plan)
            {
                if (plan == null)
                    return;

                List<POCD_MT000040Entry> entries = new List<POCD_MT000040Entry>();

                POCD_MT000040Entry entry = new POCD_MT000040Entry();
                entry.Item = plan;

                entries.Add(entry);

                initSection(entries, null, null, false);
            }
            /// <summary>
            /// Builds a requested act with status "new" and the supplied interval and code. It
            /// shares its template id with createCCDPlanObservation.
            /// </summary>
            private static POCD_MT000040Act createCCDPlanAct(IVL_TS time, CD code)
            {

                POCD_MT000040Act plan = new POCD_MT000040Act();

                plan.statusCode = createCodeS("new");
                plan.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.39", String.Empty) };
                plan.id = new II[] { createUniqueId() };
                plan.moodCode = x_DocumentActMood.RQO;
                plan.classCode = x_ActClassDocumentEntryAct.ACT;
                plan.effectiveTime = time;
                plan.code = code;

                return plan;
            }
            /// <summary>
            /// Builds an intended (INT) encounter that carries only text. Callers set its effective
            /// time afterwards.
            /// </summary>
            private static POCD_MT000040Encounter createCCDPlanEncounter(string text)
            {

                POCD_MT000040Encounter plan = new POCD_MT000040Encounter();
                plan.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.40", String.Empty) };
                plan.id = new II[] { createUniqueId() };
                plan.moodCode = x_DocumentEncounterMood.INT;
                plan.classCode = "ENC";
                plan.text = createCCDText(string.Empty, text);

                return plan;
            }
            /// <summary>
            /// Builds a requested observation with status "new", using the supplied interval and
            /// code.
            /// </summary>
            private static POCD_MT000040Observation createCCDPlanObservation(IVL_TS time, CD code)
            {

                POCD_MT000040Observation plan = new POCD_MT000040Observation();
                plan.effectiveTime = time;
                plan.statusCode = createCodeS("new");
                plan.templateId = new II[] { createIdentifier("2.16.840.1.113883.10.20.22.4.39", String.Empty) };
                plan.id = new II[] { createUniqueId() };
                plan.moodCode = x_ActMoodDocumentObservation.RQO;
                plan.classCode = "OBS";
                plan.code = code;

                return plan;
            }
        }
        #endregion planOfTreatmentSection
    }
}
