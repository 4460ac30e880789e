/*
 * Wraps one Schedule appointment for import, exposing its fields as properties that raise
 * PropertyChanged only when a stored value actually changes. The properties mapped onto appt
 * fields return a default and ignore writes while appt is null. save first checks the import
 * method and the appointment's account, location and employee ids. For Create or Update it then
 * inserts or updates appt, choosing by schedid and adding columns specific to two import methods;
 * for Delete it deletes appt. In every case it finally records the appointment in the caller's
 * CrystalDataIdentifier list. A lazily created static comparer orders wrappers by idStr.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.ComponentModel;
using normeto.opti.utilities;
using ElteVel;

namespace normeto.libs.Import
{
    /// <summary>
    /// Marked serializable, but the PropertyChanged event field is excluded, so attached handlers
    /// are not carried along with a serialized wrapper.
    /// </summary>
    [Serializable()]
    public class AppointmentDataWrapper : DataWrapper, INotifyPropertyChanged
    {
        #region Fields
        protected NORMETOErrorTracker errorTracker;

        /// <summary>
        /// Kept apart from appt.acctid: Patient_Id and save read and write appt.acctid, and nothing
        /// here keeps the two values in step.
        /// </summary>
        public int acctid; //Used for easy reference
        /// <summary>
        /// Owning collection, set only by the constructor that takes an idStr.
        /// </summary>
        public AppointmentDataWrapperCollection parentApptWrapColl;
        /// <summary>
        /// The wrapped appointment; while it is null, the properties mapped onto its fields return
        /// 0, false, null or empty and their setters return without storing anything.
        /// </summary>
        public Schedule appt;
        /// <summary>
        /// Key used to identify each wrapper
        /// </summary>
        public string idStr;
        /// <summary>
        /// Create is the first member, so a wrapper whose action is never set is handled by save as
        /// Create.
        /// </summary>
        public enum AppointmentActionType { Create, Update, Delete };
        /// <summary>
        /// Chooses the branch in save: Create and Update share the insert-or-update path, and
        /// Delete removes the record.
        /// </summary>
        public AppointmentActionType apptAction;
        #endregion

        #region nested classes
        /// <summary>
        /// Holds the comparer type used to order wrappers by key.
        /// </summary>
        public class ComparerClasses
        {
            public class CompareIdStr : IComparer<AppointmentDataWrapper>
            {
                /// <summary>
                /// Delegates to CompareStatic, so the instance comparer and the static helper give
                /// the same ordering.
                /// </summary>
                public int Compare(AppointmentDataWrapper a, AppointmentDataWrapper b)
                {
                    return AppointmentDataWrapper.ComparerClasses.CompareIdStr.CompareStatic(a, b);
                }

                public static int CompareStatic(AppointmentDataWrapper a, AppointmentDataWrapper b)
                {
                    // Compares idStr with NORMETOString.CompareNormal; both wrappers must be
                    // non-null, because idStr is read from each.
                    return NORMETOString.CompareNormal().Compare(a.idStr, b.idStr);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// One comparer shared by all wrappers, created on the first call to CompareIdStr and
        /// reused after that; being static, it is not part of any serialized wrapper.
        /// </summary>
        [NonSerialized]
        [XmlIgnoreAttribute]
        static IComparer<AppointmentDataWrapper> IdStrComparer;

        /// <summary>
        /// Plain access to appt with no PropertyChanged notification, unlike the other setters in
        /// this class.
        /// </summary>
        public Schedule Appt
        {
            get { return appt; }
            set { appt = value; }
        }

        /// <summary>
        /// Raises PropertyChanged only when the new action differs from the current one, so
        /// assigning the same value is silent.
        /// </summary>
        public AppointmentActionType ApptAction
        {
            get { return this.apptAction; }
            set
            {
                if (!object.Equals(this.apptAction, value))
                {
                    this.apptAction = value;
                    OnPropertyChanged();
                }
            }
        }

        private Import.ImportType importType;
        public Import.ImportType ImportType
        {
            get { return importType; }
            set
            {
                if (!object.Equals(this.importType, value))
                {
                    this.importType = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Reads 0 when there is no appt, and writes are dropped until appt is set.
        /// </summary>
        public int Duration
        {
            get
            {
                if (appt == null)
                    return 0;

                return appt.duration;
            }
            set
            {
                if (appt == null)
                    return;

                // Compares against the Duration getter, which here reads appt.duration, so writing
                // an unchanged value raises no notification.
                if (!object.Equals(this.Duration, value))
                {
                    appt.duration = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// The getter turns a null or empty mi7Hl7ApptId into String.Empty, so callers never see
        /// null here; for XMI7 imports, save requires this id to be non-empty.
        /// </summary>
        public string eCW_Appointment_ID
        {
            get
            {
                if (appt == null)
                    return String.Empty;

                if (!String.IsNullOrEmpty(appt.mi7Hl7ApptId))
                    return appt.mi7Hl7ApptId.ToString();
                else
                    return String.Empty;
            }
            set
            {
                if (appt == null)
                    return;

                // Stores the value as given, so assigning null stores null even though the getter
                // then reports it as empty.
                if (!object.Equals(appt.mi7Hl7ApptId, value))
                {
                    appt.mi7Hl7ApptId = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Unlike eCW_Appointment_ID, the getter passes appt.mi7ApptTypeCode through unchanged, so
        /// it can return null when appt is set.
        /// </summary>
        public string Ecw_External_Appointment_Type_Code
        {
            get
            {
                if (appt == null)
                    return String.Empty;
                return appt.mi7ApptTypeCode;
            }
            set
            {
                if (appt == null)
                    return;

                if (!object.Equals(appt.mi7ApptTypeCode, value))
                {
                    appt.mi7ApptTypeCode = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Together with the type code, this description is appended to appt.notes by save for XMI7
        /// imports.
        /// </summary>
        public string Ecw_External_Appointment_Type_Description
        {
            get
            {
                if (appt == null)
                    return String.Empty;

                return appt.mi7ApptTypeDescription;
            }
            set
            {
                if (appt == null)
                    return;

                if (!object.Equals(appt.mi7ApptTypeDescription, value))
                {
                    appt.mi7ApptTypeDescription = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Reads 0 when there is no appt; save rejects any locid below 1, so a wrapper left at 0
        /// cannot be saved.
        /// </summary>
        public int Location_Id
        {
            get
            {
                if (appt == null)
                    return 0;

                return appt.locid;
            }
            set
            {
                if (appt == null)
                    return;

                if (!object.Equals(appt.locid, value))
                {
                    appt.locid = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Same pattern as Location_Id, and save likewise rejects an empid below 1.
        /// </summary>
        public int Employee_Id
        {
            get
            {
                if (appt == null)
                    return 0;

                return appt.empid;
            }
            set
            {
                if (appt == null)
                    return;

                if (!object.Equals(appt.empid, value))
                {
                    appt.empid = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Maps to appt.acctid, not to the wrapper's own acctid field; save requires this value to
        /// be at least 1.
        /// </summary>
        public int Patient_Id
        {
            get
            {
                if (appt == null)
                    return 0;

                return appt.acctid;
            }
            set
            {
                if (appt == null)
                    return;

                if (!object.Equals(appt.acctid, value))
                {
                    appt.acctid = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Null when there is no appt; the date is stored separately from Start_Time.
        /// </summary>
        public DateTime? Start_Date
        {
            get
            {
                if (appt == null)
                    return null;

                return appt.date;
            }
            set
            {
                if (appt == null)
                    return;

                if (!object.Equals(appt.date, value))
                {
                    appt.date = value;
                    OnPropertyChanged();
                }
            }
        }
        /// <summary>
        /// Stored in appt.time, separately from Start_Date; null when there is no appt.
        /// </summary>
        public DateTime? Start_Time
        {
            get
            {
                if (appt == null)
                    return null;

                return appt.time;
            }
            set
            {
                if (appt == null)
                    return;

                if (!object.Equals(appt.time, value))
                {
                    appt.time = value;
                    OnPropertyChanged();
                }
            }
        }

        /// <summary>
        /// Reads false when there is no appt, and writes are ignored until appt is set.
        /// </summary>
        public bool Cancelled
        {
            get
            {
                if (appt == null)
                    return false;

                return appt.cancelled;
            }
            set
            {
                if (appt == null)
                    return;

                if (!object.Equals(appt.cancelled, value))
                {
                    appt.cancelled = value;
                    OnPropertyChanged();
                }
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Excluded from serialization, so handlers attached to the event are not serialized with
        /// the wrapper.
        /// </summary>
        [field:NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the calling property's name, so setting Location_Id raises
        /// PropertyChanged with "Location_Id".
        /// </summary>
        private void OnPropertyChanged([System.Runtime.CompilerServices.CallerMemberName] string name = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion

        #region Constructors

        public bool shouldSave = false;

        /// <summary>
        /// Leaves appt, parentApptWrapColl and idStr unset; Clone starts from this constructor and
        /// then fills in appt itself.
        /// </summary>
        public AppointmentDataWrapper()
        {
            
        }

        /// <summary>
        /// Creates a wrapper keyed by idStr within its collection; appt stays null until it is
        /// assigned, so the field-mapped properties return defaults until then.
        /// </summary>
        public AppointmentDataWrapper(AppointmentDataWrapperCollection parentApptWrapColl, string idStr, NORMETOErrorTracker errorTracker = null)
        {
            this.errorTracker = errorTracker;
            this.parentApptWrapColl = parentApptWrapColl;
            this.idStr = idStr;
        }

        /// <summary>
        /// Wraps an existing appointment for the given import type, leaving idStr and the parent
        /// collection unset.
        /// </summary>
        public AppointmentDataWrapper(Schedule appt, Import.ImportType importType)
        {
            this.appt = appt;
            this.importType = importType;
        }
        
        #endregion

        /// <summary>
        /// Returns false for every argument, so no wrapper, including this one, is reported as
        /// equal.
        /// </summary>
        public bool Equals(DataWrapper other)
        {
            return false;
        }

        /// <summary>
        /// Builds a fresh wrapper rather than a memberwise copy. Only the import type and a copy of
        /// appt, made by Schedule.Copy into a new Schedule, carry over. idStr, parentApptWrapColl,
        /// acctid and errorTracker stay unset, and apptAction falls back to Create.
        /// </summary>
        public object Clone(Import.ImportType importType)
        {
            AppointmentDataWrapper clone = new AppointmentDataWrapper();

            clone.ImportType = importType; // Set new Type for clone
            clone.appt = new Schedule();
            clone.appt.Copy(this.appt, true, true);

            return clone;
        }

        /// <summary>
        /// Forwards to save with the same arguments.
        /// </summary>
        public void Save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, Import.ImportMethod importMethod)
        {
            save(newData, existing, ref crystalDataIdentList, ref errorTracker, importMethod);
        }

        public void save(DataWrapper newData, DataWrapper existing, ref List<CrystalDataIdentifier> crystalDataIdentList, ref NORMETOErrorTracker errorTracker, Import.ImportMethod importMethod)
        {
            // Throws before touching the database when the import method is None, there is no
            // appt, or the account or location id is below 1; for example, a locid of 0 from an
            // unset Location_Id fails here.
            if (importMethod.Equals(Import.ImportMethod.None) || this.appt == null || this.appt.acctid < 1 || this.appt.locid < 1)
            {
                throw new Exception();
            }
            
            // The employee id is checked separately, with the same at-least-1 rule.
            if (this.appt.empid < 1)
            {
                throw new Exception();
            }

            // Create and Update take the same path; whether the row is inserted or updated is
            // decided below by schedid, not by the action.
            if (this.apptAction.Equals(AppointmentActionType.Create) || this.apptAction.Equals(AppointmentActionType.Update))
            {
                // Extra column and value pairs handed to sqlInsert or sqlUpdate; for import
                // methods other than the two below, the collection stays empty.
                SqlQueryConditionCollection sqlQueryConditionCollection = new SqlQueryConditionCollection();
                // Adds the visit id, the submitted flag, the action as an int and the appointment
                // payload.
                if (importMethod.Equals(Import.ImportMethod.EyecareLeadersXiMedicalWare))
                {
                    sqlQueryConditionCollection.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(new SqlColumn("ecl_imw_visit_id", SqlColumn.DataType.String), appt.eclImwVisitId)));
                    sqlQueryConditionCollection.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(new SqlColumn("ecl_imw_submitted", SqlColumn.DataType.Bool), appt.eclImwSubmitted)));
                    sqlQueryConditionCollection.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(new SqlColumn("ecl_imw_appt_action", SqlColumn.DataType.Int32), (int)appt.eclImwApptAction)));
                    // The payload is binary-serialized to a string, passed through CNIGZip.Zip,
                    // and stored as a LongBlob.
                    sqlQueryConditionCollection.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(new SqlColumn("ecl_imw_appt_data", SqlColumn.DataType.LongBlob), CNIGZip.Zip(NORMETOAdmin.BinarySerializeToString(appt.eclImwApptData)))));
                }
                else if (importMethod.Equals(Import.ImportMethod.EClinicalWorksXMI7))
                {
                    // Appends the type code and description to the notes after a blank line. For
                    // example, code "NP" with description "New" adds "NP - New", and a description
                    // alone adds " - New". This runs before the id check below, so notes are
                    // already changed if that check throws.
                    if (!String.IsNullOrEmpty(appt.mi7ApptTypeCode) || !String.IsNullOrEmpty(appt.mi7ApptTypeDescription))
                    {
                        appt.notes += Environment.NewLine + Environment.NewLine;
                        if (!String.IsNullOrEmpty(appt.mi7ApptTypeCode))
                            appt.notes += appt.mi7ApptTypeCode;
                        appt.notes += " - ";
                        if (!String.IsNullOrEmpty(appt.mi7ApptTypeDescription))
                            appt.notes += appt.mi7ApptTypeDescription;
                    }

                    // An XMI7 appointment must carry its HL7 appointment id; an empty one throws.
                    if (String.IsNullOrEmpty(appt.mi7Hl7ApptId))
                    {
                        throw new Exception(); // Should already have been validated
                    }

                    sqlQueryConditionCollection.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(new SqlColumn("mi7_hl7_appt_id", SqlColumn.DataType.String), appt.mi7Hl7ApptId)));
                    sqlQueryConditionCollection.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(new SqlColumn("mi7_appt_type_desc", SqlColumn.DataType.String), appt.mi7ApptTypeDescription)));
                    sqlQueryConditionCollection.setColumn(new SqlQueryCondition(
                        new SqlColumnValue(new SqlColumn("mi7_appt_type_code", SqlColumn.DataType.String), appt.mi7ApptTypeCode)));
                }

                // Passed to sqlUpdate with no conditions set.
                SqlQueryConditionCollection whereConditionColl = new SqlQueryConditionCollection();

                // A schedid below 1 is treated as having no database row yet, so the appointment
                // is inserted; otherwise the existing row is updated.
                if (appt.schedid < 1)
                {
                    // The insert is allowed to affect zero rows, but a false return still throws.
                    if (!appt.sqlInsert<Schedule>(NORMETOAdmin.DataViewType.None, sqlQueryConditionCollection, true/*allowZeroAffectedRows*/))
                    {
                        throw new Exception();
                    }
                }
                else
                {
                    if (!appt.sqlUpdate<Schedule>(sqlQueryConditionCollection, whereConditionColl, false))
                    {
                        throw new Exception();
                    }
                }
            }
            else if(this.apptAction.Equals(AppointmentActionType.Delete))
            {
                // Delete adds no extra columns; a failed sqlDelete throws.
                if (!appt.sqlDelete())
                {
                    throw new Exception();
                }
            }

            // Runs after any of the three actions and identifies the appointment by the acctid and
            // schedid that appt holds after the write.
            CrystalDataIdentifier apptIdent = new CrystalDataIdentifier(Import.CrystalDataType.Appointment,
                null, appt.acctid, null, appt.schedid, null);
            // Replaces any entry in the caller's list that matches by data type, table number and
            // id, so repeated saves of one appointment do not add duplicates.
            ValneVo.ReplaceMatching(ref crystalDataIdentList, apptIdent, CrystalDataIdentifier.CompareDataTypeAndTableNumberAndId());
        }

        /// <summary>
        /// Returns the shared comparer, creating it on first use; sorting a list of wrappers with
        /// it orders them by idStr.
        /// </summary>
        static public IComparer<AppointmentDataWrapper> CompareIdStr()
        {
            if (IdStrComparer == null)
            {
                IdStrComparer = new AppointmentDataWrapper.ComparerClasses.CompareIdStr();
            }

            return IdStrComparer;
        }
    }
}
