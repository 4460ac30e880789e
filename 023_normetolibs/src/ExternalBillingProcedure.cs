/*
 * Plain data holders for billing entries on an account: a procedure with code, modifiers, bill id
 * and quantity, and a diagnosis with code, description and primary flag.
 */
namespace normeto.libs
{
    public class ExternalBillingProcedure
    {
        public int? acctid;
        public string procedureCode;
        public string[] procedureCodeModifiers;
        public string billid;
        public string description;
        public int? quantity;

        public ExternalBillingProcedure()
        {
        }
    }

    public class ExternalBillingDiagnosis
    {
        public int? acctid;
        public string diagnosisCode;
        public string description;
        public bool? primary;
    }
}
