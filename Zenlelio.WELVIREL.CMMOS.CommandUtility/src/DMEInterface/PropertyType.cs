namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The kind of a Property, one member for each Property class.
    /// </summary>
    public enum PropertyType
    {
        PropertyNumericValue,
        PropertyStringValue,
        PropertyBoolValue,
        PropertyNumericArray,
        PropertyStringArray,
        PropertyMixedArray,
        PropertyXMLValue,
        PropertyLineValue,
        PropertyKeyValue,
        PropertyCollisionVolume,
        PropertyAlignmentVolume
    }
}
