/*
 * Sends tool angles as a SetProp event with up to three numeric properties, Tool.A, Tool.B and
 * Tool.C, taken from the first three array entries.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ServerEventSetAngle : ServerEvent
	{
		private double[] valDoubleArray;

		public ServerEventSetAngle(string propName, double[] valDoubleArray, bool isUserEnabledAtEvent, bool reportToDME)
							: base("SetProp", false, true, isUserEnabledAtEvent, reportToDME)
		{
			this.valDoubleArray = valDoubleArray;
		}

		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			DMEInterface.Property[] p = new DMEInterface.Property[3];
			var counter = 0;
			// A value of -999 marks an angle to leave out, and the array must hold at least three
			// entries. For example, {10, -999, 30} fills p[0] and p[2] and sets counter to 2.
			if (valDoubleArray[0] != -999d)
			{
				p[0] = new DMEInterface.PropertyNumericValue("Tool.A", valDoubleArray[0]);
				counter++;
			}
			if (valDoubleArray[1] != -999d)
			{
				p[1] = new DMEInterface.PropertyNumericValue("Tool.B", valDoubleArray[1]);
				counter++;
			}
			if (valDoubleArray[2] != -999d)
			{
				p[2] = new DMEInterface.PropertyNumericValue("Tool.C", valDoubleArray[2]);
				counter++;
			}

			// Packs the non-null slots into an array of exactly counter items while keeping A, B,
			// C order, so the example sends Tool.A=10 and Tool.C=30. If all three are -999, the
			// property list is empty.
			DMEInterface.Property[] eventProperties = new DMEInterface.Property[counter];
			var index = 0;
			for (var i = 0; i < p.Length; i++)
			{
				if (p[i] != null)
				{
					eventProperties[index++] = p[i];
				}
			}

			return new DMEInterface.JobResponseEventProperties(DMEInterface.JobTag.CreateErrorTag(), Name, eventProperties);
		}
	}
}
