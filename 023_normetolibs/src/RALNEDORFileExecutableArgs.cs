namespace normeto.libs
{
    /// <summary>
    /// A file type the program opens itself: a saved file whose name ends with filext is handed
    /// to the delegate instead of the shell.
    /// </summary>
    public class RALNEDORFileExecutableArgs
    {
        public delegate void executeFile(string filename);

        public string filext;
        private executeFile execDelegate;

        public RALNEDORFileExecutableArgs(string filext, executeFile execDelegate)
        {
            this.filext = filext;
            this.execDelegate = execDelegate;
        }

        public void exec(string filename)
        {
            if (execDelegate != null) execDelegate(filename);
        }
    }
}
