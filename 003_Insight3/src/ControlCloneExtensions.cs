using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Insight3
{
    /// <summary>
    /// Copies of controls for printing: a new control of the same type carrying the designer
    /// settings (the properties the designer would write) of the original, without its children
    /// or event handlers.
    /// </summary>
    public static class ControlCloneExtensions
    {
        public static T Clone<T>(this T ctrl) where T : Control
        {
            if (ctrl == null) return null;
            T copy = (T)Activator.CreateInstance(ctrl.GetType());
            foreach (PropertyDescriptor pd in TypeDescriptor.GetProperties(ctrl))
            {
                if (pd.IsReadOnly || pd.SerializationVisibility == DesignerSerializationVisibility.Hidden
                    || pd.Name == "Parent" || pd.Name == "Controls" || pd.Name == "Site" || pd.Name == "WindowTarget")
                    continue;
                try { pd.SetValue(copy, pd.GetValue(ctrl)); }
                catch (Exception) { }
            }
            return copy;
        }
    }
}
