namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A collision volume made of boxes: "Name(box, box)", each box written by its ToString.
    /// </summary>
    public class PropertyCollisionVolume : Property
    {
        public PropertyCollisionVolume(string name, OrientedBoundingBox[] boxes)
            : base(name, PropertyType.PropertyCollisionVolume, boxes)
        {
        }
    }
}
