/*
 * Describes a tool by its names, offset, alignment and rotation length. It answers geometric
 * queries: the collision displacement under a Matrix, the collision distance from a tool Position
 * to a safety Face or to a plane, and per-axis minimum and maximum values. The distance, minimum
 * and maximum queries each have a form that takes an extra angle.
 */
namespace Zenlelio.WELVIREL.DriveWay
{
    using Zenlelio.WELVIREL.Core;
    using Zenlelio.WELVIREL.Math;

    /// <summary>
    /// Int-backed, with -1 as the only named value.
    /// </summary>
    public enum ESafetyFace : int
    {
        Invalid = -1
    }

    public enum ERouting
    {
        Standard, Advanced
    }

    public enum EAdjacencyNodeType
    {
        Center,     // Center Node - Middle Point of Edge
        Vertex,     // Original Graph Node
        Start,      // Start Point
        Destination // End Point
    }

    public interface ITool
    {
        string Name { get; }
        string FullName { get; }
        Vector Offset { get; }
        Direction Alignment { get; }
        double RotationLength { get; }

        Vector CollisionDisplacement(Matrix T);
        double CollisionDistance(Position toolPos, Face safetyFace);
        /// <summary>
        /// The plane is given as a point and a normal instead of as a Face.
        /// </summary>
        double CollisionDistance(Position toolPos, Position planePos, Direction planeNormal);

        double CollisionDistance(Position toolPos, Face safetyFace, double angle);

        /// <summary>
        /// Axis is a plain int index; the angle form below returns the value at that angle.
        /// </summary>
        double MinValue(int axis);
        double MinValue(int axis, double angle);

        double MaxValue(int axis);
        double MaxValue(int axis, double angle);
    }
}
