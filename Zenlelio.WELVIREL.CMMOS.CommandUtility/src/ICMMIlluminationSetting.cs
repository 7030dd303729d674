namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Interface for reading the properties of a certain illumination setting.
    /// </summary>
    interface ICMMIlluminationSetting
    {
        /// <summary>
        /// Each property is read-only; the interface exposes no setters.
        /// </summary>
        string LightingSystemName
        {
            get;
        }

        string Name
        {
            get;
        }

        ColorOfIllumination Color
        {
            get;
        }

        /// <summary>
        /// Holds several intensity values for the setting.
        /// </summary>
        double[] Intensities
        {
            get;
        }
    }
}
