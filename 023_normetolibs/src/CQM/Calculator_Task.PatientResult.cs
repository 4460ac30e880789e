/*
 * Holds one patient's calculation outcome between the per-patient calculation and the totals step.
 * calculate_patient builds it from the patient record and either the full or the small calculator,
 * keeping each only if it is the ValvaRel kind. Once totals are added,
 * clearData_postCalculateMeasureResultTotals drops the full calculator and the patient record, and
 * convertToSmallest produces the lighter PatientResult_Smallest kept for display.
 * getDataTableForList turns a list into a DataTable keyed by acctid, and the static comparers sort
 * by acctid or by name.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Xml.Schema;
using System.Xml.Serialization;

using static normeto.libs.CQM.EnumTypes_CQM;
using normeto.libs;
using static normeto.libs.MassPatientDataQuery;
using normeto.opti.utilities;

using PrineVex;
using VelteRix;

namespace normeto.libs.CQM
{
    public partial class Calculator_Task : NORMETOTask
    {
        public class PatientResult
        {
            /// <summary>
            /// Identifies the patient: it is the primary key of the display table and the sort key
            /// of CompareAcctid, and calculate_addPatientResultToTotal rejects values below 1.
            /// </summary>
            private int acctid; public int Acctid { get { return acctid; } }

            /// <summary>
            /// Display name built by the patient constructor from last, first and middle name; null
            /// when the result is built without a patient.
            /// </summary>
            private String patientName; public String PatientName { get { return patientName; } }
            /// <summary>
            /// Nulled by clearData_postCalculateMeasureResultTotals, so checks on PatientProp are
            /// only meaningful before the totals step.
            /// </summary>
            private Patient patient; public Patient PatientProp { get { return patient; } }
            /// <summary>
            /// Set only when calculate_patient keeps the full calculator, as on the QRDA category 1
            /// path, and only when it is the ValvaRel kind.
            /// </summary>
            private Calculator_ValvaRel calculator; public Calculator_ValvaRel Calculator { get { return calculator; } }
            /// <summary>
            /// Set on the totals path; convertToSmallest reads it, so it survives the post-totals
            /// clear.
            /// </summary>
            private Calculator_ValvaRel_Small calculatorSmall; public Calculator_ValvaRel_Small CalculatorSmall { get { return calculatorSmall; } }

            /// <summary>
            /// Comparer instances are created on first request and then reused; they are marked to
            /// stay out of serialization.
            /// </summary>
            [NonSerialized]
            [XmlIgnore]
            static private IComparer<PatientResult> AcctidComparer;
            [NonSerialized]
            [XmlIgnore]
            static private IComparer<PatientResult> NameComparer;
            [NonSerialized]
            [XmlIgnore]
            static private IComparer<PatientResult> CalcTimeComparer;

            public PatientResult(int acctid)
            {
                this.acctid = acctid;
            }
            public PatientResult(int acctid, String patientName)
            {
                this.acctid = acctid;
                this.patientName = patientName;
            }
            /// <summary>
            /// Builds the display name as last, comma, first, then middle: L, F and M give "L, F
            /// M". A missing first name also drops the middle, so L and M give just L, and F alone
            /// gives F.
            /// </summary>
            public PatientResult(int acctid, Patient patient, Calculator calculator, Calculator_Small calculatorSmall)
            {
                this.acctid = acctid;
                this.patient = patient;
                if (patient != null)
                {
                    StringBuilder nameSb = new StringBuilder();
                    if (!String.IsNullOrEmpty(patient.patient_last_name)) nameSb.Append(patient.patient_last_name);
                    if (!String.IsNullOrEmpty(patient.patient_first_name))
                    {
                        if (nameSb.Length > 0) nameSb.Append(", ");
                        nameSb.Append(patient.patient_first_name);
                    }
                    if (!String.IsNullOrEmpty(patient.patient_middle_name) && !String.IsNullOrEmpty(patient.patient_first_name) && nameSb.Length > 0)
                    {
                        nameSb.Append(" ").Append(patient.patient_middle_name);
                    }
                    this.patientName = nameSb.ToString();
                }
                // A calculator of another kind leaves the field null; with no small calculator,
                // calculate_addPatientResultToTotal rejects the result as invalid.
                if (calculator != null && calculator is Calculator_ValvaRel) this.calculator = (Calculator_ValvaRel)calculator;
                if (calculatorSmall != null && calculatorSmall is Calculator_ValvaRel_Small) this.calculatorSmall = (Calculator_ValvaRel_Small)calculatorSmall;
            }

            /// <summary>
            /// Forwards to whichever calculator forms are present; the patient record stays.
            /// </summary>
            public virtual void clearData_postCalculate()
            {
                if (calculator != null) calculator.clearData_postCalculate();
                if (calculatorSmall != null) calculatorSmall.clearData_postCalculate();
            }

            /// <summary>
            /// Also drops the full calculator and the patient record, keeping calculatorSmall
            /// because convertToSmallest reads it afterwards in CalculationResult.
            /// </summary>
            public virtual void clearData_postCalculateMeasureResultTotals()
            {
                if (calculator != null) calculator.clearData_postCalculateMeasureResultTotals();
                calculator = null;
                if (calculatorSmall != null) calculatorSmall.clearData_postCalculateMeasureResultTotals();
                patient = null;
            }

            /// <summary>
            /// Copies acctid and name, and converts the small calculator, if any, into its smallest
            /// form.
            /// </summary>
            public PatientResult_Smallest convertToSmallest()
            {
                PatientResult_Smallest patResult_s = new PatientResult_Smallest();
                patResult_s.set(acctid, patientName, calculatorSmall);
                return patResult_s;
            }

            /// <summary>
            /// Builds a table with the columns Acctid (primary key), Name, NameAcctid and the
            /// object itself. Returns null when cancelled. On an exception it logs the message,
            /// adds it to errorTracker and returns the table built so far, which may have fewer
            /// rows.
            /// </summary>
            static public DataTable getDataTableForList(List<PatientResult> list, ref NORMETOErrorTracker errorTracker, ProgressTracker progTrack, ThreadWrapper bwWrap)
            {
                DataTable dataTable = null;

                Stopwatch swCount = null;
                try
                {
                    if (ThreadWrapper.cancelled(bwWrap)) return null;
                    dataTable = new DataTable("PatientResultTable");
                    DataColumn acctidCol = new DataColumn("Acctid", typeof(int));
                    DataColumn nameCol = new DataColumn("Name", typeof(String));
                    DataColumn nameAcctidCol = new DataColumn("NameAcctid", typeof(String));
                    DataColumn patientResultCol = new DataColumn("PatientResult", typeof(PatientResult));
                    dataTable.Columns.Add(acctidCol);
                    dataTable.Columns.Add(nameCol);
                    dataTable.Columns.Add(nameAcctidCol);
                    dataTable.Columns.Add(patientResultCol);
                    // With Acctid as the key, a second row with the same acctid raises
                    // ConstraintException and is dropped by the empty catch below, so the first
                    // row for that acctid wins.
                    dataTable.PrimaryKey = new DataColumn[] { acctidCol };

                    if (ValneVo.NotNullOrEmpty(list))
                    {
                        if (progTrack != null)
                        {
                            progTrack.TotalActions = ValneVo.getCount(list);
                            swCount = new Stopwatch();
                            swCount.Start();
                        }

                        int totalCount = 0;
                        int recentCount = 0;

                        for (int i = 0; i < list.Count; i++)
                        {
                            PatientResult patResult = list[i];
                            if (ThreadWrapper.cancelled(bwWrap)) return null;

                            DataRow row = dataTable.NewRow();
                            row["Acctid"] = patResult.acctid;
                            String name = patResult.PatientName;
                            StringBuilder sb = new StringBuilder();
                            if (!String.IsNullOrEmpty(name)) sb.Append(name);
                            // The acctid is appended in brackets only when it is positive: name
                            // "L, F" with acctid 12 gives "L, F (12)", acctid 0 gives "L, F", and
                            // no name with acctid 12 gives "(12)".
                            if (patResult.acctid > 0)
                            {
                                if (sb.Length > 0) sb.Append(" ");
                                sb.Append("(").Append(patResult.acctid).Append(")");
                            }
                            row["NameAcctid"] = sb.ToString();
                            row["PatientResult"] = patResult;
                            try
                            {
                                dataTable.Rows.Add(row);
                            }
                            catch (ConstraintException) { }

                            totalCount++;
                            if (progTrack != null)
                            {
                                // Progress advances at most about once a second, by the number of
                                // rows added since the last report.
                                if (swCount.ElapsedMilliseconds >= 1000)
                                {
                                    progTrack.incrementAction(totalCount - recentCount);
                                    recentCount = totalCount;
                                    swCount.Restart();
                                }
                            }
                        }
                    }

                    return dataTable;
                }
                catch (Exception e)
                {
                    StringBuilder sb = new StringBuilder("getDataTableForList(...): Error: Exception: " + e.Message);
                    if (e.InnerException != null) sb.Append(", InnerException: ").Append(e.InnerException.Message);
                    NORMETOLog.printToLog(sb.ToString(), Color.DarkRed);
                    NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                    if (progTrack != null) progTrack.addLog(sb.ToString());
                }
                finally
                {
                    if (swCount != null)
                    {
                        if (swCount.IsRunning) swCount.Stop();
                        swCount = null;
                    }
                }
                return dataTable;
            }

#region Comparers
            static public IComparer<PatientResult> CompareAcctid()
            {
                // Lazily created shared instance; all three comparer accessors follow this
                // pattern.
                if (AcctidComparer == null) AcctidComparer = new ComparerClasses.CompareAcctid();
                return AcctidComparer;
            }
            static public IComparer<PatientResult> CompareName()
            {
                if (NameComparer == null) NameComparer = new ComparerClasses.CompareName();
                return NameComparer;
            }
            static public IComparer<PatientResult> CompareCalcTime()
            {
                if (CalcTimeComparer == null) CalcTimeComparer = new ComparerClasses.CompareCalcTime();
                return CalcTimeComparer;
            }

            public class ComparerClasses
            {
                public class CompareAcctid : IComparer<PatientResult>
                {
                    public int Compare(PatientResult a, PatientResult b)
                    {
                        return CompareStatic(a, b);
                    }

                    static public int CompareStatic(PatientResult a, PatientResult b)
                    {
                        // Orders by acctid with NORMETOInt.CompareNormal; both arguments must be
                        // non-null.
                        return NORMETOInt.CompareNormal().Compare(a.acctid, b.acctid);
                    }
                }

                public class CompareName : IComparer<PatientResult>
                {
                    public int Compare(PatientResult a, PatientResult b)
                    {
                        return CompareStatic(a, b);
                    }

                    static public int CompareStatic(PatientResult a, PatientResult b)
                    {
                        // Orders by patientName with NORMETOString.CompareNormal.
                        return NORMETOString.CompareNormal().Compare(a.patientName, b.patientName);
                    }
                }

                public class CompareCalcTime : IComparer<PatientResult>
                {
                    public int Compare(PatientResult a, PatientResult b)
                    {
                        return CompareStatic(a, b);
                    }

                    static public int CompareStatic(PatientResult a, PatientResult b)
                    {
                        return 0;
                    }
                }
            }
#endregion
        }
    }
}
