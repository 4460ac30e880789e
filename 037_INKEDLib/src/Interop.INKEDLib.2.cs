/*
 * Declares COM interfaces through which managed code reaches native ink objects: a rectangle, a
 * stroke and a tablet. Each interface is marked ComImport with a fixed GUID, so casting a
 * runtime-callable wrapper to it performs a QueryInterface for that GUID, and every InternalCall
 * member forwards to the native object with no managed body. TypeLibType(4160) combines FDual and
 * FDispatchable, so members are reachable both through vtable slots, which follow declaration
 * order, and through IDispatch by their DispId. Because of this, members must not be reordered,
 * inserted or removed. Geometry moves between the interfaces as IInkRectangle: strokes return
 * bounding boxes and accept rectangles for clipping and scaling, and tablets report their input
 * area the same way.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace INKEDLib
{
	/// <summary>
	/// Represents a rectangle as four edge integers. Its accessors and methods all exchange them in
	/// Top, Left, Bottom, Right order, so positional callers must follow that order rather than
	/// assume left-first.
	/// </summary>
	[Guid("9794FF82-6071-4717-8A8B-6AC7C64A686E")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IInkRectangle
	{
		/// <summary>
		/// Getter and setter share DispId 1, so IDispatch callers reach them as property-get and
		/// property-put on the same identifier; [param: In] marshals the set value one way only.
		/// </summary>
		[DispId(1)]
		int Top { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(1)][param: In] set; }

		[DispId(2)]
		int Left { [MethodImpl(MethodImplOptions.InternalCall)][DispId(2)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(2)][param: In] set; }

		[DispId(3)]
		int Bottom { [MethodImpl(MethodImplOptions.InternalCall)][DispId(3)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(3)][param: In] set; }

		[DispId(4)]
		int Right { [MethodImpl(MethodImplOptions.InternalCall)][DispId(4)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(4)][param: In] set; }

		/// <summary>
		/// TypeLibFunc(64) is the FHidden flag, which hides this member from type-library browsers.
		/// It passes the whole rectangle as one tagRECT struct instead of four separate property
		/// calls.
		/// </summary>
		[DispId(7)]
		tagRECT Data { [MethodImpl(MethodImplOptions.InternalCall)][DispId(7)] [TypeLibFunc(64)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(7)] [TypeLibFunc(64)][param: In] set; }

		/// <summary>
		/// Fills all four edges in a single native call; each out parameter is written by the
		/// callee.
		/// </summary>
		[DispId(5)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetRectangle(out int Top, out int Left, out int Bottom, out int Right);

		/// <summary>
		/// Sets all four edges at once in the same order that GetRectangle returns them.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(6)]
		void SetRectangle([In] int Top, [In] int Left, [In] int Bottom, [In] int Right);
	}

	/// <summary>
	/// A stroke interface: read-only packet and geometry queries, hit testing, splitting and
	/// in-place transforms of the stroke's points.
	/// </summary>
	[Guid("43242FEA-91D1-4A72-963E-FBB91829CFA2")]
	[TypeLibType(4160)]
	[ComImport]
	public interface IInkStrokeDisp
	{
		[DispId(2)]
		int ID { [MethodImpl(MethodImplOptions.InternalCall)][DispId(2)] get; }

		/// <summary>
		/// Marked UnmanagedType.Struct on an object, so the value arrives as a VARIANT and callers
		/// must cast the boxed result themselves; the other object-typed members here work the same
		/// way.
		/// </summary>
		[DispId(13)]
		object BezierPoints { [MethodImpl(MethodImplOptions.InternalCall)][DispId(13)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		/// <summary>
		/// Marshalled as an interface pointer in both directions, so the setter hands the native
		/// stroke a COM reference rather than a copy of managed fields.
		/// </summary>
		[DispId(4)]
		IInkDrawingAttributes DrawingAttributes { [MethodImpl(MethodImplOptions.InternalCall)][DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; [MethodImpl(MethodImplOptions.InternalCall)][DispId(4)][param: In][param: MarshalAs(UnmanagedType.Interface)] set; }

		[DispId(12)]
		IInkDisp Ink { [MethodImpl(MethodImplOptions.InternalCall)][DispId(12)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(11)]
		IInkExtendedProperties ExtendedProperties { [MethodImpl(MethodImplOptions.InternalCall)][DispId(11)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(14)]
		object PolylineCusps { [MethodImpl(MethodImplOptions.InternalCall)][DispId(14)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		[DispId(15)]
		object BezierCusps { [MethodImpl(MethodImplOptions.InternalCall)][DispId(15)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		[DispId(16)]
		object SelfIntersections { [MethodImpl(MethodImplOptions.InternalCall)][DispId(16)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		[DispId(17)]
		int PacketCount { [MethodImpl(MethodImplOptions.InternalCall)][DispId(17)] get; }

		[DispId(18)]
		int PacketSize { [MethodImpl(MethodImplOptions.InternalCall)][DispId(18)] get; }

		[DispId(19)]
		object PacketDescription { [MethodImpl(MethodImplOptions.InternalCall)][DispId(19)] [return: MarshalAs(UnmanagedType.Struct)] get; }

		[DispId(20)]
		bool Deleted { [MethodImpl(MethodImplOptions.InternalCall)][DispId(20)] get; }

		/// <summary>
		/// BoundingBoxMode selects how the native side computes the box; the result is a new
		/// IInkRectangle reference.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IInkRectangle GetBoundingBox([In] InkBoundingBoxMode BoundingBoxMode);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object FindIntersections([In][MarshalAs(UnmanagedType.Interface)] IInkStrokes Strokes);

		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetRectangleIntersections([In][MarshalAs(UnmanagedType.Interface)] IInkRectangle Rectangle);

		[DispId(7)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Clip([In][MarshalAs(UnmanagedType.Interface)] IInkRectangle Rectangle);

		[DispId(8)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		bool HitTestCircle([In] int X, [In] int Y, [In] float Radius);

		/// <summary>
		/// Distance is passed by reference with both In and Out, so the caller's starting value is
		/// sent and the callee's value is copied back; it is separate from the float return value.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(9)]
		float NearestPoint([In] int X, [In] int Y, [Out][In] ref float Distance);

		/// <summary>
		/// Splits the stroke at a float position and returns the resulting stroke as another
		/// IInkStrokeDisp reference.
		/// </summary>
		[DispId(10)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Interface)]
		IInkStrokeDisp Split([In] float SplitAt);

		/// <summary>
		/// The property is named by a BSTR, and all four metrics come back through out parameters
		/// in a single call.
		/// </summary>
		[DispId(21)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetPacketDescriptionPropertyMetrics([In][MarshalAs(UnmanagedType.BStr)] string PropertyName, out int Minimum, out int Maximum, out TabletPropertyMetricUnit Units, out float Resolution);

		[DispId(22)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetPoints([In] int Index, [In] int Count);

		/// <summary>
		/// Points is sent as a VARIANT together with a starting Index and Count; the int return is
		/// whatever the native method reports.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(23)]
		int SetPoints([In][MarshalAs(UnmanagedType.Struct)] object Points, [In] int Index, [In] int Count);

		[DispId(24)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetPacketData([In] int Index, [In] int Count);

		[DispId(25)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetPacketValuesByProperty([In][MarshalAs(UnmanagedType.BStr)] string PropertyName, [In] int Index, [In] int Count);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(26)]
		int SetPacketValuesByProperty([In][MarshalAs(UnmanagedType.BStr)] string bstrPropertyName, [In][MarshalAs(UnmanagedType.Struct)] object PacketValues, [In] int Index, [In] int Count);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(27)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object GetFlattenedBezierPoints([In] int FittingError);

		/// <summary>
		/// DispIds are not in declaration order here (29 comes before 28), so IDispatch identifiers
		/// and vtable positions must be kept independently.
		/// </summary>
		[DispId(29)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Transform([In][MarshalAs(UnmanagedType.Interface)] IInkTransform Transform, [In] bool ApplyOnPenWidth);

		[DispId(28)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ScaleToRectangle([In][MarshalAs(UnmanagedType.Interface)] IInkRectangle Rectangle);

		[DispId(30)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void Move([In] float HorizontalComponent, [In] float VerticalComponent);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(31)]
		void Rotate([In] float Degrees, [In] float X, [In] float Y);

		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(32)]
		void Shear([In] float HorizontalMultiplier, [In] float VerticalMultiplier);

		[DispId(33)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void ScaleTransform([In] float HorizontalMultiplier, [In] float VerticalMultiplier);
	}

	/// <summary>
	/// DefaultMember("Name") together with DispId(0), the standard default-value id, makes Name the
	/// value that late-bound callers read when they use the tablet object directly.
	/// </summary>
	[TypeLibType(4160)]
	[ComImport]
	[DefaultMember("Name")]
	[Guid("2DE25EAA-6EF8-42D5-AEE9-185BC81B912D")]
	public interface IInkTablet
	{
		[DispId(0)]
		string Name { [MethodImpl(MethodImplOptions.InternalCall)][DispId(0)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(1)]
		string PlugAndPlayId { [MethodImpl(MethodImplOptions.InternalCall)][DispId(1)] [return: MarshalAs(UnmanagedType.BStr)] get; }

		[DispId(4)]
		IInkRectangle MaximumInputRectangle { [MethodImpl(MethodImplOptions.InternalCall)][DispId(4)] [return: MarshalAs(UnmanagedType.Interface)] get; }

		[DispId(5)]
		TabletHardwareCapabilities HardwareCapabilities { [MethodImpl(MethodImplOptions.InternalCall)][DispId(5)] get; }

		/// <summary>
		/// Takes the packet property name as a BSTR and returns whether the tablet supports it,
		/// which a caller can check before requesting that property's metrics.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall)]
		[DispId(3)]
		bool IsPacketPropertySupported([In][MarshalAs(UnmanagedType.BStr)] string packetPropertyName);

		/// <summary>
		/// Same out-parameter layout as the stroke's GetPacketDescriptionPropertyMetrics, but this
		/// one reports the tablet's hardware metrics rather than those recorded in a stroke.
		/// </summary>
		[DispId(2)]
		[MethodImpl(MethodImplOptions.InternalCall)]
		void GetPropertyMetrics([In][MarshalAs(UnmanagedType.BStr)] string PropertyName, out int Minimum, out int Maximum, out TabletPropertyMetricUnit Units, out float Resolution);
	}
}
