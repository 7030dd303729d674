namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// One box of a collision volume, as a DME object reports it (see PropertyCollisionVolume).
    /// Nothing in this project reads its geometry.
    /// </summary>
    public class OrientedBoundingBox
    {
    }
}
