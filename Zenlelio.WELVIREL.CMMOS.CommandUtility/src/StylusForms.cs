/*
 * Stylus tip shapes with explicit values 0 to 6, so reordering the members keeps each number.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public enum StylusForms
    {
        Sphere = 0,
        Pane = 1,
        ShaftWithHemisphere = 2,
        ShaftWithPlane = 3,
        Peak = 4,
        TemperatureStylus = 5,
        Camera = 6
    };
}
