using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Threading;


namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// A high-performance timer. This timer class is used in DME to 
	/// measure execution times of Method implementations. 
	/// </summary>
	public class HiPerfTimer
	{
		private long startTime, stopTime;
		private long freq;

		// Windows prototypes to the timer functions
		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceCounter(
			out long lpPerformanceCount);

		[DllImport("Kernel32.dll")]
		private static extern bool QueryPerformanceFrequency(
			out long lpFrequency);

		/// <summary>
		/// Creates a new timer instance. 
		/// </summary>
		/// <exception cref="Win32Exception">High-performance counter not supported</exception>
		public HiPerfTimer()
		{
			startTime = 0;
			stopTime  = 0;
			// The frequency is read once and fixed for the life of the timer. If the counter is
			// unsupported, construction fails with the last Win32 error rather than producing a
			// timer that divides by zero later.
			if(QueryPerformanceFrequency(out freq) == false)
				throw new Win32Exception();
		}

		/// <summary>
		/// Starts the timer by resetting the internal counters.
		/// </summary>
		public void Start()
		{
			// lets do the waiting thread sleep 
			Thread.Sleep(0);
			
			// for the start value
			QueryPerformanceCounter(out startTime);
		}

		/// <summary>
		/// Stops the timer by reading the high performance timer. 
		/// </summary>
		public void Stop()
		{
			QueryPerformanceCounter(out stopTime);
		}

		/// <summary>
		/// The duration time value in seconds.
		/// </summary>
		public double Duration
		{
			get
			{
				// Duration is the counter difference divided by ticks per second. For example,
				// 500000 ticks at 10000000 per second gives 0.05 s. Before Start and Stop it is 0,
				// and reading it before Stop can give a negative value.
				return (double) (stopTime - startTime)/(double) freq;
			}
		}
	}
}
