using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// This type defines an active Daemon administrator.
	/// </summary>
	public interface IActiveDaemonsAdministrator
	{
		/// <summary>
		/// Adds a <see cref='Daemon'/> to the list of active daemons.
		/// </summary>
		/// <param name="daemon">The daemon that will be added.</param>
		void AddDaemon(Daemon daemon);
		/// <summary>
		/// Removes added daemons
		/// </summary>
		void RemoveDaemon(JobTag jobTag);
		/// <summary>
		/// Removes daemons with an equivalent <see cref="Daemon.ConnectionId"/>
		/// </summary>
		/// <param name="connectionId">the connection id</param>
		void RemoveDaemons(int connectionId);
		/// <summary>
		/// This method clears the list of active daemons. The daemons are disposed; 
		/// therefore every registered ZenlelioMethod is unloaded.
		/// </summary>
		void RemoveAllDaemons();
		/// <summary>
		/// Enables or disables the activity of the daemons in this list. 
		/// </summary>
		/// <param name="enable">True to enable, False to disable.</param>
		void EnableAllDeamons(bool enable);
		/// <summary>
		/// Verifies existence of a daemon with jobTag.
		/// </summary>
		/// <param name="jobTag">job tag that is to seek.</param>
		/// <returns>True if found, otherwise false is returned.</returns>
		bool ContainsDaemon(JobTag jobTag);
		/// <summary>
		/// Gets the number of active daemons
		/// </summary>
		int DaemonCount { get; }
	}
}
