/*
 * Turns a GDI+ icon into a WPF ImageSource. It renders the icon to a bitmap, builds a BitmapSource
 * from that bitmap's GDI handle, and then releases the handle through gdi32 DeleteObject before
 * returning.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using DrawingIcon = System.Drawing.Icon;




namespace FenlaDex
{
    internal static class IconUtilities
    {
        public static ImageSource ToImageSource(this DrawingIcon icon)
        {
            IntPtr hbitmap = icon.ToBitmap().GetHbitmap();
            ImageSource source = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            if (!DeleteObject(hbitmap))
            {
                // Because the import sets SetLastError, the parameterless Win32Exception reports
                // the error code left by the failed DeleteObject call.
                throw new Win32Exception();
            }

            return source;
        }
        
        [DllImport("gdi32.dll", SetLastError = true)]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
