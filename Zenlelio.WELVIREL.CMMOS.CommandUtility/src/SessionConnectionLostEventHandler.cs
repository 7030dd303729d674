/*
 * Broadcasts a lost session ID to static subscribers. SessionConnectionLost is a public delegate
 * field, not an event, and FireConnectionLost invokes it under a shared lock with a null sender.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    using System;

    public static class SessionMonitoring
    {
        public delegate void SessionConnectionLostEventHandler(object sender, SessionIDEventArgs e);
        public static SessionConnectionLostEventHandler SessionConnectionLost;

        private static object _LockThis = new object();

        public static void FireConnectionLost(int sessionID)
		{
			// The lock lets only one notification run at a time; handlers run on the firing thread
			// while the lock is held.
			lock (_LockThis)
			{
				SessionConnectionLost?.Invoke(null, new SessionIDEventArgs(sessionID));
			}
		}
    }

    public class SessionIDEventArgs : EventArgs
    {
        public SessionIDEventArgs(int id)
        {
            SessionID = id;
        }
        public int SessionID { get; private set; }
    }
}
