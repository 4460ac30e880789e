/*
 * Declares P/Invoke entry points for sound playback, GDI bitmap copying and setting the system
 * clock, plus a helper that builds the native time structure from a DateTime.
 */
using System;
using System.Runtime.InteropServices;
namespace Dll
{
	public class CORE
	{
		[DllImport("Core.dll", CharSet = CharSet.Auto)]
		public static extern int PlaySound(string path, int hmod, int flags);
	}


	public class WINMM
	{
		[DllImport("winmm.dll", CharSet = CharSet.Auto)]
		public static extern int PlaySound(string path, int hmod, int flags);
	}

	public class GDI32
	{
		/// <summary>
		/// Raster operation code that makes BitBlt copy the source pixels straight to the
		/// destination.
		/// </summary>
		public const int SRCCOPY = 0x00CC0020;
		[DllImport("gdi32.dll")]
		public static extern nint DeleteDC(nint hDc);
		[DllImport("gdi32.dll")]
		public static extern nint DeleteObject(nint hDc);
		[DllImport("gdi32.dll")]
		public static extern bool BitBlt(nint hdcDest, int xDest, int yDest, int wDest, int hDest, nint hdcSource, int xSrc, int ySrc, int RasterOp);
		[DllImport("gdi32.dll")]
		public static extern nint CreateCompatibleBitmap(nint hdc, int nWidth, int nHeight);
		[DllImport("gdi32.dll")]
		public static extern nint CreateCompatibleDC(nint hdc);
		[DllImport("gdi32.dll")]
		public static extern nint SelectObject(nint hdc, nint bmp);
	}

	public class Kernel
	{
		[DllImport("Kernel32.dll")]
		public static extern int SetSystemTime(ref SystemTime systemTime);

		/// <summary>
		/// Copies the date and clock fields one by one into a SystemTime. DayOfWeek and Millisecond
		/// stay zero, and the DateTime's Kind is not looked at, so the values reach the native call
		/// as given.
		/// </summary>
		public static void SetSystemTime(DateTime dt)
		{
			SystemTime s = new SystemTime();
			s.Year = Convert.ToUInt16(dt.Year);
			s.Month = Convert.ToUInt16(dt.Month);
			s.Day = Convert.ToUInt16(dt.Day);
			s.Hour = Convert.ToUInt16(dt.Hour);
			s.Minute = Convert.ToUInt16(dt.Minute);
			s.Second = Convert.ToUInt16(dt.Second);
			Kernel.SetSystemTime(ref s);
		}

		/// <summary>
		/// Field order and ushort width follow the native SYSTEMTIME layout, which the by-ref call
		/// depends on.
		/// </summary>
		public struct SystemTime
		{
			public ushort Year;
			public ushort Month;
			public ushort DayOfWeek;
			public ushort Day;
			public ushort Hour;
			public ushort Minute;
			public ushort Second;
			public ushort Millisecond;
		}
	}
}
