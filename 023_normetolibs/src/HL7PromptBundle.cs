/*
 * Holds the per-patient prompt collections shown to the user and runs background work over them.
 * getPromptBundle hands out a new bundle for SyncAll and one shared, lazily built bundle for every
 * other sync task. The instance methods count verified collections and patients with missing data
 * while holding the bundle's lockObj, taking each collection's own lockObj inside it. Task.run
 * refreshes either every collection of a bundle or a single collection, and can push verified
 * patients to HL7 sync and drop them from an open HL7PromptForm. Task.taskCompleted then updates
 * the attached controls on the UI thread, and TaskData carries the task types, target and controls
 * and wires both Task methods into the base task.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using normeto.opti.utilities;

namespace normeto.libs
{
  [Serializable()]
  public class HL7PromptBundle
  {
    #region Static vars and methods
    /// <summary>
    /// Shared bundle for non-SyncAll tasks; it stays null until getPromptBundle first builds it and
    /// is then handed to every later caller.
    /// </summary>
    static private HL7PromptBundle mainHiePromptBundle = null;
    static private bool mainHiePromptBundle_isInit = false;
    static readonly private object mainHiePromptBundle_lockObj = new object();
    /// <summary>
    /// SyncAll gets a new, unshared bundle on each call, so several patients can be processed
    /// without touching the shared one; any other task type gets the same instance every time.
    /// </summary>
    static public HL7PromptBundle getPromptBundle(HL7Sync.Task.TaskData.TaskType hl7SyncProcessTask)
    {
      if (hl7SyncProcessTask.Equals(HL7Sync.Task.TaskData.TaskType.SyncAll))
      {
        //Help process multiple patients at once
        return new HL7PromptBundle();
      }
      else
      {
        // Double-checked: the unlocked test skips the lock once the bundle exists, and the second
        // test inside the lock stops two threads that both saw false from each building an
        // instance.
        if (!mainHiePromptBundle_isInit)
        {
          lock (mainHiePromptBundle_lockObj)
          {
            if (!mainHiePromptBundle_isInit)
            {
              mainHiePromptBundle = new HL7PromptBundle();
              mainHiePromptBundle_isInit = true;
            }
          }
        }
        return mainHiePromptBundle;
      }
    }
    #endregion

    #region Public vars, N + 1 constructors
    /// <summary>
    /// Counters for ids within this bundle; lastPromptCollOrderId is advanced by
    /// getNextPromptCollOrderId under lockObj, while the other two are plain public fields with no
    /// locking shown here.
    /// </summary>
    public long lastPromptCollOrderId = 0;
    public long lastPromptId = 0;
    public long lastPromptGroupId = 0;
    /// <summary>
    /// Exposes the same lock the bundle's own methods take, so outside code that touches
    /// promptCollAcctidSortedList can serialise with them.
    /// </summary>
    public object LockObj
    {
      get
      {
        return lockObj;
      }
    }
    readonly object lockObj = new object();//used to lock the prompt colls
    public List<HL7PromptCollection> promptCollAcctidSortedList;
    public bool dontRemoveVerified = false;//If true, will not remove those PromptCollections that are verified when HL7PromptBundle is refreshed
    public HL7PromptBundle()
    {
      // The field has no initialiser, so it is always null here and every bundle starts with an
      // empty list; the list-taking constructor then replaces it.
      if (promptCollAcctidSortedList == null) promptCollAcctidSortedList = new List<HL7PromptCollection>();
    }
    public HL7PromptBundle(bool dontRemoveVerified) : this()
    {
      this.dontRemoveVerified = dontRemoveVerified;
    }
    /// <summary>
    /// Ignoring the lockObjs contained within the HL7PromptBundle containing these HL7PromptCollections and containing each HL7PromptCollections,
    /// best not to call this unless you are in the constructor of HL7PromptBundle
    /// as tha lockObjs will be locked at a later time when the opportunity arises
    /// </summary>
    /// <param name="promptCollAcctidSortedList"></param>
    public HL7PromptBundle(List<HL7PromptCollection> promptCollAcctidSortedList) : this()
    {
      // The list is stored as given, so the caller and the bundle hold the same list; a null
      // argument leaves the field null.
      this.promptCollAcctidSortedList = promptCollAcctidSortedList;
    }

    #endregion

    #region Public methods
    /// <summary>
    /// Call this as oppose to directly accessing the lastPromptCollOrderId variable
    /// </summary>
    /// <returns></returns>
    public long getNextPromptCollOrderId()
    {
      // Increment and read happen under one lock so two callers never get the same id; starting
      // from 0, the first call returns 1 and the second 2.
      lock (lockObj)
      {
        lastPromptCollOrderId++;
        return lastPromptCollOrderId;
      }
    }
    /// <summary>
    /// Synchronzized
    /// </summary>
    /// <param name="promptBundle"></param>
    /// <returns></returns>
    static public bool NotNullOrEmpty(HL7PromptBundle promptBundle)
    {
      if (promptBundle == null) return false;
      lock (promptBundle.lockObj)
      {
        if (!ValneVo.NotNullOrEmpty(promptBundle.promptCollAcctidSortedList)) return false;
        // True only when at least one collection passes isReady; a bundle whose collections are
        // all not ready counts as empty, as do a null bundle and a null or empty list.
        foreach (HL7PromptCollection promptColl in promptBundle.promptCollAcctidSortedList) if (HL7PromptCollection.isReady(promptColl)) return true;
        return false;
      }
    }

    /// <summary>
    /// Synchronized
    /// </summary>
    /// <param name="promptBundle"></param>
    /// <param name="notVerifiedCount">Number of HL7PromptCollections that are not verified</param>
    /// <returns></returns>
    static public bool allVerified(HL7PromptBundle promptBundle, out int notVerifiedCount)
    {
      notVerifiedCount = 0;
      // A null bundle gives false with a count of 0, unlike a bundle with an empty list, which
      // gives true.
      if (promptBundle == null) return false;
      return promptBundle.allVerified(out notVerifiedCount);
    }
    /// <summary>
    /// Synchronized
    /// </summary>
    /// <param name="notVerifiedCount">Number of HL7PromptCollections that are not verified</param>
    /// <returns></returns>
    public bool allVerified(out int notVerifiedCount)
    {
      lock (lockObj)
      {
        notVerifiedCount = 0;
        // No collections means nothing is unverified, so the result is true with a count of 0.
        if (!ValneVo.NotNullOrEmpty(promptCollAcctidSortedList)) return true;
        bool foundNonVerify = false;
        bool foundVerify = true;
        foreach (HL7PromptCollection promptColl in promptCollAcctidSortedList)
        {
          if (!promptColl.isVerified())
          {
            foundNonVerify = true;
            notVerifiedCount++;
          }
          else
          {
            foundVerify = true;
          }
        }

        // foundVerify starts out true, so the result turns on foundNonVerify alone: with three
        // collections of which one is unverified, this returns false and notVerifiedCount is 1.
        return !foundNonVerify && foundVerify;
      }
    }
    /// <summary>
    /// Synchronized
    /// </summary>
    /// <returns></returns>
    public int getNumberOfPatsWithDemographicsMissing()
    {
      // Lock order is the bundle's lockObj first, then each collection's lockObj inside it.
      lock (lockObj)
      {
        if (!ValneVo.NotNullOrEmpty(promptCollAcctidSortedList)) return 0;
        int counter = 0;
        foreach (HL7PromptCollection promptColl in promptCollAcctidSortedList)
        {
          lock (promptColl.lockObj)
          {
            if (!ValneVo.NotNullOrEmpty(promptColl.list))
            {
              continue;
            }

            foreach (HL7Prompt prompt in promptColl.list)
            {
              // A prompt counts only if it is missing, not ignored and Demographic; the break
              // makes each collection add at most 1, so a collection with three such prompts still
              // adds 1.
              if (prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Missing) && !prompt.shouldIgnoreResult() && prompt.infoType.Equals(HL7Prompt.InfoType.Demographic))
              {
                counter++;
                break;
              }
            }
          }
        }
        return counter;
      }
    }
    /// <summary>
    /// Synchronized
    /// </summary>
    /// <returns></returns>
    public int getNumberOfPatsWithMedRecDataMissing()
    {
      lock (lockObj)
      {
        if (!ValneVo.NotNullOrEmpty(promptCollAcctidSortedList)) return 0;
        int counter = 0;
        foreach (HL7PromptCollection promptColl in promptCollAcctidSortedList)
        {
          lock (promptColl.lockObj)
          {
            if (!ValneVo.NotNullOrEmpty(promptColl.list)) continue;
            foreach (HL7Prompt prompt in promptColl.list)
            {
              // Same rule as the demographics count but for every info type other than
              // Demographic, so a collection missing both kinds is counted by both methods.
              if (prompt.infoStatus.Equals(HL7Prompt.InfoStatus.Missing) && !prompt.shouldIgnoreResult() && !prompt.infoType.Equals(HL7Prompt.InfoType.Demographic))
              {
                counter++;
                break;
              }
            }
          }
        }
        return counter;
      }
    }

    #endregion

    #region Static classes
    /// <summary>
    /// Static entry points that TaskData hands to the base task: run does the work, and
    /// taskCompleted updates the controls afterwards.
    /// </summary>
    public class Task : NORMETOTask
    {
      public static void run(NORMETOTaskData data)
      {
        // Anything other than a HL7PromptBundle.TaskData, null included, is rejected with a plain
        // Exception.
        if (data == null || !(data is HL7PromptBundle.TaskData)) throw (new Exception());

        TaskData taskData = (TaskData)data;
        // On cancellation the method just returns, skipping runToEnd.
        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

        LoadingProgressCtrl loadingProgressTimer = null;
        // The first LoadingProgressCtrl in ctrlList, if any, becomes the progress display; without
        // one the tracker is built with null.
        if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
        {
          foreach (object ctrl in taskData.ctrlList)
          {
            if (!(ctrl is LoadingProgressCtrl)) continue;
            loadingProgressTimer = (LoadingProgressCtrl)ctrl;
            break;
          }
        }
        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;
        ProgressTracker progressTracker = new ProgressTracker(loadingProgressTimer);
        if (loadingProgressTimer != null) loadingProgressTimer.initFromProgressTracker(progressTracker, taskData.threadWrap);
        if (ThreadWrapper.cancelled(taskData.threadWrap)) return;

        // RefreshBundle takes precedence: when the list holds both it and RefreshCollection, only
        // the bundle branch runs.
        if (ValneVo.Contains(taskData.taskList, HL7PromptBundle.TaskData.TaskType.RefreshBundle))
        {
          //N actions per promptColl
          System.Threading.Monitor.Enter(taskData.promptBundle);
          // The monitor on the bundle object itself, separate from its lockObj, is held around
          // this check; NotNullOrEmpty then takes lockObj as well.
          if (NotNullOrEmpty(taskData.promptBundle))
          {
            lock (taskData.promptBundle.lockObj)
            {
              // Each collection is budgeted 5 actions plus 1 for clean up, plus 1 more when
              // HL7Sync is requested: 4 collections with HL7Sync give 4 * 7 = 28 actions.
              progressTracker.TotalActions = ValneVo.getCount(taskData.promptBundle.promptCollAcctidSortedList) * (5 + 1 + (ValneVo.Contains(taskData.taskList, TaskData.TaskType.HL7Sync) ? 1 : 0));//+1 for clean up
            }
            System.Threading.Monitor.Exit(taskData.promptBundle);
            // Re-entered here; this hold is the one the first loop pass releases.
            System.Threading.Monitor.Enter(taskData.promptBundle);
            bool enteredPromptBundle = false;
            lock (taskData.promptBundle.lockObj)
            {
              // The bundle monitor is held only while element i is read and is released before
              // refreshData, while lockObj stays held for the whole loop; pass 0 uses the enter
              // above, later passes enter again.
              for (int i = 0; i < ValneVo.getCount(taskData.promptBundle.promptCollAcctidSortedList); i++)
              {
                enteredPromptBundle = true;
                if (i != 0) System.Threading.Monitor.Enter(taskData.promptBundle);
                HL7PromptCollection promptColl = taskData.promptBundle.promptCollAcctidSortedList[i];
                System.Threading.Monitor.Exit(taskData.promptBundle);
                promptColl.refreshData(null, progressTracker, data.threadWrap);
                //HL7 Sync
                if (ValneVo.Contains(taskData.taskList, HL7PromptBundle.TaskData.TaskType.HL7Sync))
                {
                  // Only verified collections are synced; unverified ones are only refreshed and
                  // do not reach the extra action.
                  if (promptColl.isVerified())
                  {
                    if (ValneVo.NotNullOrEmpty(taskData.ctrlList))
                    {
                      HL7PromptForm form = null;
                      foreach (object ctrl in taskData.ctrlList)
                      {
                        if (!(ctrl is HL7PromptForm)) continue;
                        form = (HL7PromptForm)ctrl;
                        break;
                      }
                      // The verified patient is removed from the form's own bundle list and its
                      // matching tab page, both found by acctid, under the monitor on the form's
                      // bundle and then its lockObj; without a match nothing is removed.
                      if (form != null && form.promptBundle != null)
                      {
                        lock (form.promptBundle)
                        {
                          int? foundAtIndex = null;
                          lock (form.promptBundle.lockObj)
                          {
                            HL7PromptCollection foundHL7PromptColl = ValneVo.SearchList_GetFirstMatching(promptColl, form.promptBundle.promptCollAcctidSortedList, HL7PromptCollection.CompareAcctid(),
                              false, out foundAtIndex);
                            if (foundHL7PromptColl != null && foundAtIndex != null)
                            {
                              // The tab page is looked for only after the collection was found and
                              // removed.
                              form.promptBundle.promptCollAcctidSortedList.RemoveAt((int)foundAtIndex);
                              int? tabPageIndex = null;
                              HL7PromptForm.TabPageWrapper tabPageWrap = ValneVo.SearchList_GetFirstMatching(
                                new HL7PromptForm.TabPageWrapper(promptColl), form.tabPageWrapAcctidSortedList, HL7PromptForm.TabPageWrapper.CompareAcctid(), false, out tabPageIndex);
                              if (tabPageWrap != null && tabPageIndex != null)
                              {
                                form.tabPageWrapAcctidSortedList.RemoveAt((int)tabPageIndex);
                              }
                            }
                          }
                        }
                      }
                    }
                    // The sync runs whether or not a form was found or a match removed.
                    progressTracker.addLog("Syncing HL7 data for Patient");
                    NORMETOAdmin.hl7SyncPatient(promptColl.acctid, HL7Action.ActionType.Update);
                    progressTracker.incrementAction();
                  }
                }
              }
            }
            // If the loop body never ran, the enter from before the loop is still held and is
            // released here; otherwise the last pass already released it.
            if (!enteredPromptBundle) System.Threading.Monitor.Exit(taskData.promptBundle);
          }
          else System.Threading.Monitor.Exit(taskData.promptBundle);
        }
        else if (ValneVo.Contains(taskData.taskList, HL7PromptBundle.TaskData.TaskType.RefreshCollection) && taskData.promptColl != null)
        {
          // One collection is budgeted the same 6 actions as one collection in a bundle refresh
          // without HL7Sync.
          progressTracker.TotalActions = 6;
          taskData.promptColl.refreshData(null, progressTracker, taskData.threadWrap);
        }

        // Finishes the tracker whichever branch ran, including when neither matched.
        progressTracker.runToEnd();
      }
      public static void taskCompleted(NORMETOTaskData data)
      {
        if (data == null || !(data is HL7PromptBundle.TaskData)) throw (new Exception());

        TaskData taskData = (TaskData)data;
        // With no controls attached there is nothing to update.
        if (!ValneVo.NotNullOrEmpty(taskData.ctrlList)) return;
        foreach (object ctrl in taskData.ctrlList)
        {
          if (ctrl is HL7PromptForm)
          {
            HL7PromptForm promptForm = (HL7PromptForm)ctrl;
            // After a bundle refresh the main status bar and then the form are refreshed, each by
            // a synchronous call on the UI thread; the form step is skipped once the form is
            // disposed.
            if (ValneVo.Contains(taskData.taskList, TaskData.TaskType.RefreshBundle))
            {
              //Refresh the status bar from the prompt bundle
              UIHelper.UIThreadInvokeSync(NORMETOAdmin.mainPageCntrl, new MethodInvoker(delegate ()
              {
                IMainPageStatusBar statusBar = NORMETOAdmin.mainPage.getStatusBar();
                statusBar.refreshFromHl7PromptBundle(taskData.promptBundle);
              }));

              //Reload data in main table
              if (!promptForm.IsDisposed) UIHelper.UIThreadInvokeSync(promptForm, new MethodInvoker(delegate ()
              {
                bool hasPrompts = promptForm.refreshFromBundle();
                promptForm.enableControls(true);
              }));
            }
            else if (ValneVo.Contains(taskData.taskList, TaskData.TaskType.RefreshCollection))
            {
              //Refresh the stats
              if (!promptForm.IsDisposed) UIHelper.UIThreadInvokeSync(promptForm, new MethodInvoker(delegate ()
              {
                promptForm.refreshStats();
              }));
            }
          }
          else if (ctrl is hl7_promptCtrl)
          {
            hl7_promptCtrl promptCtrl = (hl7_promptCtrl)ctrl;
            if (promptCtrl.IsDisposed) continue;
            // Uses UIThreadInvoke rather than the Sync variant used for the form, and acts only
            // for RefreshCollection; disposed controls are skipped.
            UIHelper.UIThreadInvoke(promptCtrl, new MethodInvoker(delegate ()
            {
              if (ValneVo.Contains(taskData.taskList, TaskData.TaskType.RefreshCollection))
              {
                promptCtrl.reload();
                promptCtrl.enableControls(true);
              }
            }));
          }
          else if (ctrl is LoadingProgressCtrl)
          {
            LoadingProgressCtrl loadingProgressCtrl = (LoadingProgressCtrl)ctrl;
            if (loadingProgressCtrl.IsDisposed) continue;
            UIHelper.UIThreadInvoke(loadingProgressCtrl, new MethodInvoker(delegate ()
            {
              // The progress control is taken off its parent form if it is still there, then
              // disposed, all on the UI thread.
              if (loadingProgressCtrl.ParentForm != null)
                if (loadingProgressCtrl.ParentForm.Controls.Contains(loadingProgressCtrl))
                  loadingProgressCtrl.ParentForm.Controls.Remove(loadingProgressCtrl);
              VelteRix.BasicUtilities.Dispose(loadingProgressCtrl);
            }));
          }
        }
      }
    }
    public class TaskData : NORMETOTaskData
    {
      public enum TaskType { RefreshBundle, RefreshCollection, HL7Sync }

      public List<TaskType> taskList;//Can contain RefreshBundle and HL7Sync both, in that order
      public HL7PromptBundle promptBundle;
      public HL7PromptCollection promptColl;//If not null, refresh this
      /// <summary>
      /// Passes a null control list, so taskCompleted returns without updating anything.
      /// </summary>
      public TaskData(List<TaskType> taskList, HL7PromptBundle promptBundle)
        : this(taskList, promptBundle, null)
      { }
      public TaskData(List<TaskType> taskList, HL7PromptBundle promptBundle, List<object> ctrlList)
        : this(ctrlList, null, null)
      {
        this.taskList = taskList;
        this.promptBundle = promptBundle;
      }
      /// <summary>
      /// Single-collection task; promptBundle stays null.
      /// </summary>
      public TaskData(List<TaskType> taskList, HL7PromptCollection promptColl, List<object> ctrlList)
        : this(ctrlList, null, null)
      {
        this.taskList = taskList;
        this.promptColl = promptColl;
      }
      /// <summary>
      /// Every other constructor ends here, which registers Task.run as the action and
      /// Task.taskCompleted as the completion callback and marks the task async.
      /// </summary>
      public TaskData(List<object> ctrlList, string logLine, decimal? percentComplete)
        : base(new TaskAction(Task.run), new TaskCompleted(Task.taskCompleted), null, false, false, false, ctrlList, false)
      {
        async = true;
      }
    }
    #endregion
  }
}
