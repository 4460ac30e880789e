#region

using System;
using VelteRix;
using MySql.Data.MySqlClient;
 
using System.Data.Common;
using GaldeRel;

#endregion

namespace normeto.libs {
    /// <summary>
    /// Wraps a driver exception and sorts it by message text into retry, throw or reinsert cases.
    /// With no exception or an empty message, every check returns false.
    /// </summary>
    public class DatabaseException : DatabaseUtilBase {
        protected Exception exception;

        public Exception ExceptionProp {
            get {
                return exception;
            }
        } //ExceptionProp

        public DatabaseException() {
        } //Constructor

        public DatabaseException(Exception exception) {
            this.exception = exception;
        } //Constructor

        public string Message {
            get {
                if (exception == null)
                    return null;
                return exception.Message;
            } //get
        } //Message

        public Boolean ShouldRetryCommand() {
            if (exception == null || String.IsNullOrEmpty(Message))
                return false;
            // Lowercased so matching ignores case. Full tables and schema errors are not retried,
            // since repeating the same command gives the same error.
            var lcMessage = Message.ToLower();
            if (lcMessage.Contains("is full") || lcMessage.Contains("incorrect table definition")
                || lcMessage.Contains("there can only be one auto column and it must be defined as a key"))
                return false;
            return true;
        } //ShouldRetryCommand

        public Boolean ShouldThrowException() {
            // Unlike ShouldRetryCommand, this match is case-sensitive. Full tables and oversized
            // packets are raised to the caller.
            if (exception == null || String.IsNullOrEmpty(Message))
                return false;
            else if (Message.Contains("is full") || Message.Contains("Got a packet bigger than 'max_allowed_packet'"))
                return true;
            return false;
        } //ShouldThrowException

        //Row 1206(or whatever) is full means MyISAM write buffer is full. Deleting original row and re-inserting data worked.
        public Boolean ShouldReInsertRow() {
            if (exception == null || String.IsNullOrEmpty(Message))
                return false;
            else if (Message.Contains("is full"))
                return true;
            return false;
        } //ShouldReInsertRow

        //Row 1206(or whatever) is full means MyISAM write buffer is full. Deleting original row and re-inserting data worked.
        public Boolean ShouldReInsertRowAndDeleteOriginal() {
            if (exception == null || String.IsNullOrEmpty(Message))
                return false;
            else if (Message.Contains("is full"))
                return true;
            return false;
        } //ShouldReInsertRowAndDeleteOriginal
    } //Class DatabaseException

    /// <summary>
    /// The subclasses differ only in the exception type they accept; all sorting lives in the base.
    /// </summary>
    public class DatabaseExceptionMysql : DatabaseException {
        public DatabaseExceptionMysql(MySqlException exception) {
            this.exception = exception;
        } //Constructor
    } //Class DatabaseExceptionMysql

    public class DatabaseExceptionMysql687 : DatabaseException {
        public DatabaseExceptionMysql687(MySql.Data687.MySqlClient.MySqlException exception2) {
            this.exception = exception2;
        } //Constructor
    } //Class DatabaseExceptionMysql687
} //Namespace
