namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An alignment volume: "Name(volume)", the volume written by its ToString.
    /// </summary>
    public class PropertyAlignmentVolume : Property
    {
        public PropertyAlignmentVolume(string name, SphereAlignmentVolume volume)
            : base(name, PropertyType.PropertyAlignmentVolume, new object[] { volume })
        {
        }
    }
}
