/*
 * Plain data holder for one billing code: its procedure code and modifiers, fee, duration,
 * description and flags, mostly nullable so an unset value stays distinct from zero or false.
 */
namespace normeto.libs
{
    public class ExternalBillingCode
    {
        public string billingCode;
        public string procedureCode;
        public string[] procedureCodeModifiers;

        public int? duration;
        public string description;
        public string category;
        public bool? isTaxed;
        public bool? showOpti;
        public bool? showRoutingSlip;
        public bool? isFullExam;
        public bool? isFrame;
        public bool? isMisc;
        public bool? includeHL7;
        public string place;
        public string type;

        public decimal? fee;
    }
}
