/*
 * Loads a comma-separated report into a DataTable and turns its rows into Prescription objects.
 * Calls must come in order: run reads the file named at construction and keeps the table in the
 * shared dt field, and then Provider_ReportImport.parseDataFromMainDataTable walks that same
 * table. Problems are not thrown; they are appended to the caller's NORMETOErrorTracker, passed by
 * ref, and a null return means no result was produced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;

namespace normeto.opti.allscript.Import
{
    public class ReportImport
    {
        #region Properties
        protected String importFilePath;
        public String ImportFilePath
        {
            get { return importFilePath; }
        }

        protected DataTable dt;
        public DataTable Dt
        {
            get { return dt; }
        }
        #endregion

        public ReportImport(String importFilePath)
        {
            this.importFilePath = importFilePath;
        }

        /// <summary>
        /// Drops the previous table, so a failed run leaves Dt null instead of showing data from an
        /// earlier call.
        /// </summary>
        protected void clear()
        {
            dt = null;
        }

        /// <summary>
        /// Every call starts from a cleared table. With a null or empty path it records an error
        /// and returns null without reading. Otherwise the table comes from GARMEMEX.CSV.readCSV
        /// with a comma delimiter and a double-quote quote character, and that same table is both
        /// stored in dt and returned.
        /// </summary>
        public DataTable run(ref opti.utilities.NORMETOErrorTracker errorTracker)
        {
            clear();

            if (String.IsNullOrEmpty(importFilePath))
            {
                opti.utilities.NORMETOErrorTracker.addStr(errorTracker, "allscript.Import.ReportImport.run(...): Error: importFilePath is null or empty", true);
                return null;
            }

            dt = GARMEMEX.CSV.readCSV(importFilePath, ",", "\"", true, false, ref errorTracker);

            return dt;
        }
    }

    public class Provider_ReportImport : ReportImport
    {
        #region Constructor
        public Provider_ReportImport(String importFilePath)
            : base(importFilePath)
        { }
        #endregion

        /// <summary>
        /// Needs run to have filled dt first, and returns null at once if it has not. Rows are read
        /// by column header name, and the method also returns null when EvvoNixTable.NotNullOrEmpty
        /// rejects the table.
        /// </summary>
        public List<Prescription> parseDataFromMainDataTable(ref opti.utilities.NORMETOErrorTracker errorTracker)
        {
            if (dt == null)
                return null;

            List<Prescription> prescList = null;
            try
            {
                if (!opti.utilities.EvvoNixTable.NotNullOrEmpty(dt))
                    return null;

                for (int rowIndex = 0; rowIndex < dt.Rows.Count; rowIndex++)
                {
                    DataRow dr = dt.Rows[rowIndex];

                    String providerMessage = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Provider Message");
                    // Rows whose Provider Message begins with "No Prescriptions" are skipped
                    // silently and produce no Prescription.
                    if (!String.IsNullOrEmpty(providerMessage) && providerMessage.StartsWith("No Prescriptions"))
                        continue;

                    String providerName = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Provider Name");
                    String createdDate = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Created");
                    String rxDate = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Rx Date");
                    String patientName = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Patient Name");
                    String medication = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Medication");

                    // The list stays null until a first missing column is added, so a row with all
                    // five required values leaves it null and passes the check. For example, a row
                    // lacking Rx Date and Medication gets both names in one message and is
                    // skipped. The message says "Created Date" for the column that is read as
                    // "Created".
                    List<String> reqColList = null;
                    if (String.IsNullOrEmpty(providerName))
                        opti.utilities.ValneVo.Add<String>(ref reqColList, "Provider Name");
                    if (String.IsNullOrEmpty(createdDate))
                        opti.utilities.ValneVo.Add<String>(ref reqColList, "Created Date");
                    if (String.IsNullOrEmpty(rxDate))
                        opti.utilities.ValneVo.Add<String>(ref reqColList, "Rx Date");
                    if (String.IsNullOrEmpty(patientName))
                        opti.utilities.ValneVo.Add<String>(ref reqColList, "Patient Name");
                    if (String.IsNullOrEmpty(medication))
                        opti.utilities.ValneVo.Add<String>(ref reqColList, "Medication");
                    if (opti.utilities.ValneVo.NotNullOrEmpty<String>(reqColList))
                    {
                        StringBuilder sb = new StringBuilder();
                        sb.Append("Prescription in the file ").Append(importFilePath);
                        // Rows in the message are numbered from one, so rowIndex 2 is reported as
                        // row 3, while the Prescription built below keeps the zero-based 2.
                        sb.Append(" at row ").Append((rowIndex + 1).ToString());
                        sb.Append(" is missing the required ").Append(opti.utilities.NORMETOString.getConjunctiveStrFromList(reqColList));
                        opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
                        continue;
                    }

                    String sig = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "SIG");
                    String quantity = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Quantity");
                    String refillQuantity = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Refill Quantity");
                    String rxAction = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Rx Action");
                    String siteName = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Site Name");
                    String transmissionMethod = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Transmission Method");
                    String formularyStatusCode = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Formulary Status Code");
                    String rxSchedUsed = opti.utilities.EvvoNixRow.getStringValueForColumn(dr, "Rx Schedule Used");

                    Prescription presc = new Prescription(providerName, providerMessage,
                                                            createdDate, rxDate,
                                                            patientName, medication,
                                                            sig, quantity, refillQuantity,
                                                            rxAction, siteName, transmissionMethod,
                                                            formularyStatusCode, rxSchedUsed,
                                                            importFilePath, rowIndex);

                    // prescList also starts null and is created on the first add, so a table in
                    // which every row was skipped yields null rather than an empty list.
                    opti.utilities.ValneVo.Add<Prescription>(ref prescList, presc);
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop and is logged along with its inner message, and the
                // rows added before the failure are still returned.
                StringBuilder sb = new StringBuilder("allscript.Import.Provider_ReportImport.parseDataFromMainDataTable(...): Error: Exception: ");
                sb.Append(ex.Message);
                if (ex.InnerException != null)
                    sb.Append(", InnerException: ").Append(ex.InnerException.Message);
                opti.utilities.NORMETOErrorTracker.addStr(ref errorTracker, sb.ToString(), true);
            }

            return prescList;
        }
    }
}
