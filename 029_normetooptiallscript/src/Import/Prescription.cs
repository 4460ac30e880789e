/*
 * Holds one prescription row from an imported report, keeping every column as the raw string read
 * from the file so that nothing is lost when a value does not parse. Several string properties
 * have a typed companion (CreatedDateTime, RxDateTime, QuantityInt, RefillQuantityInt,
 * transmissionMethodChar, FormularyStatusCodeInt, RxScheduleUsedInt). Each companion parses the
 * shared backing field on every read and writes a formatted string back on set, so the two views
 * never drift apart. Provider_ReportImport builds instances through the full constructor, which is
 * the only code here that sets the source file path and row index.
 */
using System;

namespace normeto.opti.allscript.Import
{
    [Serializable]
    public class Prescription
    {
        private string providerName;
        public string ProviderName
        {
            get
            {
                return providerName;
            }
            set
            {
                providerName = value;
            }
        }

        private string providerMessage;
        public string ProviderMessage
        {
            get
            {
                return providerMessage;
            }
            set
            {
                providerMessage = value;
            }
        }

        private string createdDate;
        public string CreatedDate
        {
            get
            {
                return createdDate;
            }
            set
            {
                createdDate = value;
            }
        }
        /// <summary>
        /// Parsed view of CreatedDate with nothing cached, so each read reparses the current string
        /// and a later write to CreatedDate shows up at once.
        /// </summary>
        public DateTime? CreatedDateTime
        {
            get
            {
                // Null and empty strings map to null rather than to a default date, so callers can
                // tell a blank cell from a real value.
                if (String.IsNullOrEmpty(createdDate))
                    return null;

                DateTime tmpDT;
                // TryParse follows the current culture and returns null for text it cannot read
                // instead of throwing, so a malformed cell never stops the import.
                if (DateTime.TryParse(createdDate, out tmpDT))
                    return tmpDT;
                else
                    return null;
            }
            set
            {
                // Setting null clears the string. Any other value is stored as a date only, so a
                // time of day is dropped, and the slashes in the format become the current
                // culture's date separator.
                if (!value.HasValue)
                    createdDate = null;
                else
                    createdDate = value.Value.ToString("MM/dd/yyyy");
            }
        }

        private string rxDate;
        public string RxDate
        {
            get
            {
                return rxDate;
            }
            set
            {
                rxDate = value;
            }
        }
        /// <summary>
        /// Uses the same parse and format rules as CreatedDateTime, applied to the RxDate string.
        /// </summary>
        public DateTime? RxDateTime
        {
            get
            {
                if (String.IsNullOrEmpty(rxDate))
                    return null;

                DateTime tmpDT;
                if (DateTime.TryParse(rxDate, out tmpDT))
                    return tmpDT;
                else
                    return null;
            }
            set
            {
                if (!value.HasValue)
                    rxDate = null;
                else
                    rxDate = value.Value.ToString("MM/dd/yyyy");
            }
        }

        private string patientName;
        public string PatientName
        {
            get
            {
                return patientName;
            }
            set
            {
                patientName = value;
            }
        }

        private string medication;
        public string Medication
        {
            get
            {
                return medication;
            }
            set
            {
                medication = value;
            }
        }

        private string sig;
        public string Sig
        {
            get
            {
                return sig;
            }
            set
            {
                sig = value;
            }
        }


        private string quantity;
        public string Quantity
        {
            get
            {
                return quantity;
            }
            set
            {
                quantity = value;
            }
        }
        /// <summary>
        /// Integer view of Quantity. For example, "30" reads as 30 and " 30 " also reads as 30
        /// because surrounding spaces are allowed, while "30.5" or "thirty" read as null.
        /// </summary>
        public int? QuantityInt
        {
            get
            {
                if (String.IsNullOrEmpty(quantity))
                    return null;

                int tmpI = -1;
                // The -1 start value is never returned, because TryParse overwrites it and a
                // failed parse takes the null branch.
                if (int.TryParse(quantity, out tmpI))
                    return tmpI;
                else
                    return null;
            }
            set
            {
                // Writing 30 stores "30", and writing null clears the string.
                if (!value.HasValue)
                    quantity = null;
                else
                    quantity = value.ToString();
            }
        }

        private string refillQuantity;
        public string RefillQuantity
        {
            get
            {
                return refillQuantity;
            }
            set
            {
                refillQuantity = value;
            }
        }
        /// <summary>
        /// Uses the same parse and write rules as QuantityInt, applied to RefillQuantity, so "2"
        /// reads as 2.
        /// </summary>
        public int? RefillQuantityInt
        {
            get
            {
                if (String.IsNullOrEmpty(refillQuantity))
                    return null;

                int tmpI = -1;
                if (int.TryParse(refillQuantity, out tmpI))
                    return tmpI;
                else
                    return null;
            }
            set
            {
                if (!value.HasValue)
                    refillQuantity = null;
                else
                    refillQuantity = value.ToString();
            }
        }

