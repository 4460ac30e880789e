/*
 * Null-safe emptiness check for List_ThreadSafe<T>: null gives false, otherwise the instance
 * decides.
 */
using System.Collections.Generic;


namespace normeto.opti.utilities
{
    // modified List<T>
    public static class List_ThreadSafe
    {
        
        public static bool NotNullOrEmpty<T>(List_ThreadSafe<T> listTs)
        {
            if (listTs == null)
                return false;

            return listTs.NotNullOrEmpty();
        }
    }
}
