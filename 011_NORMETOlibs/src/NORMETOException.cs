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
    }//NORMETOException
}
