using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Exception für Fehler bei der Job-Ausführung.
	/// </summary>
	public class JobErrorException : Exception
	{
		/// <summary>
		/// Kept apart from the message so callers can react to the code without parsing text.
		/// </summary>
		private PredefinedError errorCode; // Ergebniscode für den Job
		private string errorContext; // Fehlerkontext

		/// <summary>
		/// Erzeugt eine Ausnahmeinstanz mit einer Standard-Ereignismeldung.
		/// </summary>
		/// <param name="errorCode">Der Grund der Ausnahme.</param>
		/// <param name="errorContext">Der Ort der Ausnahme, d.h. der Meldepunkt (Programmpunkt).</param>
		public JobErrorException(PredefinedError errorCode, string errorContext)
			: base(errorContext + ": " + DMEError.GetErrorMessage(errorCode))
		{
			this.errorCode = errorCode;
			this.errorContext = errorContext;
		}

		/// <summary>
		/// Erzeugt eine Ausnahmeinstanz.
		/// </summary>
		/// <param name="errorCode">Der DME-Fehlercode.</param>
		/// <param name="errorContext">Der Ort der Meldung.</param>
		/// <param name="message">Die eigene Fehlermeldung.</param>
		/// <param name="innerException">Die innere Ausnahme.</param>
		public JobErrorException(PredefinedError errorCode, string errorContext, string message, Exception innerException)
			: base(message, innerException)
		{
			this.errorCode = errorCode;
			this.errorContext = errorContext;
		}

		/// <summary>
		/// Zugriff auf den DME Error Code der Ausnahme.
		/// </summary>
		public PredefinedError ErrorCode
		{
			get { return errorCode; }
		}

		/// <summary>
		/// Zugriff auf den Kontext (Meldepunkt) der Ausnahme.
		/// </summary>
		public string Context
		{
			get { return errorContext; }
		}
	}
}
