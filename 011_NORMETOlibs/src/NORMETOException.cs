using System;

namespace normeto.libs
{
    public class NORMETOException : Exception
    {
        public NORMETOException()
            : base()
        {
            // The fixed text "Page Not Saved" is carried in Source, while Message keeps the
            // default.
            this.Source = "Page Not Saved";    
        }

        /// <summary>
        /// source names the part that failed (e.g. an integration); message says what happened.
        /// </summary>
        public NORMETOException(string source, string message)
            : base(message)
        {
            this.Source = source;
        }
    }//NORMETOException
}
