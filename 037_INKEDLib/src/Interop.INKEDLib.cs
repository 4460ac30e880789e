/*
 * Connects the InkEdit control's COM connection-point events to .NET delegates. The event provider
 * is built around a connection-point container. On the first add_X call it looks up the connection
 * point and starts a shared sink list. Each add_X creates a new _IInkEditEvents_SinkHelper holding
 * only that handler, advises it with COM, and stores it with its cookie. When COM raises an event
 * on a sink, the sink passes it to its delegate if that slot is set; remove_X unadvises the first
 * matching sink and releases the connection point once the list held only that one.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
namespace INKEDLib
{

    /// <summary>
    /// Receives control events as an implementation of _IInkEditEvents. ClassInterfaceType.None
    /// means COM reaches it only through the interfaces it implements, not through a generated
    /// class interface. The provider fills exactly one delegate field per instance. Every other
    /// event method on that instance finds its field null and returns without effect, so one
    /// control event reaches each sink but runs only the handlers registered for it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _IInkEditEvents_SinkHelper : _IInkEditEvents
    {
        /// <summary>
        /// Passes the recognition result object through unchanged. With no handler attached to this
        /// sink, the event is silently ignored.
        /// </summary>
        public void RecognitionResult(IInkRecognitionResult pResCtx)
        {
            // This null test is what lets a sink built for some other event ignore this one.
            if (
                        this.m_RecognitionResultDelegate != null
                    )
            {
                this.m_RecognitionResultDelegate(pResCtx);
            }
        }

        /// <summary>
        /// Cancel is a ref parameter, so a handler that sets it changes the value seen by the COM
        /// caller after this method returns. GestureRecords is passed on as an untyped object; its
        /// contents are left to the handler.
        /// </summary>
        public void Gesture(IInkCursor Cursor, IInkStrokes Strokes, object GestureRecords, ref bool Cancel)
        {
            if (
                        this.m_GestureDelegate != null
                    )
            {
                // Cursor, Strokes and GestureRecords are handed over as received. Only Cancel can
                // flow back.
                this.m_GestureDelegate(Cursor, Strokes, GestureRecords, ref Cancel);
            }
        }

        /// <summary>
        /// Same pattern as Gesture: the handler may set Cancel by reference to report back to the
        /// caller that raised the stroke event.
        /// </summary>
        public void Stroke(IInkCursor Cursor, IInkStrokeDisp Stroke, ref bool Cancel)
        {
            if (
                        this.m_StrokeDelegate != null
                    )
            {
                this.m_StrokeDelegate(Cursor, Stroke, ref Cancel);
            }
        }

        /// <summary>
        /// Button and Shift arrive as short values and the coordinates as int. All four are
        /// forwarded without conversion or range checks.
        /// </summary>
        public void MouseMove(short Button, short Shift, int x, int y)
        {
            if (
                        this.m_MouseMoveDelegate != null
                    )
            {
                this.m_MouseMoveDelegate(Button, Shift, x, y);
            }
        }

        /// <summary>
        /// Takes no arguments; it only calls the Click delegate when one is attached to this sink.
        /// </summary>
        public void Click()
        {
            if (
                        this.m_ClickDelegate != null
                    )
            {
                this.m_ClickDelegate();
            }
        }

        /// <summary>
        /// Like Click, but for the double-click event and its own delegate slot.
        /// </summary>
        public void DblClick()
        {
            if (
                        this.m_DblClickDelegate != null
                    )
            {
                this.m_DblClickDelegate();
            }
        }

        /// <summary>
        /// KeyAscii is passed by reference, so a handler can replace the key value and the new
        /// value goes back to the caller.
        /// </summary>
        public void KeyPress(ref int KeyAscii)
        {
            if (
                        this.m_KeyPressDelegate != null
                    )
            {
                this.m_KeyPressDelegate(ref KeyAscii);
            }
        }

        /// <summary>
        /// Same argument layout as MouseMove, forwarded to the MouseDown slot.
        /// </summary>
        public void MouseDown(short Button, short Shift, int x, int y)
        {
            if (
                        this.m_MouseDownDelegate != null
                    )
            {
                this.m_MouseDownDelegate(Button, Shift, x, y);
            }
        }

        /// <summary>
        /// Same argument layout as MouseMove, forwarded to the MouseUp slot.
        /// </summary>
        public void MouseUp(short Button, short Shift, int x, int y)
        {
            if (
                        this.m_MouseUpDelegate != null
                    )
            {
                this.m_MouseUpDelegate(Button, Shift, x, y);
            }
        }

        /// <summary>
        /// KeyCode is by reference and may be changed by the handler; Shift is passed by value and
        /// cannot flow back.
        /// </summary>
        public void KeyUp(ref int KeyCode, short Shift)
        {
            if (
                        this.m_KeyUpDelegate != null
                    )
            {
                this.m_KeyUpDelegate(ref KeyCode, Shift);
            }
        }

        /// <summary>
        /// Mirrors KeyUp, using the KeyDown delegate slot.
        /// </summary>
        public void KeyDown(ref int KeyCode, short Shift)
        {
            if (
                        this.m_KeyDownDelegate != null
                    )
            {
                this.m_KeyDownDelegate(ref KeyCode, Shift);
            }
        }

        /// <summary>
        /// Argument-free notification forwarded to the SelChange slot when set.
        /// </summary>
        public void SelChange()
        {
            if (
                        this.m_SelChangeDelegate != null
                    )
            {
                this.m_SelChangeDelegate();
            }
        }

        /// <summary>
        /// Argument-free notification forwarded to the Change slot when set.
        /// </summary>
        public void Change()
        {
            if (
                        this.m_ChangeDelegate != null
                    )
            {
                this.m_ChangeDelegate();
            }
        }

        /// <summary>
        /// One slot per event. These fields are public so the provider can assign and compare them
        /// directly. For any sink the provider creates, at most one of these is non-null.
        /// </summary>
        public _IInkEditEvents_RecognitionResultEventHandler m_RecognitionResultDelegate;
        public _IInkEditEvents_GestureEventHandler m_GestureDelegate;
        public _IInkEditEvents_StrokeEventHandler m_StrokeDelegate;
        public _IInkEditEvents_MouseMoveEventHandler m_MouseMoveDelegate;
        public _IInkEditEvents_ClickEventHandler m_ClickDelegate;
        public _IInkEditEvents_DblClickEventHandler m_DblClickDelegate;
        public _IInkEditEvents_KeyPressEventHandler m_KeyPressDelegate;
        public _IInkEditEvents_MouseDownEventHandler m_MouseDownDelegate;
        public _IInkEditEvents_MouseUpEventHandler m_MouseUpDelegate;
        public _IInkEditEvents_KeyUpEventHandler m_KeyUpDelegate;
        public _IInkEditEvents_KeyDownEventHandler m_KeyDownDelegate;
        public _IInkEditEvents_SelChangeEventHandler m_SelChangeDelegate;
        public _IInkEditEvents_ChangeEventHandler m_ChangeDelegate;
        /// <summary>
        /// Cookie returned by Advise for this sink. remove_X passes it to Unadvise to detach
        /// exactly this connection. It holds zero from construction until add_X stores the real
        /// value.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Internal, so only code in this assembly can create sinks. It sets each field to the
        /// value the runtime default would already give: zero for the cookie and null for every
        /// delegate.
        /// </summary>
        internal _IInkEditEvents_SinkHelper() : base()
        {
            this.m_dwCookie = 0;
            this.m_RecognitionResultDelegate = null;
            this.m_GestureDelegate = null;
            this.m_StrokeDelegate = null;
            this.m_MouseMoveDelegate = null;
            this.m_ClickDelegate = null;
            this.m_DblClickDelegate = null;
            this.m_KeyPressDelegate = null;
            this.m_MouseDownDelegate = null;
            this.m_MouseUpDelegate = null;
            this.m_KeyUpDelegate = null;
            this.m_KeyDownDelegate = null;
            this.m_SelChangeDelegate = null;
            this.m_ChangeDelegate = null;
        }
    }
    internal sealed partial class _IInkEditEvents_EventProvider : _IInkEditEvents_Event, IDisposable
    {
        /// <summary>
        /// Every live sink created by add_X, in the order added. Removal scans from index 0, so
        /// with duplicates the earliest matching sink is removed first. Init creates it, and the
        /// last successful removal sets it to null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Connection point for the event interface. It is null before the first add_X and again
        /// after the last sink is removed; add_X treats null as the signal to run Init.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPoint m_ConnectionPoint;
        /// <summary>
        /// Asks the container given to the constructor for the connection point of the event
        /// interface whose IID is built below, then starts a new empty sink list. Callers run it
        /// under the lock and only when m_ConnectionPoint is null, because each call replaces the
        /// list.
        /// </summary>
        void Init()
        {
            System.Runtime.InteropServices.UCOMIConnectionPoint tmpConnectionPoint = null;
            // The System.Guid(byte[]) constructor requires exactly 16 bytes and throws
            // ArgumentException for any other length.
            System.Guid IID_Icontrol = new System.Guid(new byte[] {
            (byte) 0x97,
            (byte) 0xB7,
            (byte) 0xB0,
            (byte) 0xE3,
            (byte) 0x2E,
            (byte) 0xA7,
            (byte) 0xDB,
            (byte) 0x46,
            (byte) 0xA0,
            (byte) 0xD7,
            (byte) 0x6C,
            (byte) 0x9E,
            (byte) 0xBA,
            (byte) 0x8E,
            (byte) 0x9B,
            (byte) 0xBC});
            // If this lookup throws, the exception leaves add_X before any sink exists.
            // m_ConnectionPoint stays null, so a later add_X tries Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref IID_Icontrol, out tmpConnectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.UCOMIConnectionPoint)tmpConnectionPoint;
            // The list is created only after the connection point was found, so the two fields
            // become non-null together.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }
        /// <summary>
        /// Subscribes a recognition-result handler. Under the lock it runs Init if needed, creates
        /// a sink, and advises it to get a cookie. It then stores the cookie and handler on the
        /// sink and appends the sink to the shared list. Adding the same handler twice creates two
        /// sinks and two COM connections, so it would be called twice per event.
        /// </summary>
        public void add_RecognitionResult(_IInkEditEvents_RecognitionResultEventHandler handler)
        {
            // Every add_X and remove_X locks this same object, because they all share
            // m_ConnectionPoint and m_aEventSinkHelpers across all event kinds.
            System.Threading.Monitor.Enter(this);
            try
            {
                // Lazy setup: nothing touches COM until the first handler of any kind is attached.
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                // A separate sink per handler gives each subscription its own cookie, so one
                // handler can be detached without disturbing the others.
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                // Advise runs before the delegate is assigned. An event delivered in that gap
                // reaches the sink with a null slot and is dropped. If Advise throws, the sink is
                // never added to the list.
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_RecognitionResultDelegate = handler;
                // Only sinks that advised successfully reach the list, so every entry has a valid
                // cookie for Unadvise.
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                // Runs on both normal exit and exception, so a failed Init or Advise never leaves
                // the lock held.
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches one recognition-result handler. It scans the sink list for the first sink whose
        /// RecognitionResult slot equals the handler, removes it, and unadvises its cookie. If the
        /// list held only that sink, it also releases the connection point. A handler that is not
        /// found leaves everything unchanged.
        /// </summary>
        public void remove_RecognitionResult(_IInkEditEvents_RecognitionResultEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The count is taken before any removal. The test below therefore reads "was this
                // the only sink?" rather than "is the list now empty?".
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                // With an empty list the loop body never runs, and the call does nothing.
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // Delegate equality compares the target and method of the handlers, not
                        // reference identity. A freshly created delegate for the same method on
                        // the same object therefore matches. Sinks for other events have null here
                        // and are skipped.
                        if (((_eventSink.m_RecognitionResultDelegate != null) && ((_eventSink.m_RecognitionResultDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            // The sink leaves the list before Unadvise runs. If Unadvise throws,
                            // the sink is already gone from the list.
                            m_aEventSinkHelpers.RemoveAt(index);
                            // The stored cookie tells the connection point which advised sink to
                            // drop.
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            // Example: with three sinks, count is 3, so after removing one the
                            // method stops and the connection point stays in use by the other two.
                            if (count > 1)
                                break;
                            // Reached only when count was 1, so the list is now empty. The
                            // connection point is released, and both fields are cleared so the
                            // next add_X runs Init afresh.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        // Because every successful match ends with break, the index shift caused
                        // by RemoveAt never affects the scan.
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Same sequence as add_RecognitionResult, but the handler goes into m_GestureDelegate. The
        /// new sink is its own COM connection even when sinks for other events already exist.
        /// </summary>
        public void add_Gesture(_IInkEditEvents_GestureEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                // The connection point may be shared with sinks of any other event kind; only the
                // first add of any kind triggers Init.
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                // The assignment comes after Advise, so gesture events raised during Advise are
                // not delivered to this handler.
                _eventSink.m_GestureDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Same scan as remove_RecognitionResult, but matching on m_GestureDelegate. Removing a
        /// gesture handler never detaches a sink created for another event, since those sinks have
        /// null in this slot.
        /// </summary>
        public void remove_Gesture(_IInkEditEvents_GestureEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_GestureDelegate != null) && ((_eventSink.m_GestureDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            // Other sinks still use the connection point, so it must stay alive
                            // here.
                            if (count > 1)
                                break;
                            // The last sink of any kind is gone at this point, so the connection
                            // point's COM reference is released.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a stroke handler through its own new sink, following the same lock, lazy Init,
        /// Advise and append steps as the other add_X methods.
        /// </summary>
        public void add_Stroke(_IInkEditEvents_StrokeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_StrokeDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first sink whose Stroke slot equals the handler. Adding the same handler
        /// twice means it must be removed twice before its calls stop.
        /// </summary>
        public void remove_Stroke(_IInkEditEvents_StrokeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        // The null check comes first, so Equals is only called on a slot that
                        // holds a handler.
                        if (((_eventSink.m_StrokeDelegate != null) && ((_eventSink.m_StrokeDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a mouse-move handler. Because mouse moves are frequent, each sink added here
        /// means another COM callback for every move the control reports.
        /// </summary>
        public void add_MouseMove(_IInkEditEvents_MouseMoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_MouseMoveDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches one mouse-move sink. The scan stops at the first match, so other sinks holding
        /// an equal delegate stay attached.
        /// </summary>
        public void remove_MouseMove(_IInkEditEvents_MouseMoveEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_MouseMoveDelegate != null) && ((_eventSink.m_MouseMoveDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            // count still holds the size before RemoveAt: a value of 2 means one
                            // sink remains, and the connection is kept.
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a click handler. The sink's other slots stay null, so it reacts to no other
        /// event.
        /// </summary>
        public void add_Click(_IInkEditEvents_ClickEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_ClickDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches one click sink by delegate equality and cookie, using the same rules as the
        /// other remove_X methods.
        /// </summary>
        public void remove_Click(_IInkEditEvents_ClickEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_ClickDelegate != null) && ((_eventSink.m_ClickDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            // Only here, once no sink of any kind remains, is the shared
                            // connection point released.
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a double-click handler in the DblClick slot of a new sink.
        /// </summary>
        public void add_DblClick(_IInkEditEvents_DblClickEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_DblClickDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first sink whose DblClick slot equals the handler, if any.
        /// </summary>
        public void remove_DblClick(_IInkEditEvents_DblClickEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_DblClickDelegate != null) && ((_eventSink.m_DblClickDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a key-press handler. Because the sink passes KeyAscii by reference, a handler
        /// registered here can change the key value returned to the caller.
        /// </summary>
        public void add_KeyPress(_IInkEditEvents_KeyPressEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_KeyPressDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first sink whose KeyPress slot equals the handler; an unknown handler
        /// leaves the list and connection untouched.
        /// </summary>
        public void remove_KeyPress(_IInkEditEvents_KeyPressEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_KeyPressDelegate != null) && ((_eventSink.m_KeyPressDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a mouse-down handler through a new advised sink.
        /// </summary>
        public void add_MouseDown(_IInkEditEvents_MouseDownEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_MouseDownDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first matching mouse-down sink.
        /// </summary>
        public void remove_MouseDown(_IInkEditEvents_MouseDownEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_MouseDownDelegate != null) && ((_eventSink.m_MouseDownDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            // Removal from the list happens before Unadvise, the same order as in
                            // every other remove_X.
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a mouse-up handler through a new advised sink.
        /// </summary>
        public void add_MouseUp(_IInkEditEvents_MouseUpEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_MouseUpDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first matching mouse-up sink.
        /// </summary>
        public void remove_MouseUp(_IInkEditEvents_MouseUpEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_MouseUpDelegate != null) && ((_eventSink.m_MouseUpDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a key-up handler. The KeyCode value it receives is by reference.
        /// </summary>
        public void add_KeyUp(_IInkEditEvents_KeyUpEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_KeyUpDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first matching key-up sink.
        /// </summary>
        public void remove_KeyUp(_IInkEditEvents_KeyUpEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_KeyUpDelegate != null) && ((_eventSink.m_KeyUpDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a key-down handler. The KeyCode value it receives is by reference.
        /// </summary>
        public void add_KeyDown(_IInkEditEvents_KeyDownEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_KeyDownDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first matching key-down sink.
        /// </summary>
        public void remove_KeyDown(_IInkEditEvents_KeyDownEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_KeyDownDelegate != null) && ((_eventSink.m_KeyDownDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a selection-change handler through a new advised sink.
        /// </summary>
        public void add_SelChange(_IInkEditEvents_SelChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_SelChangeDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first matching selection-change sink.
        /// </summary>
        public void remove_SelChange(_IInkEditEvents_SelChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_SelChangeDelegate != null) && ((_eventSink.m_SelChangeDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Attaches a change handler through a new advised sink.
        /// </summary>
        public void add_Change(_IInkEditEvents_ChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                if ((object)m_ConnectionPoint == null)
                {
                    Init();
                }
                _IInkEditEvents_SinkHelper _eventSink = new _IInkEditEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(_eventSink, out cookie);
                _eventSink.m_dwCookie = cookie;
                _eventSink.m_ChangeDelegate = handler;
                m_aEventSinkHelpers.Add(_eventSink);
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Detaches the first matching change sink. As with every remove_X, the connection point is
        /// released only when this was the sole remaining sink.
        /// </summary>
        public void remove_Change(_IInkEditEvents_ChangeEventHandler handler)
        {
            System.Threading.Monitor.Enter(this);
            try
            {
                int count = m_aEventSinkHelpers.Count;
                int index = 0;
                if (0 < count)
                {
                    do
                    {
                        _IInkEditEvents_SinkHelper _eventSink = (_IInkEditEvents_SinkHelper)m_aEventSinkHelpers[index];
                        if (((_eventSink.m_ChangeDelegate != null) && ((_eventSink.m_ChangeDelegate.Equals(handler) ? 1 : 0) != 0)))
                        {
                            m_aEventSinkHelpers.RemoveAt(index);
                            m_ConnectionPoint.Unadvise(_eventSink.m_dwCookie);
                            if (count > 1)
                                break;
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                            break;
                        }
                        index = 1 + index;
                    }
                    while (index < count);
                }
            }
            finally
            {
                System.Threading.Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Stores the container cast to UCOMIConnectionPointContainer. For a COM object this cast
        /// queries the interface and throws InvalidCastException if it is missing. No connection
        /// point is looked up until the first add_X.
        /// </summary>
        public _IInkEditEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (System.Runtime.InteropServices.UCOMIConnectionPointContainer)container;
        }
        /// <summary>
        /// Invokes the instance's Finalize method through reflection, then calls
        /// GC.SuppressFinalize so the garbage collector skips finalization for this instance
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            System.GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Set once by the constructor and read only by Init when a connection point is needed.
        /// </summary>
        private System.Runtime.InteropServices.UCOMIConnectionPointContainer m_ConnectionPointContainer;
    }

    /// <summary>
    /// Two-value setting with explicitly fixed integers. The number passed across COM does not
    /// change if the members are reordered.
    /// </summary>
    public enum AppearanceConstants
    {
        rtfFlat = 0,
        rtfThreeD = 1,
    }
    /// <summary>
    /// Two-value border setting with explicitly fixed integers, for the same reason as
    /// AppearanceConstants.
    /// </summary>
    public enum BorderStyleConstants
    {
        rtfNoBorder = 0,
        rtfFixedSingle = 1,
    }
    /// <summary>
    /// Dispatch IDs for the control's members, numbered 0 to 35 without gaps. A late-bound call
    /// names a member by this number, so changing a value points calls at a different member.
    /// </summary>
    [TypeLibType((short)0x0010)]
    public enum DISPID_InkEdit
    {
        DISPID_Text = 0,
        DISPID_TextRTF = 1,
        DISPID_Hwnd = 2,
        DISPID_DisableNoScroll = 3,
        DISPID_Locked = 4,
        DISPID_Enabled = 5,
        DISPID_MaxLength = 6,
        DISPID_MultiLine = 7,
        DISPID_ScrollBars = 8,
        DISPID_RTSelStart = 9,
        DISPID_RTSelLength = 10,
        DISPID_RTSelText = 11,
        DISPID_SelAlignment = 12,
        DISPID_SelBold = 13,
        DISPID_SelCharOffset = 14,
        DISPID_SelColor = 15,
        DISPID_SelFontName = 16,
        DISPID_SelFontSize = 17,
        DISPID_SelItalic = 18,
        DISPID_SelRTF = 19,
        DISPID_SelUnderline = 20,
        DISPID_DragIcon = 21,
        DISPID_Status = 22,
        DISPID_UseMouseForInput = 23,
        DISPID_InkMode = 24,
        DISPID_InkInsertMode = 25,
        DISPID_RecoTimeout = 26,
        DISPID_DrawAttr = 27,
        DISPID_Recognizer = 28,
        DISPID_Factoid = 29,
        DISPID_SelInk = 30,
        DISPID_SelInksDisplayMode = 31,
        DISPID_Recognize = 32,
        DISPID_GetGestStatus = 33,
        DISPID_SetGestStatus = 34,
        DISPID_Refresh = 35,
    }
    /// <summary>
    /// Dispatch IDs for the event interface. The numbers are not contiguous: 1 to 10 are used, 11
    /// to 20 are not, then 21 to 24.
    /// </summary>
    [TypeLibType((short)0x0010)]
    public enum DISPID_InkEditEvents
    {
        DISPID_IeeChange = 1,
        DISPID_IeeSelChange = 2,
        DISPID_IeeKeyDown = 3,
        DISPID_IeeKeyUp = 4,
        DISPID_IeeMouseUp = 5,
        DISPID_IeeMouseDown = 6,
        DISPID_IeeKeyPress = 7,
        DISPID_IeeDblClick = 8,
        DISPID_IeeClick = 9,
        DISPID_IeeMouseMove = 10,
        DISPID_IeeCursorDown = 21,
        DISPID_IeeStroke = 22,
        DISPID_IeeGesture = 23,
        DISPID_IeeRecognitionResult = 24,
    }
    /// <summary>
    /// COM interface declaration bound to the fixed IID in the Guid attribute. InterfaceIsIUnknown
    /// means it derives directly from IUnknown and calls go by vtable slot, so these methods must
    /// stay in this order. ComConversionLoss records that some type information could not be
    /// carried into the managed signatures.
    /// </summary>
    [ComImport]
    [ComConversionLoss]
    [Guid("0000010F-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAdviseSink
    {
        /// <summary>
        /// With ComImport, InternalCall means the runtime routes the call to the COM object and
        /// there is no managed body. The storage medium arrives only as a raw IntPtr, so reading it
        /// is up to the receiver.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteOnDataChange([In] ref tagFORMATETC pformatetc, [ComAliasName("INKEDLib.wireASYNC_STGMEDIUM")] [In] IntPtr pStgmed);
        /// <summary>
        /// The aspect comes as an unsigned value and the index as a signed one, both passed by
        /// value.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteOnViewChange([In] uint dwAspect, [In] int lindex);
        /// <summary>
        /// The moniker is marshaled as a COM interface pointer.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteOnRename([MarshalAs(UnmanagedType.Interface)] [In] IMoniker pmk);
        /// <summary>
        /// Takes no arguments; the slot position alone identifies the call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteOnSave();
        /// <summary>
        /// Last vtable slot of the interface; any method added after it would change the slot
        /// numbering expected by callers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        void RemoteOnClose();
    }
}
