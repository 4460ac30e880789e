namespace IxraRio
{
    /// <summary>
    /// Every field is plain text. The constructor sets each one to an empty string, so none is null
    /// unless a caller assigns null.
    /// </summary>
    public class LogEntry
    {
        public LogEntry()
        {
            this.Date = string.Empty;
            this.Employee = string.Empty;
            this.Notes = string.Empty;
            this.Time = string.Empty;
        }

        /// <summary>
        /// Gets or sets a date.
        /// </summary>
        public string Date { get; set; }
        /// <summary>
        /// Gets or sets an employee.
        /// </summary>
        public string Employee { get; set; }
        /// <summary>
        /// Gets or sets log notes.
        /// </summary>
        public string Notes { get; set; }
        /// <summary>
        /// Gets or sets a time.
        /// </summary>
        public string Time { get; set; }
    }
}
