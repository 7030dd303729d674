using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Zusätzliche Information zum <see cref="IServerSession.ResponseReceived"/>-Event.
	/// </summary>
	public class ServerResponseEventArgs : EventArgs
	{
		/// <summary>
		/// The response is stored once and never replaced, so every handler of one event sees the
		/// same instance.
		/// </summary>
		private readonly JobResponse response;

		/// <summary>
		/// Erzeugt eine Instanz.
		/// </summary>
		/// <param name="response">Die empfangene Antwort.</param>
		public ServerResponseEventArgs(JobResponse response)
		{
			this.response = response;
		}

		/// <summary>
		///	Die empfangene Antwort. 
		/// </summary>
		public JobResponse Response
		{
			get { return response; }
		}
	}
}
