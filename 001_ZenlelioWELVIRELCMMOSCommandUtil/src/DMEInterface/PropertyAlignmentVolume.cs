using System;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// An alignment volume: "Name(volume)", the volume written by its ToString.
    /// </summary>
    public class PropertyAlignmentVolume : Property
    {
        private readonly SphereAlignmentVolume _Volume;

        public PropertyAlignmentVolume(string name, SphereAlignmentVolume volume)
            : base(name, PropertyType.PropertyAlignmentVolume)
        {
            _Volume = volume;
        }

        public override int ValueCount
        {
            get { return 1; }
        }

        public override object this[int index]
        {
            get
            {
                if (index != 0)
                    throw new ArgumentOutOfRangeException("index");
                return _Volume;
            }
        }

        protected override string ValueText
        {
            get { return Join(new object[] { _Volume }); }
        }
    }
}
