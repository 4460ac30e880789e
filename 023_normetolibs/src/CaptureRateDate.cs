/*
 * Tallies one patient's capture-rate figures for a report period by walking that patient's records
 * and updating a CaptureRateStats. The constructor that takes a type and a range creates the
 * child-period list and the stats object. The DateList and StatsProp properties present the base
 * class's RecordPeriod list and Stats field under the derived types. calculateStats receives the
 * owner, the stat type info and the period's records. It sorts each record by its payload type
 * into counts, text lists and per-employee values, then records whether the patient is new or
 * prior.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CaptureRateDate : RecordPeriod
    {
        public CaptureRateDate(DateTime? startDT)
            : base(startDT)
        {
        }
        /// <summary>
        /// Only this constructor creates DateList and StatsProp here; the overload taking just
        /// startDT sets neither and leaves them to the base constructor.
        /// </summary>
        public CaptureRateDate(RecordPeriod.Type type, DateTime? startDT, DateTime? endDT)
            : base(type, startDT, endDT)
        {
            this.DateList = new List<CaptureRateDate>();
            this.StatsProp = new CaptureRateStats();
        }

        // PROPERTIES
        public new List<CaptureRateDate> DateList
        {
            // Each get builds a fresh list from the stored RecordPeriod list, so adding to or
            // removing from the returned list does not change the period; assign a list back
            // through the setter to change it.
            get
            {
                IEnumerable<CaptureRateDate> castEnum =
                    ValneVo.CastListToDerivedIEnum<RecordPeriod, CaptureRateDate>(this.dateList);

                return new List<CaptureRateDate>(castEnum);
            }
            set
            {
                // The setter likewise copies the given items into a new RecordPeriod list, so
                // later changes to the caller's list are not seen by the period.
                IEnumerable<RecordPeriod> castEnum =
                    ValneVo.CastListToBaseIEnum<CaptureRateDate, RecordPeriod>(value);

                this.dateList = new List<RecordPeriod>(castEnum);
            }
        }
        public new CaptureRateStats StatsProp
        {
            // The cast assumes the base stats field holds a CaptureRateStats, as the typed
            // constructor sets it; any other Stats subtype makes the getter throw
            // InvalidCastException.
            get { return (CaptureRateStats)stats; }
            set { stats = value; }
        }

        // METHODS
        protected sealed override void calculateStats(Stats.Owner statsOwner, Stats.StatTypeInfo statTypeInfo, int? locid,
            List<Record> recList)
        {
            // The name is set before the empty check, so an owner with no records still gets a
            // named row.
            this.StatsProp.patientName = statsOwner.name;

            // With no records the method stops here, so neither counts nor the new/prior entry are
            // added.
            if (!ValneVo.NotNullOrEmpty(recList))
                return;

            List<Record> subRecList = new List<Record>();

            foreach (Record rec in recList)
            {
                if (rec.obj == null)
                    continue;

                if (!(rec.obj is Schedule))
                    continue;

                subRecList.Add(rec);
            }

            // These flags span the whole record list and are read once after the loop;
            // isPriorPatient turns true if any transaction carries a with-previous-exam category.
            bool isPriorPatient = false;
            bool walkIn = true;
            bool exam = true;
            // The type tests form a first-match chain, so each record's payload is handled under
            // only the first type it matches.
            foreach (Record rec in recList)
            {
                if (rec.obj == null)
                    continue;

                if (rec.obj is FramePageData)
                {
                    FramePageData page = (FramePageData)rec.obj;
                    // Each frame order record, like each contact lens order record below, adds one
                    // to its count whatever its content.
                    this.StatsProp.frameOrderCount += 1;

                    walkIn = true;
                }
                else if (rec.obj is ContactOrder)
                {
                    ContactOrder order = (ContactOrder)rec.obj;
                    this.StatsProp.clOrderCount += 1;

                    walkIn = true;
                }
                else if (rec.obj is TransIns)
                {
                    TransIns transIns = (TransIns)rec.obj;

                    // When the records come from CaptureRateRep_Task.run, ins is already attached
                    // there and TransIns entries whose insurance lookup failed have been dropped.
                    ValneVo.AddValue<string>(ref this.StatsProp.insurance, transIns.ins.Name);
                }
                else if (rec.obj is Schedule)
                {
                    Schedule schedule = (Schedule)rec.obj;

                    // Schedule, invoice and medical record notes all go into the same notes list,
                    // in record order.
                    ValneVo.AddValue<string>(ref this.StatsProp.notes, schedule.notes);
                }
                else if (rec.obj is Invoice)
                {
                    Invoice invoice = (Invoice)rec.obj;

                    ValneVo.AddValue<string>(ref this.StatsProp.notes, invoice.getNotes());
                }
                else if (rec.obj is MedComp)
                {
                    MedComp medComp = (MedComp)rec.obj;

                    string test = MedComp.getValue(medComp.xml, 0);

                    // Only the Notes field (FID_NOTES) of the medical record goes into Notes.
                    ValneVo.AddValue<string>(ref this.StatsProp.notes, medComp.getValue(MedComp.FID_NOTES));
                }
                else if (rec.obj is Trans)
                {
                    Trans trans = (Trans)rec.obj;

                    // Transactions without a bill code, returns and voids add nothing to any count
                    // or employee tally.
                    if (String.IsNullOrEmpty(trans.bc) ||
                        trans.isReturn() ||
                        trans.isVoid())
                        continue;

                    // Categories come from the bill code's mapping in statTypeInfo; a code mapped
                    // to no category is skipped entirely, including the employee tally below.
                    List<Default.DefaultCategories> defCatList = Stats.StatTypeInfo.getCategoriesForBillCode
                        (
                        statTypeInfo,
                        trans.bc
                        );

                    if (!ValneVo.NotNullOrEmpty<Default.DefaultCategories>(defCatList))
                        continue;

                    // The three exam checks are independent: for a code mapped to both SpecExams
                    // and ClExams, specExamCount and clExamCount each gain 1 and specClExamCount
                    // gains 1 once, not 2.
                    if (defCatList.Contains(Default.DefaultCategories.SpecExams))
                    {
                        this.StatsProp.specExamCount += 1;

                        exam = true;
                    }
                    if (defCatList.Contains(Default.DefaultCategories.ClExams))
                    {
                        this.StatsProp.clExamCount += 1;
                        exam = true;
                    }
                    if (defCatList.Contains(Default.DefaultCategories.SpecExams) ||
                        defCatList.Contains(Default.DefaultCategories.ClExams))
                    {
                        this.StatsProp.specClExamCount += 1;
                        exam = true;
                    }
                    if (defCatList.Contains(Default.DefaultCategories.SpecExamsWithPrevExam) ||
                        defCatList.Contains(Default.DefaultCategories.ClExamsWithPrevExam))
                    {
                        isPriorPatient = true;
                        exam = true;
                    }

                    List<Default.DefaultCategories> catList = Stats.StatTypeInfo.getCategoriesForBillCode
                        (
                        statTypeInfo,
                        trans.bc
                        );

                    if (trans.getQuant() > 0 &&
                        walkIn == false &&
                        (
                        !defCatList.Contains(Default.DefaultCategories.MedicalEyeExams) &&
                        !defCatList.Contains(Default.DefaultCategories.SpecExams) &&
                        !defCatList.Contains(Default.DefaultCategories.SpecExamsWithPrevExam) &&
                        !defCatList.Contains(Default.DefaultCategories.ClExams) &&
                        !defCatList.Contains(Default.DefaultCategories.ClExamsWithPrevExam)
                        ))
                    {
                        walkIn = true;
                    }

                    //OPTICIAN / DOCTORS
                    if (trans.in_empid > 0 &&
                        ValneVo.NotNullOrEmpty(statTypeInfo.empList))
                    {
                        Employee searchEmp = ValneVo.SearchList_GetFirstMatching<Employee>
                            (
                            new Employee(trans.in_empid),
                            statTypeInfo.empList,
                            Employee.CompareEmpid(),
                            false
                            );
                        if (searchEmp != null)
                        {
                            // An employee flagged as optician is handled as optician even if also
                            // flagged as doctor, because of the else-if.
                            if (searchEmp.optician)
                            {
                                ValneVo.AddValue<string>(ref this.StatsProp.opticians, searchEmp.getProName());

                                // Every values slot mapped to the Opticians category for this
                                // empid gains 1; each slot must already hold a boxed int, since
                                // the unboxing cast throws on null or another type.
                                int[] indexes = Stats.StatTypeInfo.getIndexesForCategoryForStatTypeInfo
                                                (
                                                 statTypeInfo,
                                                 Default.DefaultCategories.Opticians,
                                                 searchEmp.empid.ToString()
                                                 );
                                if (NORMETOArray.NotNullOrEmpty<int>(indexes))
                                {
                                    for (int iter = 0; iter < indexes.Length; iter++)
                                    {
                                        int count = (int)this.StatsProp.values[indexes[iter]];
                                        count += 1;
                                        this.StatsProp.values[indexes[iter]] = count;
                                    }
                                }
                            }
                            else if (searchEmp.doctor)
                            {
                                // Doctors get the same per-index tally under the Doctors category,
                                // but their names are not added to any list column.
                                int[] indexes = Stats.StatTypeInfo.getIndexesForCategoryForStatTypeInfo
                                                (
                                                 statTypeInfo,
                                                 Default.DefaultCategories.Doctors,
                                                 searchEmp.empid.ToString()
                                                 );
                                if (NORMETOArray.NotNullOrEmpty<int>(indexes))
                                {
                                    for (int iter = 0; iter < indexes.Length; iter++)
                                    {
                                        int count = (int)this.StatsProp.values[indexes[iter]];
                                        count += 1;
                                        this.StatsProp.values[indexes[iter]] = count;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //If no Exam, then walkIn
            if (!exam)
                if (walkIn)
                    StatsProp.walkInCount += 1;

            // One entry per call: "prior" if any transaction carried a with-previous-exam
            // category, otherwise "new".
            if (!isPriorPatient)
                ValneVo.AddValue<string>(ref this.StatsProp.npPp, "new");
            else if (isPriorPatient)
                ValneVo.AddValue<string>(ref this.StatsProp.npPp, "prior");
        }
    }
}
