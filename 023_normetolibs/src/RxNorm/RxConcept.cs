/*
 * Plain result holders for the RxNorm wrappers. RxConceptGroup collects concepts under one term
 * type, RxConcept carries the fields copied from a reply and shows its STR name through ToString,
 * and RxConceptWrapper pairs one concept with a type.
 */
using normeto.opti.utilities;

namespace normeto.libs.RxNorm
{
    public class RxConceptGroup
    {
        public RxConcept[] rxConcept;
        public string type;
    }
    public class RxConcept
    {
        public string CUI;
        public string LAT;
        public string RXCUI;
        public string STR;
        public string SUPPRESS;
        public string SY;
        public string TTY;

        public override string ToString()
        {
            return STR;
        }
    }
    public class RxConceptWrapper
    {
        public string type;
        public RxConcept concept;
        public RxConceptWrapper(string type, RxConcept concept)
        {
            this.type = type;
            this.concept = concept;
        }
    }
}
