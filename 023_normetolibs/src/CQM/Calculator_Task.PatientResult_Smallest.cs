/*
 * Keeps the trimmed per-patient result that outlives a calculation run: acctid, display name and a
 * smallest-form calculator. CalculationResult creates one per patient through the parameterless
 * constructor and set, and files it in its acctid-ordered list. calculate then copies that list,
 * sorts it by name and builds the display table with getDataTableForList. Its table builder and
 * comparers mirror those of PatientResult.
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
        public class PatientResult_Smallest
        {
            private int acctid; public int Acctid { get { return acctid; } }
            private String patientName; public String PatientName { get { return patientName; } }
            /// <summary>
            /// Null when set received no small calculator.
            /// </summary>
            private Calculator_ValvaRel_Smallest calculatorSmallest; public Calculator_ValvaRel_Smallest CalculatorSmallest { get { return calculatorSmallest; } }

            [NonSerialized]
            [XmlIgnore]
            static private IComparer<PatientResult_Smallest> AcctidComparer;
            [NonSerialized]
            [XmlIgnore]
            static private IComparer<PatientResult_Smallest> NameComparer;
            [NonSerialized]
            [XmlIgnore]
            static private IComparer<PatientResult_Smallest> CalcTimeComparer;

            /// <summary>
            /// Used together with set, which fills the fields afterwards.
            /// </summary>
            public PatientResult_Smallest() { }
            public PatientResult_Smallest(int acctid)
            {
                this.acctid = acctid;
            }
            public PatientResult_Smallest(int acctid, String patientName)
            {
                this.acctid = acctid;
                this.patientName = patientName;
            }
            /// <summary>
            /// Copies acctid and name and converts the small calculator; when that is null,
            /// calculatorSmallest keeps its previous value, which is null on a fresh instance.
            /// </summary>
            public void set(int acctid, String patientName, Calculator_ValvaRel_Small calculatorSmall)
            {
                this.acctid = acctid;
                this.patientName = patientName;
                if (calculatorSmall != null)
                {
                    calculatorSmallest = calculatorSmall.convertToSmallest();
                }
            }

            /// <summary>
            /// Same layout as PatientResult's table, with this type in the PatientResult column;
            /// calculate passes a name-sorted list, so rows come out in name order. Returns null
            /// when cancelled, and the partly built table after a logged exception.
            /// </summary>
            public static DataTable getDataTableForList(List<PatientResult_Smallest> list, ref NORMETOErrorTracker errorTracker, ProgressTracker progTrack, ThreadWrapper bwWrap)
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
                    DataColumn patientResultCol = new DataColumn("PatientResult", typeof(PatientResult_Smallest));
                    dataTable.Columns.Add(acctidCol);
                    dataTable.Columns.Add(nameCol);
                    dataTable.Columns.Add(nameAcctidCol);
                    dataTable.Columns.Add(patientResultCol);
                    // Acctid is the primary key, so a repeated acctid makes Rows.Add throw
                    // ConstraintException, which the empty catch below swallows; the first row for
                    // an acctid is kept.
                    dataTable.PrimaryKey = new DataColumn[] { acctidCol };

                    if (ValneVo.NotNullOrEmpty(list))
                    {
                        if (progTrack != null)
                        {
                            // TotalActions is set to the list size before any row is added.
                            progTrack.TotalActions = ValneVo.getCount(list);
                            swCount = new Stopwatch();
                            swCount.Start();
                        }

                        int totalCount = 0;
                        int recentCount = 0;

                        for (int i = 0; i < list.Count; i++)
                        {
                            PatientResult_Smallest patResult = list[i];
                            if (ThreadWrapper.cancelled(bwWrap)) return null;

                            DataRow row = dataTable.NewRow();
                            row["Acctid"] = patResult.acctid;
                            String name = patResult.PatientName;
                            StringBuilder sb = new StringBuilder();
                            if (!String.IsNullOrEmpty(name)) sb.Append(name);
                            // Display text is the name, a space and the acctid in brackets: a
                            // name-less acctid 7 gives "(7)", and an acctid of 0 or less adds
                            // nothing.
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
                                // Progress is reported at most about once a second, in steps equal
                                // to the rows added since the last report: 3000 rows added in the
                                // first second advance it by 3000.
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
                    // The message goes to the log, to the error tracker and, when a tracker
                    // exists, to the progress log; execution then falls through to return the
                    // partial table.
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
                        // The stopwatch is stopped on every exit, including the early return on
                        // cancellation.
                        if (swCount.IsRunning) swCount.Stop();
                        swCount = null;
                    }
                }
                return dataTable;
            }

#region Comparers
            /// <summary>
            /// Comparer instances are created on first request and reused across calls.
            /// </summary>
            static public IComparer<PatientResult_Smallest> CompareAcctid()
            {
                if (AcctidComparer == null) AcctidComparer = new ComparerClasses.CompareAcctid();
                return AcctidComparer;
            }
            static public IComparer<PatientResult_Smallest> CompareName()
            {
                if (NameComparer == null) NameComparer = new ComparerClasses.CompareName();
                return NameComparer;
            }
            static public IComparer<PatientResult_Smallest> CompareCalcTime()
            {
                if (CalcTimeComparer == null) CalcTimeComparer = new ComparerClasses.CompareCalcTime();
                return CalcTimeComparer;
            }

            public class ComparerClasses
            {
                public class CompareAcctid : IComparer<PatientResult_Smallest>
                {
                    public int Compare(PatientResult_Smallest a, PatientResult_Smallest b)
                    {
                        return CompareStatic(a, b);
                    }

                    static public int CompareStatic(PatientResult_Smallest a, PatientResult_Smallest b)
                    {
                        // Orders by acctid, the order in which CalculationResult keeps its list.
                        return NORMETOInt.CompareNormal().Compare(a.acctid, b.acctid);
                    }
                }

                public class CompareName : IComparer<PatientResult_Smallest>
                {
                    public int Compare(PatientResult_Smallest a, PatientResult_Smallest b)
                    {
                        return CompareStatic(a, b);
                    }

                    static public int CompareStatic(PatientResult_Smallest a, PatientResult_Smallest b)
                    {
                        // Orders by display name; calculate uses it to sort the display list.
                        return NORMETOString.CompareNormal().Compare(a.patientName, b.patientName);
                    }
                }

                public class CompareCalcTime : IComparer<PatientResult_Smallest>
                {
                    public int Compare(PatientResult_Smallest a, PatientResult_Smallest b)
                    {
                        return CompareStatic(a, b);
                    }

                    static public int CompareStatic(PatientResult_Smallest a, PatientResult_Smallest b)
                    {
                        return NORMETOLong.CompareNormal().Compare(0L, 0L);
                    }
                }
            }
#endregion
        }
    }
}
