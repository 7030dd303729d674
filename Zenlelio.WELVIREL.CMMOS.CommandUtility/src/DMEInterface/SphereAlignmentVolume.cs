namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// The alignment volume of a sphere, as a DME object reports it (see PropertyAlignmentVolume).
    /// Nothing in this project reads its geometry.
    /// </summary>
    public class SphereAlignmentVolume
    {
    }
}
