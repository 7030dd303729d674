/*
 * Sends one named property as a SetProp event. Each constructor overload stores the value in its
 * own field and records its kind in setPropType. CreateResponse switches on that kind to wrap the
 * value as a numeric, numeric array or string property. Only the field that matches setPropType is
 * set; the others keep their defaults.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	public class ServerEventSetProp : ServerEvent
	{
		private string propName;
		private int valInt;
		private double valDouble;
		private double[] valDoubleArray;
		private string valString;

		/// <summary>
		/// Selects which of valInt, valDouble, valDoubleArray or valString CreateResponse reads.
		/// </summary>
		private SetPropType setPropType;


		/// <summary>
		/// Overload resolution picks the constructor by the static type of the value: a literal 5
		/// uses this one and 5.0 the double one, while a null literal is ambiguous between the
		/// array and string overloads.
		/// </summary>
		public ServerEventSetProp(string propName, int valInt, bool isUserEnabledAtEvent, bool reportToDME)
							: base("SetProp", false, true, isUserEnabledAtEvent, reportToDME)
		{
			this.propName = propName;
			this.valInt = valInt;
			setPropType = SetPropType.typeInt;
		}

		public ServerEventSetProp(string propName, double valDouble, bool isUserEnabledAtEvent, bool reportToDME)
							: base("SetProp", false, true, isUserEnabledAtEvent, reportToDME)
		{
			this.propName = propName;
			this.valDouble = valDouble;
			setPropType = SetPropType.typeDouble;
		}

		public ServerEventSetProp(string propName, double[] valDoubleArray, bool isUserEnabledAtEvent, bool reportToDME)
							: base("SetProp", false, true, isUserEnabledAtEvent, reportToDME)
		{
			this.propName = propName;
			this.valDoubleArray = valDoubleArray;
			setPropType = SetPropType.typeNumericArray;
		}

		public ServerEventSetProp(string propName, string valString, bool isUserEnabledAtEvent, bool reportToDME)
							: base("SetProp", false, true, isUserEnabledAtEvent, reportToDME)
		{
			this.propName = propName;
			this.valString = valString;
			setPropType = SetPropType.typeString;
		}


		protected override DMEInterface.JobResponse CreateResponse(IJobExecutionInformationStorage informationStorage)
		{
			DMEInterface.Property[] p = new DMEInterface.Property[1];

			switch (setPropType)
			{
				// Int and double both become PropertyNumericValue, so these two kinds differ only
				// in the field they read.
				case SetPropType.typeInt: p[0] = new DMEInterface.PropertyNumericValue(propName, valInt); break;
				case SetPropType.typeDouble: p[0] = new DMEInterface.PropertyNumericValue(propName, valDouble); break;
				case SetPropType.typeNumericArray: p[0] = new DMEInterface.PropertyNumericArray(propName, valDoubleArray); break;
				case SetPropType.typeString: p[0] = new DMEInterface.PropertyStringValue(propName, valString); break;
				default: break;
			}

			// The event always carries exactly one property slot.
			return new DMEInterface.JobResponseEventProperties(DMEInterface.JobTag.CreateErrorTag(), Name, p);
		}

		public string PropertyName { get => this.propName; }
	}
}
