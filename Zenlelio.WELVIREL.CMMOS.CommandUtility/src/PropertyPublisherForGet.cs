using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Ein PropertyPublisher ist für den Get-Properties-Job dafür verantwortlich,
	/// dass Attribute vorgehalten werden, die veröffentlicht werden sollen.
	/// </summary>
	public abstract class PropertyPublisherForGet
	{
		/// <summary>
		/// Zu überschreibende Init-Functiion, um die im for-Get-Aufruf verwendete
		/// Infor mit Randinformation zu aktualisieren.
		/// </summary>
		public virtual void InitBeforeAccess()
		{
		}
	}
}
