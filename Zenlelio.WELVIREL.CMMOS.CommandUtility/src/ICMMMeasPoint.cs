/*
 * Declares a settable container for one measurement result point: raw and corrected position,
 * direction, rotary, sensor and force-related values, timestamp, trigger counts, raw and custom
 * data, and flags for logging and validity. Every member is a read-write property, so an
 * implementer holds the whole state and callers fill and read it in any order.
 */
using System;

using System.ComponentModel;
using Zenlelio.WELVIREL.MUMCPP.MeasPointContainer;
using Vector = Zenlelio.WELVIREL.Math.Vector;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{

    ////! Container for the coordinates of a measurement result point
    public interface ICMMMeasPoint
    {
        AxisAvailable AvailableAxis { set; get; }
        MeasPointKind KindOfMeasPoint {get; set;}
        double X { set; get;}
        double Y { set; get;}
        double Z { set; get;}
        double XCorr { set; get;}
        double YCorr { set; get;}
        double ZCorr { set; get;}
        double R { set; get;}
        double I { set; get;}
        double J { set; get;}
        double K { set; get;}
        double A { set; get;}
        double B { set; get;}
        double C { set; get;}
        double Q { set; get;}
        double ER { set; get;}
        double Fx { set; get;}
        double Fy { set; get;}
        double Fz { set; get;}
        double Rx { set; get;}
        double Ry { set; get;}
        double Rz { set; get;}
        double Sx { set; get;}
        double Sy { set; get;}
        double Sz { set; get;}
        double SxLin { set; get;}
        double SyLin { set; get;}
        double SzLin { set; get;}
        double SxCorr { set; get;}
        double SyCorr { set; get;}
        double SzCorr { set; get;}
        double Ax { set; get;}
        double Ay { set; get;}
        double Az { set; get;}
        double Timestamp { set; get; }
        int MissedTriggers { set; get; }
        int TriggerNr { get; set; }
        /// <summary>
        /// The interface does not tie IJK, IJKVector and the separate I, J and K values together;
        /// keeping them consistent is left to the implementer.
        /// </summary>
        DMEIJK IJK { set; get;}
        /// <summary>
        /// Vector resolves through the file's using alias to the Zenlelio.WELVIREL.Math type, so
        /// XYZVector, IJKVector and V all share that type.
        /// </summary>
        Vector XYZVector { set; get;}
        Vector IJKVector { set; get;}
        /// <summary>
        /// The interface sets no length for this array and allows it to be replaced as a whole.
        /// </summary>
        string[] CustomData { get; set;}
        string CMMRawData { set; get;}
        bool LogMe { set; get; }
        bool IsValid {set; get;}
        Vector V { set; get; }
    }
}
