using System;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Zenlelio.WELVIREL
{
	/// <summary>
	/// Only static members are used; the private constructor prevents instances.
	/// </summary>
	public class Sound
	{
		/// <summary>
		///    Generates a system beep through the speaker. The function returns as soon
		///    as the sound begins. Win32 only
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "MessageBeep")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern Boolean MessageBeep(BeepType beepType);


		/// <summary>
		///    Generates simple tones on the speaker. The function is synchronous;
		///    it performs an alertable wait and does not return control to its 
		///    caller until the sound finishes. Win32 only 
		/// </summary>
		[DllImport("kernel32.dll", EntryPoint = "Beep")]
		[return: MarshalAs(UnmanagedType.Bool)]
		public static extern Boolean Beep(Int32 frequency, Int32 milliSeconds);


		#region Constants

		/// <summary>
		/// Predefined system messages. Used with: MessageBeep
		/// </summary>
		public enum BeepType : int
		{
			/// <summary>
			/// Simple Windows beep.
			/// </summary>
			SimpleBeep = -1,

			/// <summary>
			/// A sound associated with the MB_ICONASTERISK message type in the registry.
			/// </summary>
			IconAsterisk = 0x00000040,

			/// <summary>
			/// A sound associated with the MB_ICONEXCLAMATION message type in the registry.
			/// </summary>
			IconExclamation = 0x00000030,

			/// <summary>
			/// A sound associated with the MB_ICONHAND message type in the registry.
			/// </summary>
			IconHand = 0x00000010,

			/// <summary>
			/// A sound associated with the MB_ICONQUESTION message type in the registry.
			/// </summary>
			IconQuestion = 0x00000020,

			/// <summary>
			/// A sound associated with the MB_OK message type in the registry.
			/// </summary>
			OK = 0x0,
		} ;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Prevents instantiation of this static-only helper.
		/// </summary>
		private Sound()
		{
		}

		#endregion Constructors and Destructors

		#region Public Methods and Operators

		/// <summary>
		///    Generates a simple tone on the speaker while symbolizing an error.
		///    The duration is timed, the function is synchronous; that is, it
		///    performs an alertable wait and does not return control to its caller
		///    until the sound finishes.
		/// </summary>
		public static void Beep()
		{
			// Plays a 1000 Hz tone for 200 ms and blocks the calling thread for that time.
			Sound.Beep(1000, 200);
		}

		/// <summary>
		///    Generates a system sound while symbolizing an error.
		/// </summary>
		public static void MessageBeep()
		{
			// The asterisk system sound is used even though the summary mentions an error.
			Sound.MessageBeep(BeepType.IconAsterisk);
		}

		#endregion Public Methods and Operators
	}
}
