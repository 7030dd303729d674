using System.Runtime.InteropServices;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Beeper class
    /// </summary>
    public class Beeper
    {

		/// <summary>
		/// Beep function call to Windows
		/// </summary>
		[DllImport("Kernel32.dll", EntryPoint = "Beep")]
		public static extern void Beep(int dwFreq, int dwDuration);

    }
}
