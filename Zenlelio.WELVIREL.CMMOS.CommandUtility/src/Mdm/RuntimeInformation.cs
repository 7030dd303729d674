/*
 * Holds runtime state for debugging and control communication: run mode name, last seed, an error
 * logging flag, a debugger name map, and long-term data that expires one minute after it was
 * stored.
 */
using System;
using System.Collections.Generic;
#region Zenlelio Using
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.OC.LongTermDataManager;
#endregion Zenlelio Using

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility.Mdm
{
	/// <summary>
	/// Holding some informations which are needed for debugging and for communication with control.
	/// </summary>
	public class RuntimeInformation
	{
		/// <summary>
		/// Stored as the enum member's name string, so it starts as "Manual".
		/// </summary>
		public string RunMode = RunModes.Manual.ToString();
		public double LastPrivateSeed;

		private LongTermData _lastLongTermData = null;
		private DateTime _longTermDataSetTime = DateTime.MinValue;

		public RuntimeInformation()
		{
			CalledDebugger = new Dictionary<string, string>();
		}

		public bool ActiveErrorLogging { get; set; } = false;
		public Dictionary<string, string> CalledDebugger { get; }
		public LongTermData LongTermData
		{
			get
			{
				// Before the first set the timestamp is DateTime.MinValue, so the getter returns
				// null; after a set, a read 59 seconds later returns the data and a read 61
				// seconds later returns null.
				TimeSpan timeDif = DateTime.Now.Subtract(_longTermDataSetTime);
				if (timeDif.TotalMinutes > 1)
				{
					return null;
				}
				else
				{
					return _lastLongTermData;
				}
			}
			set
			{
				_lastLongTermData = value;
				_longTermDataSetTime = DateTime.Now;
			}
		}
	}
}
