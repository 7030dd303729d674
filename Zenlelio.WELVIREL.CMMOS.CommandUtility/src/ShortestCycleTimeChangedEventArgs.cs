/*
 * Event data carrying a nullable shortest cycle time; a null passed in is returned unchanged by
 * ShortestCycleTime.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    using System;
    public class ShortestCycleTimeChangedEventArgs : EventArgs
    {
        public ShortestCycleTimeChangedEventArgs(int? shortestCycleTime)
        {
            this.shortestCycleTime = shortestCycleTime;
        }

        private int? shortestCycleTime;
        public int? ShortestCycleTime
        {
            get
            {
                return shortestCycleTime;
            }
        }
    }
}
