namespace normeto.libs
{
    using System;
    
    public partial class DataBean
    {
        
        #region CONVERSION
        /// <summary>
        /// Converts a decimal string to hundredths, dropping any digits past the second decimal
        /// place. For example, "12" gives 1200, "12." gives 1200, "12.5" gives 1250 and "12.345"
        /// gives 1234. Null or empty gives 0, and non-numeric text makes long.Parse throw.
        /// </summary>
        public long getLongFromFloat(string fl) //takes a string version of a float and returns a long (removing the decimal)
        {
            if(string.IsNullOrEmpty(fl))
                return 0;
            int strLength = fl.Length;
            int decimalpt = fl.IndexOf('.');
            if( decimalpt == -1 ) //if there is no decimal point
                return long.Parse(fl) * 100;
            else if( strLength == decimalpt || (strLength-1) == decimalpt )
                return long.Parse(fl.Substring(0,decimalpt)) * 100;
            else
            {
                string fraction = fl.Substring(decimalpt+1);
                if(fraction.Length == 1) fraction += "0";
                else if(fraction.Length > 2) fraction = fraction.Substring(0, 2);
                return ((long.Parse(fl.Substring(0,decimalpt)) * 100) + long.Parse(fraction));
            }
        }

        #endregion
    }
}
