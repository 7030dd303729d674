/*
 * Declares P/Invoke entry points in gdi32.dll for memory device contexts, compatible bitmaps,
 * object selection, bit-block copies and deletion of contexts and objects. Handles are passed as
 * int, except for one DeleteObject overload that takes IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace Zenlelio.WELVIREL.Win32
{
    /// <summary>
    /// Calls into gdi32.dll (Windows only).
    /// </summary>
    public static class GDI32
    {
        [DllImport("gdi32.dll")]
        public static extern int CreateCompatibleDC(int hdc);

        [DllImport("gdi32.dll")]
        public static extern int CreateCompatibleBitmap(int hdc, int width, int height);

        [DllImport("gdi32.dll")]
        public static extern int SelectObject(int hdc, int hgdiobj);

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(int hdcDest, int xDest, int yDest, int width, int height, int hdcSrc, int xSrc, int ySrc, int rop);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteDC(int hdc);

        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(int hObject);

        /// <summary>
        /// Binds to the same DeleteObject export as the int overload; the argument's type decides
        /// which overload is called.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
    }
}
