using System;
using System.Collections.Generic;
using normeto.opti.utilities;

/// <summary>
/// Overridden NORMETO utilities
/// </summary>
namespace normeto.libs.Analytics
{
    /// <summary>
    /// This is a specific implementation of NORMETOTaskData, which is utilized by the specific implementation of NORMETOTask
    /// </summary>
    public class Analytics_TaskData : NORMETOTaskData
    {
        /// <summary>
        /// run checks UpdateCustomerAnalytics before UpdateMachineAnalytics, whatever their order
        /// in actionList.
        /// </summary>
        public enum AnalyticsAction
        {
            None,
            UpdateMachineAnalytics,
            UpdateCustomerAnalytics
        };
        public List<AnalyticsAction> actionList;
        public bool prePopulateWithPrevious;
        public bool upload;
        public int empid;
        public DateTime date;
        /// <summary>
        /// Stored as int and cast to the SurveyCategories enums by attemptAnalyticsPrompt. The
        /// meaning of subCategory depends on category.
        /// </summary>
        public int category;
        public int subCategory;
        /// <summary>
        /// Filled by the survey dialog and saved as the answer.
        /// </summary>
        public int result;
        public object xmlObj;

        /// <summary>
        /// Sets the TaskAction and TaskCompleted
        /// </summary>
        /// <param name="taskAction"></param>
        /// <param name="taskCompleted"></param>
        public Analytics_TaskData(TaskAction taskAction, TaskCompleted taskCompleted)
            : base(taskAction, taskCompleted)
        {
            // Only this constructor creates the action list. The survey constructor leaves it
            // null, which run treats as nothing to do.
            this.actionList = new List<AnalyticsAction>();
        }

        /// <summary>
        /// Sets the TaskAction, an indication of asynchronous
        /// </summary>
        /// <param name="taskAction"></param>
        /// <param name="async"></param>
        public Analytics_TaskData(TaskAction taskAction, bool async, bool prePopulateWithPrevious, bool upload, int empid, DateTime date, int category, int subCategory, object xmlObj = null)
            : base(taskAction, null)
        {
            // Stored on the base task data.
            this.async = async;
            this.prePopulateWithPrevious = prePopulateWithPrevious;
            this.upload = upload;
            this.empid = empid;
            this.date = date;
            this.category = category;
            this.subCategory = subCategory;
            this.xmlObj = xmlObj;
        }
    }
}
