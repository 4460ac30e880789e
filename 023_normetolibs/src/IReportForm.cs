namespace normeto.libs
{
    /// <summary>
    /// A report window; Report_Task hands it the finished report data.
    /// </summary>
    public interface IReportForm
    {
        void runComplete(Report_TaskData repProcWrap);
    }
}
