using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.Math;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Aktion's Parameter fuer StartPolygonScanning
    /// </summary>
    public class ParamsCZStartPolygonScanning : JobParameters
    {
        private Position _PlanePos;
        private Zenlelio.WELVIREL.Math.Direction _PlaneDir;
        private double _Tolerance;

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer StartPolygonScanning
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="planePosition">Planeposition fuer diese Aktion</param>
        /// <param name="planeDirection">PlaneDirektion fuer diese Aktion</param>
        /// <param name="tolerance">Tolerance fuer diese Aktion</param>
        public ParamsCZStartPolygonScanning(JobTag tag, ReceiveJobResponseDelegate responseDelegate, Position planePosition,
            Zenlelio.WELVIREL.Math.Direction planeDirection, double tolerance)
            : base(tag, responseDelegate) 
        {
            _PlanePos = planePosition;
            _PlaneDir = planeDirection;
            _Tolerance = tolerance;
        }

        /// <summary>
        /// Konstruktor von Aktion's Parameter fuer StartPolygonScanning
        /// </summary>
        /// <param name="tag">JobTag für diese Aktion</param>
        /// <param name="responseDelegate">ReceiveJobResponseDelegate für diese Aktion</param>
        /// <param name="parameters">die Parameter ab Position 2</param>
        public ParamsCZStartPolygonScanning(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
            CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            // This needs exactly seven numerical parameters: plane position x, y, z, plane
            // direction x, y, z, then tolerance.
            ParameterUtility.AssertExactParameterCount(parameters, 7);
            ParameterUtility.AssertParameterType(parameters[0], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[1], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[2], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[3], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[4], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[5], CommandParameterType.Numerical);
            ParameterUtility.AssertParameterType(parameters[6], CommandParameterType.Numerical);
            _PlanePos = new Position(parameters[0].NumberValue, parameters[1].NumberValue, parameters[2].NumberValue);
            // The direction is built from the three raw values; this constructor does not
            // normalize or check them.
            _PlaneDir = new Direction(parameters[3].NumberValue, parameters[4].NumberValue, parameters[5].NumberValue);
            _Tolerance = parameters[6].NumberValue;
        }

        /// <summary>
        /// Gets the plane position.
        /// </summary>
        public Position PlanePos
        {
            get { return _PlanePos; }
        }

        /// <summary>
        /// Gets the plane Direction.
        /// </summary>
        public Direction PlaneDir
        {
            get { return _PlaneDir; }
        }

        /// <summary>
        /// Gets the tolerance.
        /// </summary>
        public double Tolerance
        {
            get { return _Tolerance; }
        }
    }
}
