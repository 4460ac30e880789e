using System.Collections.Generic;

namespace normeto.libs
{
    // The hand-offs to an outside practice system (a point-of-sale or online scheduler) that
    // NORMETOAdmin keeps (registerExternal.../getExternal...). Written from the callers in 023, 009
    // and 036 and from renlato's Convert, which implements them.

    public interface IExternalPatientSearchHandler
    {
        string getExternalSystemName();
        string[] returnSearchOptions();
        Pat[] returnPatsMatching(ExternalPatientSearchCriteria criteria, out AuditLog_RecordAction.AddWrapper alAddWrap);
        Patient getPatient(int patientIdPOS, bool ignoreerrors = false);
        Patient mergePatient(Patient newPat, Patient oldPat);
        bool updatePatient(Patient pat);
    }

    public interface IExternalRXHandler
    {
        string getExternalSystemName();
        bool updatePatientRX(MedComp mc, Employee doctor, int posid);
    }

    public interface IExternalBillingHandler
    {
        void addBillingCode(ExternalBillingProcedure procedure);
        void updateBillingCode(ExternalBillingProcedure procedure);
        void removeBillingCode(ExternalBillingProcedure procedure);
        void addDiagnosisCode(ExternalBillingDiagnosis diagnosis);
        void removeDiagnosisCode(ExternalBillingDiagnosis diagnosis);
    }

    public interface IExternalEmployeeSupplier
    {
        List<Employee> getExternalList(Employee[] oldEmps);
    }

    public interface IExternalBillCodeSupplier
    {
        List<ExternalBillingCode> getExternalBillCodes();
    }

    public interface IExternalInsuranceSupplier
    {
        List<Insurance> getExternalInsurance();
        bool areEqual(Insurance a, Insurance b);
    }

    public interface IExternalContactsSupplier
    {
        List<ExternalContactLens> getContactInfo();
    }

    public interface IExternalRecordLocker
    {
        string checkIfLockExistsIfNotCreateLock(int posRecordId, int associateId, string hostname);
        bool removeLock(int lockid);
        bool removeLocks(string hostname);
    }

    public interface IExternalDiagnosisCodeSupplier
    {
        List<DiagCode> getExternalDiagCodes(NORMETOAdmin admin);
    }
}
