using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// This class is used as a base for server implementations
	/// </summary>
	public class ServerBase
	{
		/// <summary>
		/// Construct the server base
		/// </summary>
		public ServerBase()
		{}

		/// <summary>
		/// Enqueue a job at the server
		/// </summary>
		/// <param name="job">the job to enqueue</param>
		protected void EnqueueJob( Job job )
		{
			// Requires ServerSessionConnector to be set first; all forwarding methods use the same
			// connector.
			serverSessionConnector.EnqueueJob( job );
		}

		/// <summary>
		/// This method Dispatchs the job received from the client to the matching implementation
		/// </summary>
		public virtual void DispatchCommand( JobTag jobTag, string command, 
                CommandParameter[] parameters, ReceiveJobResponseDelegate responseDelegate )
		{ 
            serverSessionConnector.DispatchUnknownCommand( jobTag, command, parameters, responseDelegate );
        }

        /// <summary>
        /// This method Dispatchs the job received from the client to the matching implementation
        /// </summary>
        public void DispatchCommandString( string commandLine, ReceiveJobResponseDelegate responseDelegate )
        {
            serverSessionConnector.DispatchCommandString( commandLine, responseDelegate );
        }

        /// <summary>
        /// Sets the server session connector
        /// </summary>
        public IServerSessionConnector ServerSessionConnector { set { serverSessionConnector = value; } }

		/// <summary>
		/// Internal storage for the server session base
		/// </summary>
		IServerSessionConnector serverSessionConnector;

	}
}
