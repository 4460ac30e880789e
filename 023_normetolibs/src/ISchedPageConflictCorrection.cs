namespace normeto.libs
{
    /// <summary>
    /// A window that shows the result of a schedule conflict check; SchedConfCorr_Task hands it
    /// the finished task data.
    /// </summary>
    public interface ISchedPageConflictCorrection
    {
        void runComplete(SchedConf_TaskData procWrap, bool setLoading);
    }
}
