using System.Linq;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Several texts: "Name("a", "b")".
    /// </summary>
    public class PropertyStringArray : Property
    {
        private readonly string[] _Values;

        public PropertyStringArray(string name, string[] values)
            : base(name, PropertyType.PropertyStringArray, values)
        {
            _Values = values;
        }

        protected override string ValueText
        {
            get { return Join(_Values.Select(Quote)); }
        }
    }
}
