using System;
using System.ComponentModel;
using System.Reflection;

namespace VelteRix
{
    /// <summary>
    /// Detaches every handler from an object's events, so a control that is thrown away no longer
    /// holds (or is held by) its subscribers.
    /// </summary>
    public static class EventHelper
    {
        /// <summary>
        /// Clears the component's event list (WinForms keeps its events there) and every delegate
        /// field of the object and its base types. A null object is ignored.
        /// </summary>
        public static void RemoveAllEventHandlers(object obj)
        {
            if (obj == null) return;

            PropertyInfo eventsProp = obj.GetType().GetProperty("Events", BindingFlags.Instance | BindingFlags.NonPublic);
            if (eventsProp != null)
            {
                EventHandlerList list = eventsProp.GetValue(obj, null) as EventHandlerList;
                if (list != null) list.Dispose();
            }

            for (Type t = obj.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo fi in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (typeof(Delegate).IsAssignableFrom(fi.FieldType) && !fi.IsInitOnly)
                        fi.SetValue(obj, null);
                }
            }
        }
    }
}