        private string rxAction;
        public string RxAction
        {
            get
            {
                return rxAction;
            }
            set
            {
                rxAction = value;
            }
        }

        private string siteName;
        public string SiteName
        {
            get
            {
                return siteName;
            }
            set
            {
                siteName = value;
            }
        }

        private string transmissionMethod;
        public string TransmissionMethod
        {
            get
            {
                return transmissionMethod;
            }
            set
            {
                transmissionMethod = value;
            }
        }
        /// <summary>
        /// Single-character view of TransmissionMethod. char.TryParse succeeds only when the string
        /// is exactly one character, so "E" gives 'E' while "EL" or any longer label gives null.
        /// </summary>
        public char? transmissionMethodChar
        {
            get
            {
                if (String.IsNullOrEmpty(transmissionMethod))
                    return null;

                char tmpC;
                if (char.TryParse(transmissionMethod, out tmpC))
                    return tmpC;
                else
                    return null;
            }
            set
            {
                // A written character is stored as a one-character string, which reads back as the
                // same character.
                if (!value.HasValue)
                    transmissionMethod = null;
                else
                    transmissionMethod = value.ToString();
            }
        }

        private string formularyStatusCode;
        public string FormularyStatusCode
        {
            get
            {
                return formularyStatusCode;
            }
            set
            {
                formularyStatusCode = value;
            }
        }
        /// <summary>
        /// Integer view of FormularyStatusCode, with the same rules as QuantityInt.
        /// </summary>
        public int? FormularyStatusCodeInt
        {
            get
            {
                if (String.IsNullOrEmpty(formularyStatusCode))
                    return null;

                int tmpI = -1;
                if (int.TryParse(formularyStatusCode, out tmpI))
                    return tmpI;
                else
                    return null;
            }
            set
            {
                if (!value.HasValue)
                    formularyStatusCode = null;
                else
                    formularyStatusCode = value.ToString();
            }
        }

        private string rxScheduleUsed;
        public string RxScheduleUsed
        {
            get
            {
                return rxScheduleUsed;
            }
            set
            {
                rxScheduleUsed = value;
            }
        }
        /// <summary>
        /// Integer view of RxScheduleUsed, with the same rules as QuantityInt.
        /// </summary>
        public int? RxScheduleUsedInt
        {
            get
            {
                if (String.IsNullOrEmpty(rxScheduleUsed))
                    return null;

                int tmpI = -1;
                if (int.TryParse(rxScheduleUsed, out tmpI))
                    return tmpI;
                else
                    return null;
            }
            set
            {
                if (!value.HasValue)
                    rxScheduleUsed = null;
                else
                    rxScheduleUsed = value.ToString();
            }
        }

        /// <summary>
        /// Path of the file the row came from. It has no setter, so only the full constructor gives
        /// it a value.
        /// </summary>
        private string importFilePath;
        public string ImportFilePath
        {
            get
            {
                return importFilePath;
            }
        }

        /// <summary>
        /// Zero-based position of the row in the parsed table, as passed by Provider_ReportImport,
        /// whose error messages print the same row as rowIndex + 1. It stays null when the
        /// parameterless constructor was used.
        /// </summary>
        private int? importFileRowIndex = null;
        public int? ImportFileRowIndex
        {
            get
            {
                return importFileRowIndex;
            }
        }

        /// <summary>
        /// Leaves every field null, including the source path and row index, which no property can
        /// set afterward.
        /// </summary>
        public Prescription() {}
        /// <summary>
        /// Copies each argument into its backing field as given, with no parsing, trimming or
        /// checking, so a bad value only shows up as null when a typed property is read.
        /// </summary>
        public Prescription(string providerName,
                            string providerMessage,
                            string createdDate,
                            string rxDate,
                            string patientName,
                            string medication,
                            string sig,
                            string quantity,
                            string refillQuantity,
                            string rxAction,
                            string siteName,
                            string transmissionMethod,
                            string formularyStatusCode,
                            string rxScheduleUsed,
                            string importFilePath,
                            int? importFileRowIndex)
        {
            this.providerName = providerName;
            this.providerMessage = providerMessage;
            this.createdDate = createdDate;
            this.rxDate = rxDate;
            this.patientName = patientName;
            this.medication = medication;
            this.sig = sig;
            this.quantity = quantity;
            this.refillQuantity = refillQuantity;
            this.rxAction = rxAction;
            this.siteName = siteName;
            this.transmissionMethod = transmissionMethod;
            this.formularyStatusCode = formularyStatusCode;
            this.rxScheduleUsed = rxScheduleUsed;
            this.importFilePath = importFilePath;
            this.importFileRowIndex = importFileRowIndex;
        }
    }
}
