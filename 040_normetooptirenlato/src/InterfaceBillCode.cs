/*
 * Carries one billing procedure code with its description, completion time and nullable usage
 * flags.
 */
namespace normeto.opti.renlato
{
    public class InterfaceBillCode : WebBase
    {
        public string procedureCode;
        public int? timeToComplete;
        public string description;
        public bool? quickPickList;
        public bool? isFullExam;
        public bool? isFrame;
    }
}
