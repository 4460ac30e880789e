/*
 * Base for the Interface types: id, kind, version and modified date; one constructor presets kind.
 */
namespace normeto.opti.renlato
{
    using System;

    public class WebBase
    {
        public DateTime? dateModified;
        public int id;
        public string kind;
        public long version;

        public WebBase() { }

        public WebBase(string pKind)
        {
            this.kind = pKind;
        }
    }
}
