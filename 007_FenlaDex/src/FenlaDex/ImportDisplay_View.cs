/*
 * Holds the state an import display binds to: the list of ImportData records, two permission flags
 * that raise PropertyChanged, the import method, an integration fixed to Optix, and one ordered
 * FieldDataType list per kind of record. Each list is in the form getColumnsByType takes, so its
 * order is the column order. ImportData pairs a record read from the import with the matching
 * stored record. It stamps each row's ImportType and derives a third, Updated row by cloning the
 * existing one; the converters use ImportType to tell the rows apart.
 */
using normeto.libs.Import;
using System.ComponentModel;
using System.Collections.Generic;

using static normeto.libs.HIESystem;

namespace FenlaDex
{
    public class ImportDisplay_View : INotifyPropertyChanged
    {
        private List<ImportData> imports;
        private bool allowSaveChanges;
        private bool allowImportNew;

        /// <summary>
        /// Nothing in this class assigns integration after it is initialised, and Integration has
        /// no setter, so it stays Optix for the life of the instance.
        /// </summary>
        private HIE integration = HIE.Optix;

        private Import.ImportMethod importMethod;

        /// <summary>
        /// PatientID comes first in every one of these lists; getColumnsByType binds it without the
        /// sub-path prefix and gives it no highlight.
        /// </summary>
        private List<FieldDataType> display_PatientTypes = new List<FieldDataType>()
        {
            FieldDataType.PatientID,
            FieldDataType.PatFirst,
            FieldDataType.PatMI,
            FieldDataType.PatLast,
            FieldDataType.PatSuffix,
            FieldDataType.PatGender,
            FieldDataType.PatAddressOne,
            FieldDataType.PatAddressTwo,
            FieldDataType.PatCity,
            FieldDataType.PatState,
            FieldDataType.PatZipCode,
            FieldDataType.PatCountry,
            FieldDataType.PatPhoneHome,
            FieldDataType.PatPhoneWork,
            FieldDataType.PatPhoneMobile,
            FieldDataType.PatMRN,
            FieldDataType.PatDOB,
            FieldDataType.PatSSN
        };

        private List<FieldDataType> display_PatientInsuranceTypes = new List<FieldDataType>()
        {
            FieldDataType.PatientID,
            FieldDataType.PatInsName,
            FieldDataType.PatInsPolicyid,
            FieldDataType.PatInsCarrierCode,
            FieldDataType.PatInsPlanNumber,
            FieldDataType.PatInsIntCode,
            FieldDataType.PatInsGroupCode,
            FieldDataType.PatInsCode,
            FieldDataType.PatInsEmployerCode,
            FieldDataType.PatInsChoice,
            FieldDataType.PatInsCopay,
            FieldDataType.PatInsDedInd,
            FieldDataType.PatInsFrameCopay
        };

        private List<FieldDataType> display_ContactRxTypes = new List<FieldDataType>()
        {
            FieldDataType.PatientID,
            FieldDataType.PatRxExamDate,
            FieldDataType.CLModelOD,
            FieldDataType.CLModelOS,
            FieldDataType.CLTypeOD,
            FieldDataType.CLTypeOS,
            FieldDataType.CLBaseCurveOD,
            FieldDataType.CLBaseCurveOS,
            FieldDataType.CLDiameterOD,
            FieldDataType.CLDiameterOS,
            FieldDataType.CLPowerOD,
            FieldDataType.CLPowerOS,
            FieldDataType.CLDominant,
            FieldDataType.CLMultifocalAddOD,
            FieldDataType.CLMultifocalAddOS,
            FieldDataType.CLExpirationDate,
            FieldDataType.PatRxDoctorCode
        };

        /// <summary>
        /// Unlike the other lists, this one includes record-ID fields as columns next to the lens
        /// values.
        /// </summary>
        private List<FieldDataType> display_SpectacleRxTypes = new List<FieldDataType>()
        {
            FieldDataType.PatientID,
            FieldDataType.PatRxExamDate,
            FieldDataType.PrescriptionRecordID,
            FieldDataType.SpecRxRecordID,
            FieldDataType.LensRecordID,
            FieldDataType.LensOD,
            FieldDataType.LensOS,
            FieldDataType.AR,
            FieldDataType.PD,
            FieldDataType.PatRxDoctorCode
        };

        private List<FieldDataType> display_InsuranceTypes = new List<FieldDataType>()
        {
            FieldDataType.PatientID,
            FieldDataType.PatInsPolicyid,
            FieldDataType.InsName,
            FieldDataType.InsCarrierCode,
            FieldDataType.InsPlanNumber,
            FieldDataType.InsGroupCode,
            FieldDataType.InsIntCode,
            FieldDataType.InsCode,
            FieldDataType.InsEmployerCode,
            FieldDataType.InsChoice
        };

        private List<FieldDataType> display_AppointmentTypes = new List<FieldDataType>()
        {
            FieldDataType.PatientID,
            FieldDataType.Recall,
            FieldDataType.AppDate,
            FieldDataType.AppStatus,
            FieldDataType.AppType,
            FieldDataType.AppMessage,
            FieldDataType.AppArrivalDate,
            FieldDataType.AppDoctorCode,
            FieldDataType.AppRxChoice,
            FieldDataType.AppExamitemCode,
            FieldDataType.AppAptyItemCode,
            FieldDataType.AppEquipmentCode
        };

