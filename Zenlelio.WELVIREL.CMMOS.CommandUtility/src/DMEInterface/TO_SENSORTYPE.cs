namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The kind of sensor of a tool.
    /// </summary>
    public enum TO_SENSORTYPE
    {
        TO_SE_SENSOR_UNKNOWN = 0
    }
}
