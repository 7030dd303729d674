using System.Runtime.InteropServices;

namespace Zenlelio.WELVIREL.Win32
{
    /// <summary>
    /// Calls into user32.dll (Windows only).
    /// </summary>
    public static class User32
    {
        [DllImport("user32.dll")]
        public static extern int GetDC(int hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(int hWnd, int hdc);
    }
}
