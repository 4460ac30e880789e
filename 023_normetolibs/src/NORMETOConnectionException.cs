using System;

namespace normeto.libs
{
    /// <summary>
    /// A database connection could not be made or was lost. Thrown to worker threads instead of
    /// prompting the user.
    /// </summary>
    public class NORMETOConnectionException : Exception
    {
        public NORMETOConnectionException() : base("The database connection was lost.")
        {
        }

        public NORMETOConnectionException(string message) : base(message)
        {
        }

        public NORMETOConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
