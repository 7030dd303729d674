namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// A collision volume made of boxes: "Name(box, box)", each box written by its ToString.
    /// </summary>
    public class PropertyCollisionVolume : Property
    {
        private readonly OrientedBoundingBox[] _Boxes;

        public PropertyCollisionVolume(string name, OrientedBoundingBox[] boxes)
            : base(name, PropertyType.PropertyCollisionVolume)
        {
            _Boxes = boxes;
        }

        public override int ValueCount
        {
            get { return _Boxes.Length; }
        }

        public override object this[int index]
        {
            get { return _Boxes[index]; }
        }

        protected override string ValueText
        {
            get { return Join(_Boxes); }
        }
    }
}