        #region Getter Setters
        /// <summary>
        /// Neither Imports nor ImportMethod raises PropertyChanged, so a binding will not see a new
        /// list or method assigned after it first reads the value.
        /// </summary>
        public List<ImportData> Imports
        {
            get
            {
                return imports;
            }
            set
            {
                imports = value;
            }
        }

        public bool AllowSaveChanges
        {
            get
            {
                return allowSaveChanges;
            }
            set
            {
                allowSaveChanges = value;
                // The name is passed explicitly; leaving it out would give the same value, through
                // CallerMemberName.
                OnPropertyChanged("AllowSaveChanges");
            }
        }
        
        public bool AllowImportNew
        {
            get
            {
                return allowImportNew;
            }
            set
            {
                allowImportNew = value;
                OnPropertyChanged("AllowImportNew");
            }
        }
        
        public HIE Integration
        {
            get
            {
                return integration;
            }
        }

        public Import.ImportMethod ImportMethod
        {
            get
            {
                return importMethod;
            }
            set
            {
                importMethod = value;
            }
        }
        #endregion Getter Setters

        #region Display Types
        /// <summary>
        /// The same list instance is returned on every read, so a caller that changes it changes
        /// the columns for every later reader.
        /// </summary>
        public List<FieldDataType> Display_PatientTypes
        {
            get
            {
                return display_PatientTypes;
            }
        }

        public List<FieldDataType> Display_PatientInsuranceTypes
        {
            get
            {
                return display_PatientInsuranceTypes;
            }
        }

        public List<FieldDataType> Display_ContactRxTypes
        {
            get
            {
                return display_ContactRxTypes;
            }
        }

        public List<FieldDataType> Display_SpectacleRxTypes
        {
            get
            {
                return display_SpectacleRxTypes;
            }
        }

        public List<FieldDataType> Display_InsuranceTypes
        {
            get
            {
                return display_InsuranceTypes;
            }
        }

        public List<FieldDataType> Display_AppointmentTypes
        {
            get
            {
                return display_AppointmentTypes;
            }
        }
        #endregion Display Types

        /// <summary>
        /// Occurs when property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises the property changed event.
        /// </summary>
        /// <param name="name">Name.</param>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            // When nothing has subscribed, the null-conditional call makes raising the event a
            // no-op.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }

    /// <summary>
    /// Bundles the up to three versions of one record. The ImportType stamped on each wrapper is
    /// what getCellBackground, getButtonVisibility and getListViewItemVisibility use to tell the
    /// rows apart.
    /// </summary>
    public class ImportData
    {
        private normeto.libs.Import.DataWrapper newData;
        private normeto.libs.Import.DataWrapper updatedData;
        private normeto.libs.Import.DataWrapper existingData;

        /// <summary>
        /// New data which is obtained from the file to be imported. Only one of the three rows will be populated 
        /// in the display.
        /// </summary>
        /// <value>The new data.</value>
        public normeto.libs.Import.DataWrapper NewData
        {
            get
            {
                return newData;
            }
            set
            {
                newData = value;
                // Assigning a wrapper through this setter re-stamps it as New, whatever type it
                // carried before.
                newData.ImportType = Import.ImportType.New;
            }
        }

        /// <summary>
        /// Updated data which is obtained from the existing data and any new or changed fields being imported. Only one of the three rows will be populated 
        /// in the display.
        /// </summary>
        /// <value>The updated data.</value>
        public normeto.libs.Import.DataWrapper UpdatedData
        {
            get
            {
                // The Updated copy is cloned on the first read after ExistingData is set, and
                // later reads return that same object. It is not rebuilt if ExistingData is
                // replaced afterwards.
                if (updatedData == null && ExistingData != null)
                {
                    updatedData = (normeto.libs.Import.DataWrapper)ExistingData.Clone(Import.ImportType.Updated);
                }
                return updatedData;
            }
        }

        /// <summary>
        /// Current data which exists in the database. Only one of the three rows will be populated 
        /// in the display.
        /// </summary>
        /// <value>The existing data.</value>
        public normeto.libs.Import.DataWrapper ExistingData
        {
            get
            {
                return existingData;
            }
            set
            {
                existingData = value;
                // Re-stamps the wrapper as Existing; the Updated clone is made from it later, with
                // its own Updated type.
                existingData.ImportType = Import.ImportType.Existing;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportData"/> class.
        /// </summary>
        public ImportData()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ImportData"/> class.
        /// </summary>
        /// <param name="newData">New data.</param>
        /// <param name="existingData">Existing data.</param>
        public ImportData(DataWrapper newData, DataWrapper existingData, bool copyPopulatedFieldDataFromNewToUpdated, List<FieldDataType> fieldDataTypeList)
        {
            // The constructor writes the fields directly rather than through the setters, so null
            // arguments are accepted and ImportType is stamped only on wrappers that are present.
            this.newData = newData;
            if (this.newData != null)
            {
                this.newData.ImportType = Import.ImportType.New;
            }

            this.existingData = existingData;
            if (this.existingData != null)
            {
                this.existingData.ImportType = Import.ImportType.Existing;
                // The Updated clone is made right away here, so the lazy path in the UpdatedData
                // getter applies only when ExistingData is assigned through its setter.
                updatedData = (normeto.libs.Import.DataWrapper)existingData.Clone(Import.ImportType.Updated);
            }
        }
    }
}
