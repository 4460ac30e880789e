namespace normeto.libs
{

    //Abstract: Has MySQL implementation, but others if we move to Linq, for example, in the future
    public abstract class DatabaseParameter : DatabaseUtilBase
    {

        /// <summary>
        /// Each driver-specific subclass forwards both to its wrapped driver parameter.
        /// </summary>
        public abstract string SourceColumn { get; set; }
        public abstract object Value { get; set; }

    }
}
