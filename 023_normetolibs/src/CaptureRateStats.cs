/*
 * Holds one patient row of the capture-rate report. The static arrays describe the eleven columns,
 * and setValues copies the fields into the values array in that order. resetMembers clears the
 * tallies and lists between uses.
 */
using System;
using System.Collections.Generic;
using normeto.opti.utilities;

namespace normeto.libs
{
    public class CaptureRateStats : Stats
    {
        /// <summary>
        /// columnNames, columnTypes and columnLVWidths are parallel: entry i of each describes
        /// column i, and setValues writes values[i] to match.
        /// </summary>
        public static String[] columnNames = { "Patient Name", "Opticians", "NP/PP", "Insurance", "Spec Exam", "CL Exam", "Spec/CL Exam", "Walk-In", "Frame Order", "CL Order" ,"Notes"};
        public static String[] columnTypes = { "string", "List<string>", "List<string>", "List<string>", "int","int","int","int","int","int","List<string>" };
        public static int[] columnLVWidths = { 100, 100, 100, 200, 100, 100, 100, 100, 100, 100, 200 };
        /// <summary>
        /// 10 is the index of the Notes column.
        /// </summary>
        public static int[] ignoreIndexes = {10};
        /// <summary>
        /// A new int[1] holds a single 0, the index of the Patient Name column.
        /// </summary>
        public static int[] checkEmptyIgnoreIndexes = new int[1];

        public string patientName;

        public List<string> opticians;
        public List<string> npPp;
        public List<string> insurance;

        public int specExamCount;
        public int clExamCount;
        public int specClExamCount;

        public int walkInCount;

        public int frameOrderCount;
        public int clOrderCount;

        public List<string> notes;

        public CaptureRateStats()
            : base()
        {

        }

        /// <summary>
        /// patientName is not cleared here; calculateStats sets it again on each call.
        /// </summary>
        public sealed override void resetMembers()
        {
            this.opticians = null;
            this.npPp = null;
            this.insurance = null;
            this.insurance = null;

            this.specExamCount = 0;
            this.clExamCount = 0;
            this.specClExamCount = 0;

            this.walkInCount = 0;

            this.frameOrderCount = 0;
            this.clOrderCount = 0;

            this.notes = null;
        }

        public sealed override void setValues(Stats.StatTypeInfo statTypeInfo)
        {
            // values is sized by statTypeInfo.columnNames, which must have at least eleven
            // entries; an array already present is reused, so any slots past index 10 keep their
            // values.
            if (this.values == null)
                this.values = new object[statTypeInfo .columnNames .Length ];

            this.values[0] = !String.IsNullOrEmpty(this.patientName) ? this.patientName : String.Empty;

            // The lists are stored by reference, so values reflects later changes made to those
            // same list objects.
            this.values[1] = this.opticians;
            this.values[2] = this.npPp;
            this.values[3] = this.insurance;

            this.values[4] = this.specExamCount;
            this.values[5] = this.clExamCount;
            this.values[6] = this.specClExamCount;

            this.values[7] = this.walkInCount;

            this.values[8] = this.frameOrderCount;
            this.values[9] = this.clOrderCount;

            this.values[10] = this.notes;
        }
    }
}
