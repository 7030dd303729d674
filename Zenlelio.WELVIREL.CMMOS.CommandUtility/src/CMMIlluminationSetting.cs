/*
 * Holds the values of one illumination setting and answers a property query about them as a job
 * response; a second class records that an illumination object of a set was switched on or off.
 * GetPropertiesResponse turns each requested id into a Property named after that id, in request
 * order, and wraps the list as a plain or an event response depending on the event name.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// A setting of an illumination: its light system, name, colour and intensities.
    /// </summary>
    public class CMMIlluminationSetting : ICMMIlluminationSetting
    {
        /// <summary>
        /// The arguments are stored as given; the intensities array is kept rather than copied, so
        /// later changes to it appear in responses.
        /// </summary>
        public CMMIlluminationSetting(string lightingSystemName, string name, ColorOfIllumination color, double[] intensities)
        {
            LightingSystemName = lightingSystemName;
            Name = name;
            Color = color;
            Intensities = intensities;
        }

        public string LightingSystemName { get; private set; }

        public string Name { get; private set; }

        public ColorOfIllumination Color { get; private set; }

        public double[] Intensities { get; private set; }

        /// <summary>
        /// One property per requested id, named after the id; an event response when eventName is
        /// given, else a plain properties response.
        /// </summary>
        public JobResponseData GetPropertiesResponse(JobTag jobTag, CMMIlluminationSettingPropertyId[] properties, string eventName)
        {
            // Entry i answers properties[i], so the order and any duplicates of the request are
            // kept; an empty request gives an empty response.
            Property[] responseProperties = new Property[properties.Length];
            for (int i = 0; i < properties.Length; ++i)
            {
                // The enum member name becomes the property name, e.g. Intensities gives
                // Intensities(1, 2).
                string name = properties[i].ToString();
                switch (properties[i])
                {
                    case CMMIlluminationSettingPropertyId.LightSystemName:
                        responseProperties[i] = new PropertyStringValue(name, LightingSystemName); break;
                    case CMMIlluminationSettingPropertyId.Name:
                        responseProperties[i] = new PropertyStringValue(name, Name); break;
                    case CMMIlluminationSettingPropertyId.Color:
                        // The colour is sent as its enum member name in quotes.
                        responseProperties[i] = new PropertyStringValue(name, Color.ToString()); break;
                    case CMMIlluminationSettingPropertyId.Intensities:
                        responseProperties[i] = new PropertyNumericArray(name, Intensities); break;
                    default:
                        // An id without a case throws before any response is built, so no partial
                        // list goes out.
                        throw new System.ArgumentException("Unknown property id", "properties");
                }
            }
            // A null or empty event name gives "tag # Name(...)"; any other name gives "tag #
            // EventName(Name(...))".
            if (string.IsNullOrEmpty(eventName))
                return new JobResponseProperties(jobTag, responseProperties);
            return new JobResponseEventProperties(jobTag, eventName, responseProperties);
        }
    }

    /// <summary>
    /// Tells that an illumination object of an illumination set was switched on or off.
    /// </summary>
    public class CMMIlluminationObjectSwitchedOnOrOffSetting
    {
        public CMMIlluminationObjectSwitchedOnOrOffSetting(string illuminationSetName, string illuminationObjectName, bool isOn)
        {
            IlluminationSetName = illuminationSetName;
            IlluminationObjectName = illuminationObjectName;
            IsOn = isOn;
        }

        public string IlluminationSetName { get; private set; }

        public string IlluminationObjectName { get; private set; }

        public bool IsOn { get; private set; }
    }
}
