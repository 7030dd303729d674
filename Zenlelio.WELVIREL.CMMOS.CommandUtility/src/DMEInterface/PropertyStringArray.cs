/*
 * Writes each text in double quotes, joined by commas: the texts a and b give Name("a", "b").
 */
using System.Linq;

namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Several texts: "Name("a", "b")".
    /// </summary>
    public class PropertyStringArray : Property
    {
        public PropertyStringArray(string name, string[] values)
            : base(name, PropertyType.PropertyStringArray, values)
        {
        }

        protected override string ValueText
        {
            // Quoting before Join keeps null entries, because a null text becomes "" instead of
            // being left out.
            get { return Join(((string[])Values).Select(Quote)); }
        }
    }
}
