/*
 * Builds a UI control for one audit-logged data object and registers a ControlWrapper for it in a
 * shared collection. The setAndInit overloads copy their arguments into fields and call init. init
 * first picks the data object from the group for the requested data version, then creates the
 * wrapper and adds it to the collection. Next, on the UI thread of invokeCtrl, it has the subclass
 * create the control, turns that control into a UserControl, renames it and runs initSub. After
 * each UI-thread step, init returns true early if the background worker was cancelled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using normeto.opti.utilities;
using static normeto.libs.NORMETOControl;
using static normeto.libs.IxdeLor;

namespace normeto.libs
{
    /// <summary>
    /// Subclasses must supply initOriginalControl and may override initSub; the other steps are
    /// fixed here.
    /// </summary>
    public abstract class AuditLogControl
    {
        protected AuditLog_RecordAction.Task.TaskData procWrap;
        protected ThreadWrapper bwWrap;
        protected AuditLog_RecordAction auditLog;
        protected Control invokeCtrl;
        protected DataVersionType dataVersionType;
        protected ControlWrapper.Collection ctrlWrapColl;
        protected ControlWrapper parentCtrlWrap;
        protected Control linkCtrl;
        protected object reflGroupObj;
        protected List<int> indexList;
        protected bool show;

        protected object dataObj;
        protected ControlWrapper ctrlWrap;
        protected ControlWrapper linkCtrlWrap;

        /// <summary>
        /// Called on the UI thread during init; the result may be a Form, a UserControl or any
        /// other Control, and init wraps it accordingly.
        /// </summary>
        protected abstract Control initOriginalControl();

        public ControlWrapper CtrlWrap
        {
            get
            {
                return ctrlWrap;
            }
        }

        public AuditLogControl()
        {

        }

        public bool setAndInit(AuditLog_RecordAction.Task.TaskData procWrap, ThreadWrapper bwWrap, AuditLog_RecordAction auditLog,
            Control invokeCtrl, DataVersionType dataVersionType,
            ControlWrapper.Collection ctrlWrapColl, ControlWrapper parentCtrlWrap, Control linkCtrl, object reflGroupObj, object dataObj, int? index)
        {
            // Same call as the overload below, with show set to false, so the control is not
            // disabled or handed to the parent collection.
            return setAndInit(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType, ctrlWrapColl, parentCtrlWrap, linkCtrl, reflGroupObj, dataObj, index, false);
        }
        public bool setAndInit(AuditLog_RecordAction.Task.TaskData procWrap, ThreadWrapper bwWrap, AuditLog_RecordAction auditLog, 
            Control invokeCtrl, DataVersionType dataVersionType,
            ControlWrapper.Collection ctrlWrapColl, ControlWrapper parentCtrlWrap, Control linkCtrl, object reflGroupObj, object dataObj, int? index, bool show)
        {
            // A single index becomes a one-element list; with no index the list stays null, which
            // init and getCtrlName treat as having no index.
            List<int> indexList = null;
            if (index.HasValue)
                ValneVo.Add(ref indexList, index.Value);
            return setAndInit2(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType, ctrlWrapColl, parentCtrlWrap, linkCtrl, reflGroupObj, dataObj, indexList, show);
        }
        public bool setAndInit2(AuditLog_RecordAction.Task.TaskData procWrap, ThreadWrapper bwWrap, AuditLog_RecordAction auditLog,
            Control invokeCtrl, DataVersionType dataVersionType,
            ControlWrapper.Collection ctrlWrapColl, ControlWrapper parentCtrlWrap, Control linkCtrl, object reflGroupObj, object dataObj, List<int> indexList)
        {
            return setAndInit2(procWrap, bwWrap, auditLog, invokeCtrl, dataVersionType, ctrlWrapColl, parentCtrlWrap, linkCtrl, reflGroupObj, dataObj, indexList, false);
        }
        public bool setAndInit2(AuditLog_RecordAction.Task.TaskData procWrap, ThreadWrapper bwWrap, AuditLog_RecordAction auditLog,
            Control invokeCtrl, DataVersionType dataVersionType,
            ControlWrapper.Collection ctrlWrapColl, ControlWrapper parentCtrlWrap, Control linkCtrl, object reflGroupObj, object dataObj, List<int> indexList, bool show)
        {
            // init reads its inputs only from these fields, so each of them must be set before it
            // runs.
            this.procWrap = procWrap;
            this.bwWrap = bwWrap;
            this.auditLog = auditLog;
            this.invokeCtrl = invokeCtrl;
            this.dataVersionType = dataVersionType;
            this.ctrlWrapColl = ctrlWrapColl;
            this.parentCtrlWrap = parentCtrlWrap;
            this.linkCtrl = linkCtrl;
            this.reflGroupObj = reflGroupObj;
            this.dataObj = dataObj;
            this.indexList = indexList;
            this.show = show;

            return init();
        }

        /// <summary>
        /// Returns false if no data object is found for the version or if initSub fails; returns
        /// true on cancellation, so true alone does not prove the control was built.
        /// </summary>
        public bool init()
        {
            if (!setDataObj())
                return false;

            // With a parent that already has both controls and a link control, a link wrapper is
            // made under the parent, and the new wrapper hangs off that link wrapper with no
            // parent of its own, hosted by the collection's containingUserCtrl.
            if (parentCtrlWrap != null && parentCtrlWrap.ctrl != null && parentCtrlWrap.originalCtrl != null && linkCtrl != null)
            {
                //this is alllowed as long as none of the parents are global like "alllogsform" etc
                linkCtrlWrap = new ControlWrapper(ctrlWrapColl, parentCtrlWrap, linkCtrl, null, parentCtrlWrap.ctrl, parentCtrlWrap.originalCtrl, null, null);
                ctrlWrap = new ControlWrapper(ctrlWrapColl, null, null, null, ctrlWrapColl.containingUserCtrl, null, linkCtrlWrap, null);
            }
            else if (parentCtrlWrap != null && parentCtrlWrap.ctrl != null && parentCtrlWrap.originalCtrl != null)
                ctrlWrap = new ControlWrapper(ctrlWrapColl, parentCtrlWrap, null, null, parentCtrlWrap.ctrl, parentCtrlWrap.originalCtrl, null, null);
            else
                ctrlWrap = new ControlWrapper(ctrlWrapColl, null, null, null, ctrlWrapColl.containingUserCtrl, null, null, null);

            // Only the last index is stored on the wrapper, e.g. [2, 5] gives index 5; the full
            // list is used only in the control name.
            if (ValneVo.NotNullOrEmpty(indexList))
                ctrlWrap.index = indexList[indexList.Count - 1];

            ctrlWrap.dataObj = dataObj;
            // The wrapper is registered before its control exists, so an early return leaves it in
            // the list with ctrl unset.
            ValneVo.Add(ref ctrlWrapColl.ctrlWrapList, ctrlWrap);

            Control originalCtrl = null;
            UserControl userCtrl = null;

            UIHelper.UIThreadInvokeSync(invokeCtrl, (MethodInvoker)delegate
            {
                try
                {
                    originalCtrl = initOriginalControl();
                    if (originalCtrl != null && originalCtrl is I_AuditLog_Control)
                        ((I_AuditLog_Control)originalCtrl).correctControlsPreProc();
                }
                catch (Exception e)
                {
                    // An exception during creation is swallowed only when the worker was
                    // cancelled; otherwise it is rethrown out of the UI-thread call.
                    if (ThreadWrapper.cancelled(bwWrap)) return;
                    throw e;
                }
                if (originalCtrl != null)
                {
                    // Forms and plain controls are converted into a UserControl; an existing
                    // UserControl is used as is.
                    if (originalCtrl is Form)
                        userCtrl = NORMETOControl.convertFormToUserControl((Form)originalCtrl, bwWrap);
                    else if (originalCtrl is UserControl)
                        userCtrl = (UserControl)originalCtrl;
                    else
                        userCtrl = NORMETOControl.convertCtrlToUserControlContainingCtrl(originalCtrl);
                    // The original name is copied so that getCtrlName can build on it once
                    // ctrlWrap.ctrl is set.
                    userCtrl.Name = (originalCtrl.Name);
                }
            });
            if (ThreadWrapper.cancelled(bwWrap)) return true;

            // Must be assigned before the next step, because getCtrlName reads ctrlWrap.ctrl.Name.
            ctrlWrap.ctrl = userCtrl;
            ctrlWrap.originalCtrl = originalCtrl;

            UIHelper.UIThreadInvokeSync(invokeCtrl, (MethodInvoker)delegate
            {
                userCtrl.Name = (getCtrlName());
            });
            if (ThreadWrapper.cancelled(bwWrap)) return true;

            bool success = false;

            UIHelper.UIThreadInvokeSync(invokeCtrl, (MethodInvoker)delegate
            {
                // initSub runs on the UI thread, and its result becomes init's return value.
                success = initSub();
            });
            if (ThreadWrapper.cancelled(bwWrap)) return true;


            if (show)
            {
                //hide it in the mean time - don't show until everything is set
                UIHelper.UIThreadInvokeSync(invokeCtrl, (MethodInvoker)delegate
                {
                    // Every subcontrol of the new control is disabled, using
                    // AuditLog_Base.disableTypeList, before the wrapper is passed to its
                    // collection.
                    NORMETOControl.enable(false, true, AuditLog_Base.disableTypeList, NORMETOControl.getAllSubControls(ctrlWrap.ctrl));
                    ctrlWrap.parentColl.setCtrlWrap(ctrlWrap);
                });
            }

            return success;
        }

        /// <summary>
        /// Builds a name from the owner's name, the control's own name and each index, joined by
        /// underscores.
        /// </summary>
        private string getCtrlName()
        {
            var sb = new System.Text.StringBuilder();
            // The link wrapper's parent takes priority over the wrapper's own parent; in the link
            // case the wrapper has no parent of its own.
            if (ctrlWrap.linkCtrlWrap != null && ctrlWrap.linkCtrlWrap.parentCtrlWrap != null && ctrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl != null)
                sb.Append(ctrlWrap.linkCtrlWrap.parentCtrlWrap.ctrl.Name);
            else if (ctrlWrap.parentCtrlWrap != null && ctrlWrap.parentCtrlWrap.ctrl != null)
                sb.Append(ctrlWrap.parentCtrlWrap.ctrl.Name);

            // The separator is added only after a prefix, so with parent "grid", control "detail"
            // and indices [1, 3] the result is "grid_detail_1_3", and with no parent it is
            // "detail_1_3".
            if (sb.Length > 0)
                sb.Append("_");
            sb.Append(ctrlWrap.ctrl.Name);

            if (ValneVo.NotNullOrEmpty(indexList))
            {
                for (int i = 0; i < indexList.Count; i++)
                {
                    sb.Append("_");
                    sb.Append(indexList[i]);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// With no group, the dataObj passed in is kept. Pre falls back to the passed-in dataObj
        /// when the before-change side is empty, but any other version needs an after-change value
        /// or init fails.
        /// </summary>
        protected bool setDataObj()
        {
            if (reflGroupObj == null)
                return true;
            // For Pre, a missing before-change value leaves dataObj as passed in, and the method
            // still returns true.
            if (dataVersionType.Equals(DataVersionType.Pre))
            {
                if (reflGroupObj is ObjectReflection.Group)
                {
                    ObjectReflection.Group refGroup = (ObjectReflection.Group)reflGroupObj;
                    if (refGroup.objReflPre != null && refGroup.objReflPre.obj != null)
                        dataObj = refGroup.objReflPre.obj;
                }
                else if (reflGroupObj is ObjectField.Group)
                {
                    ObjectField.Group refGroup = (ObjectField.Group)reflGroupObj;
                    if (refGroup.objFieldPre != null && refGroup.objFieldPre.value != null)
                        dataObj = refGroup.objFieldPre.value;
                }
            }
            else
            {
                // Stays false when the group is of neither known type or has no after-change
                // value, and in either case init stops.
                bool setVal = false;
                if (reflGroupObj is ObjectReflection.Group)
                {
                    ObjectReflection.Group refGroup = (ObjectReflection.Group)reflGroupObj;
                    if (refGroup.objReflPost != null && refGroup.objReflPost.obj != null)
                    {
                        dataObj = refGroup.objReflPost.obj;
                        setVal = true;
                    }
                }
                else if (reflGroupObj is ObjectField.Group)
                {
                    ObjectField.Group refGroup = (ObjectField.Group)reflGroupObj;
                    if (refGroup.objFieldPost != null && refGroup.objFieldPost.value != null)
                    {
                        dataObj = refGroup.objFieldPost.value;
                        setVal = true;
                    }
                }
                if (!setVal)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Hook run on the UI thread after the control is named; the default reports success.
        /// </summary>
        protected virtual bool initSub()
        {
            return true;
        }
    }
}
