using System;
using System.Collections.Generic;
using System.Text;

namespace normeto.libs
{
    /// <summary>
    /// A saved set of directions (sigs) for one medication form, as the SIG editors and the
    /// medication window pass it. The two flags say whether the editor shows and enables the
    /// form picker.
    /// </summary>
    [Serializable]
    public class sigList
    {
        public string Form;
        public List<MedOrderSIG> SIG;
        public bool ShowFormControl;
        public bool EnableFormControl;

        public sigList() { }

        public sigList(string form, List<MedOrderSIG> sig, bool showFormControl, bool enableFormControl)
        {
            Form = form;
            SIG = sig;
            ShowFormControl = showFormControl;
            EnableFormControl = enableFormControl;
        }

        /// <summary>
        /// The directions joined with "; ", each as MedOrderSIG.ToString gives it.
        /// </summary>
        public static string ToString(List<MedOrderSIG> sigs)
        {
            if (sigs == null) return string.Empty;
            StringBuilder sb = new StringBuilder();
            foreach (MedOrderSIG s in sigs)
            {
                if (s == null) continue;
                if (sb.Length > 0) sb.Append("; ");
                sb.Append(s.ToString());
            }
            return sb.ToString();
        }

        public override string ToString()
        {
            return ToString(SIG);
        }
    }
}
