/*
 * Holds the settings for a job that collects error information: a target directory and how many
 * log files, histos and error logs to include. The parameter-array constructor fills these from
 * command parameters by position, falling back to a timestamped folder under the system temp
 * directory and a count of 2 each when they are not given.
 */
using System;
using System.IO;
using Zenlelio.WELVIREL.CMMOS.CMMConfiguration;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZCollectErrorInformation : JobParameters
    {
        /// <summary>
        /// Leaves TempPath null and all three counts at 0, so the caller must set the properties
        /// before the job uses them.
        /// </summary>
        public ParamCZCollectErrorInformation(JobTag tag, ReceiveJobResponseDelegate responseDelegate)
			: base(tag, responseDelegate)
        {
        }

        public ParamCZCollectErrorInformation(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
			CommandParameter[] parameters)
			: base(tag, responseDelegate)
        {
			switch (parameters.Length)
			{
				case 0:
					// Local time is formatted down to the second, so runs in different seconds get
					// different folder names.
					TempPath = Path.Combine(Path.GetTempPath(), string.Format("ErrorReport_{0:yyyy-MM-dd_HH-mm-ss}", DateTime.Now));
					NumLogfiles = 2;
					NumHistos = 2;
					NumErrorlogs = 2;
					break;
				case 1:
					ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.String);
					TempPath = parameters[0].StringValue;
					NumLogfiles = 2;
					NumHistos = 2;
					NumErrorlogs = 2;
					break;
				// With more than one parameter, the first four are read as path, log file count,
				// histo count and error log count, in that order.
				default:
					ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.String);
					ParameterUtility.AssertParameterType(parameters[1], CommandParameterType.Numerical);
					ParameterUtility.AssertParameterType(parameters[2], CommandParameterType.Numerical);
					ParameterUtility.AssertParameterType(parameters[3], CommandParameterType.Numerical);
					TempPath = parameters[0].StringValue;
					// Casting to int drops any fractional part, so 2.9 gives 2.
					NumLogfiles = (int)parameters[1].NumberValue;
					NumHistos = (int)parameters[2].NumberValue;
					NumErrorlogs = (int)parameters[3].NumberValue;
					break;
			}
        }

		private int _numLogfiles;
		public int NumLogfiles
		{
			get { return _numLogfiles; }
			set { _numLogfiles = value; }
		}

		private int _numHistos;
		public int NumHistos
		{
			get { return _numHistos; }
			set { _numHistos = value; }
		}

		private int _numErrorlogs;
		public int NumErrorlogs
		{
			get { return _numErrorlogs; }
			set { _numErrorlogs = value; }
		}

		private string _tempPath;
		public string TempPath
		{
			get { return _tempPath; }
			set { _tempPath = value; }
		}
	}
}
