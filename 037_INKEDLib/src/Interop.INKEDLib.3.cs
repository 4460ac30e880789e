using System;
using System.Runtime.InteropServices;
namespace INKEDLib
{
    // The rest of the InkEdit type library that the interop fragment names: the event interface,
    // its delegates and the ink types that appear in signatures. Written from their use in
    // Interop.INKEDLib.cs and .2.cs (no one in the program calls them: the pages use Microsoft.Ink).

    public interface _IInkEditEvents
    {
        void RecognitionResult(IInkRecognitionResult pResCtx);
        void Gesture(IInkCursor Cursor, IInkStrokes Strokes, object GestureRecords, ref bool Cancel);
        void Stroke(IInkCursor Cursor, IInkStrokeDisp Stroke, ref bool Cancel);
        void MouseMove(short Button, short Shift, int x, int y);
        void Click();
        void DblClick();
        void KeyPress(ref int KeyAscii);
        void MouseDown(short Button, short Shift, int x, int y);
        void MouseUp(short Button, short Shift, int x, int y);
        void KeyUp(ref int KeyCode, short Shift);
        void KeyDown(ref int KeyCode, short Shift);
        void SelChange();
        void Change();
    }

    public delegate void _IInkEditEvents_RecognitionResultEventHandler(IInkRecognitionResult pResCtx);
    public delegate void _IInkEditEvents_GestureEventHandler(IInkCursor Cursor, IInkStrokes Strokes, object GestureRecords, ref bool Cancel);
    public delegate void _IInkEditEvents_StrokeEventHandler(IInkCursor Cursor, IInkStrokeDisp Stroke, ref bool Cancel);
    public delegate void _IInkEditEvents_MouseMoveEventHandler(short Button, short Shift, int x, int y);
    public delegate void _IInkEditEvents_ClickEventHandler();
    public delegate void _IInkEditEvents_DblClickEventHandler();
    public delegate void _IInkEditEvents_KeyPressEventHandler(ref int KeyAscii);
    public delegate void _IInkEditEvents_MouseDownEventHandler(short Button, short Shift, int x, int y);
    public delegate void _IInkEditEvents_MouseUpEventHandler(short Button, short Shift, int x, int y);
    public delegate void _IInkEditEvents_KeyUpEventHandler(ref int KeyCode, short Shift);
    public delegate void _IInkEditEvents_KeyDownEventHandler(ref int KeyCode, short Shift);
    public delegate void _IInkEditEvents_SelChangeEventHandler();
    public delegate void _IInkEditEvents_ChangeEventHandler();

    /// <summary>
    /// The event side of the control: one add_/remove_ pair an event, as _IInkEditEvents_EventProvider
    /// implements them.
    /// </summary>
    public interface _IInkEditEvents_Event
    {
        void add_RecognitionResult(_IInkEditEvents_RecognitionResultEventHandler handler);
        void remove_RecognitionResult(_IInkEditEvents_RecognitionResultEventHandler handler);
        void add_Gesture(_IInkEditEvents_GestureEventHandler handler);
        void remove_Gesture(_IInkEditEvents_GestureEventHandler handler);
        void add_Stroke(_IInkEditEvents_StrokeEventHandler handler);
        void remove_Stroke(_IInkEditEvents_StrokeEventHandler handler);
        void add_MouseMove(_IInkEditEvents_MouseMoveEventHandler handler);
        void remove_MouseMove(_IInkEditEvents_MouseMoveEventHandler handler);
        void add_Click(_IInkEditEvents_ClickEventHandler handler);
        void remove_Click(_IInkEditEvents_ClickEventHandler handler);
        void add_DblClick(_IInkEditEvents_DblClickEventHandler handler);
        void remove_DblClick(_IInkEditEvents_DblClickEventHandler handler);
        void add_KeyPress(_IInkEditEvents_KeyPressEventHandler handler);
        void remove_KeyPress(_IInkEditEvents_KeyPressEventHandler handler);
        void add_MouseDown(_IInkEditEvents_MouseDownEventHandler handler);
        void remove_MouseDown(_IInkEditEvents_MouseDownEventHandler handler);
        void add_MouseUp(_IInkEditEvents_MouseUpEventHandler handler);
        void remove_MouseUp(_IInkEditEvents_MouseUpEventHandler handler);
        void add_KeyUp(_IInkEditEvents_KeyUpEventHandler handler);
        void remove_KeyUp(_IInkEditEvents_KeyUpEventHandler handler);
        void add_KeyDown(_IInkEditEvents_KeyDownEventHandler handler);
        void remove_KeyDown(_IInkEditEvents_KeyDownEventHandler handler);
        void add_SelChange(_IInkEditEvents_SelChangeEventHandler handler);
        void remove_SelChange(_IInkEditEvents_SelChangeEventHandler handler);
        void add_Change(_IInkEditEvents_ChangeEventHandler handler);
        void remove_Change(_IInkEditEvents_ChangeEventHandler handler);
    }

    public interface IInkCursor { }
    public interface IInkStrokes { }
    public interface IInkRecognitionResult { }
    public interface IInkDisp { }
    public interface IInkDrawingAttributes { }
    public interface IInkExtendedProperties { }
    public interface IInkTransform { }
    public interface IMoniker { }

    public enum InkBoundingBoxMode
    {
        IBBM_Default = 0,
        IBBM_NoCurveFit = 1,
        IBBM_CurveFit = 2,
        IBBM_PointsOnly = 3,
        IBBM_Union = 4,
    }

    [Flags]
    public enum TabletHardwareCapabilities
    {
        THWC_Integrated = 1,
        THWC_CursorMustTouch = 2,
        THWC_HardProximity = 4,
        THWC_CursorsHavePhysicalIds = 8,
    }

    public enum TabletPropertyMetricUnit
    {
        TPMU_Default = 0,
        TPMU_Inches = 1,
        TPMU_Centimeters = 2,
        TPMU_Degrees = 3,
        TPMU_Radians = 4,
        TPMU_Seconds = 5,
        TPMU_Pounds = 6,
        TPMU_Grams = 7,
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct tagRECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public struct tagFORMATETC
    {
        public ushort cfFormat;
        public IntPtr ptd;
        public uint dwAspect;
        public int lindex;
        public uint tymed;
    }
}
