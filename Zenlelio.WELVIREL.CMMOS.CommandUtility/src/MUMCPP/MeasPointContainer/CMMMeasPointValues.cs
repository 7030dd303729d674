using System;

namespace Zenlelio.WELVIREL.MUMCPP.MeasPointContainer
{
    /// <summary>
    /// Kind of a measured point; no kind is stated by default.
    /// </summary>
    public enum MeasPointKind
    {
        Unknown = 0
    }

    /// <summary>
    /// Axes a measured point holds values for; none is stated by default.
    /// </summary>
    public enum AxisAvailable
    {
        Unknown = 0
    }

    /// <summary>
    /// All values of one measured point. Each array holds the X, Y, Z (or A, B, C) components.
    /// </summary>
    public class CMMMeasPointValues : ICloneable
    {
        public double[] m_ProbingCoordRaw = new double[3];
        public double[] m_ProbingCoordCorrected = new double[3];
        public double[] m_ProbingDirection = new double[3];
        public double[] m_CarrierAxis = new double[3];
        public double[] m_Force = new double[3];
        public double[] m_CAA_RotCalib = new double[3];
        public double[] m_SensorAxisRaw = new double[3];
        public double[] m_SensorAxisLin = new double[3];
        public double[] m_SensorAxisCorrected = new double[3];
        public double[] m_Acceleration = new double[3];
        public double[] m_Velocity = new double[3];
        public double m_r;
        public double m_q;
        public double m_er;
        public double m_timestamp;
        public int m_missedTriggers;
        public int m_triggerNr;
        public bool m_isValid;
        public MeasPointKind m_MeasPointKind;
        public AxisAvailable m_AxisAvailable;
        public string[] customData;

        /// <summary>
        /// Returns a copy that shares no array with this point.
        /// </summary>
        public object Clone()
        {
            CMMMeasPointValues copy = (CMMMeasPointValues)MemberwiseClone();
            copy.m_ProbingCoordRaw = (double[])m_ProbingCoordRaw.Clone();
            copy.m_ProbingCoordCorrected = (double[])m_ProbingCoordCorrected.Clone();
            copy.m_ProbingDirection = (double[])m_ProbingDirection.Clone();
            copy.m_CarrierAxis = (double[])m_CarrierAxis.Clone();
            copy.m_Force = (double[])m_Force.Clone();
            copy.m_CAA_RotCalib = (double[])m_CAA_RotCalib.Clone();
            copy.m_SensorAxisRaw = (double[])m_SensorAxisRaw.Clone();
            copy.m_SensorAxisLin = (double[])m_SensorAxisLin.Clone();
            copy.m_SensorAxisCorrected = (double[])m_SensorAxisCorrected.Clone();
            copy.m_Acceleration = (double[])m_Acceleration.Clone();
            copy.m_Velocity = (double[])m_Velocity.Clone();
            if (customData != null)
                copy.customData = (string[])customData.Clone();
            return copy;
        }
    }
}
