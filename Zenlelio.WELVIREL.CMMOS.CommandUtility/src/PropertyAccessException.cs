using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Exception für Zugriffsfehler auf das DME-Property-Objektmodell.
	/// </summary>
	public class PropertyAccessException : Exception
	{
		private string context; // place of exception

		/// <summary>
		/// Initializes a new instance of the <see cref="PropertyAccessException">PropertyAccessException</see> class.
		/// </summary>
		/// <param name="message">Die Fehlermeldung.</param>
		/// <param name="context">Die Stelle des Fehlers.</param>
		public PropertyAccessException(string message, string context)
			: base(message)
		{
			// Used as the reporting point, for example "FindProperty", next to the message.
			this.context = context;
		}

		/// <summary>
		/// Get the context of exception.
		/// </summary>
		public string Context
		{
			get { return context; }
		}
	}
}
