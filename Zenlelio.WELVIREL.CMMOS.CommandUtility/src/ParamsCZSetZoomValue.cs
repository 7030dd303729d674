/*
 * Carries a zoom value and a zoom kind for a zoom job, taken either from typed arguments or from a
 * command's parameters.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Params of the CZ Zoom Job:
    /// </summary>
    public class ParamsCZSetZoomValue : JobParameters
    {
        #region Constructor
        public ParamsCZSetZoomValue(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double zoomValue, string kindOfZoom)
            : base(tag, responseDelegate)
        {
            _ZoomValue = zoomValue;
            _KindOfZoom = kindOfZoom;
        }

        public ParamsCZSetZoomValue(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters) : base(tag, responseDelegate)
        {
            int length = parameters.Length;
            // Exactly two parameters are required before indexing; the first is read as the number
            // and the second as the string, with no further type check in this constructor.
            ParameterUtility.AssertParameterCountRange(parameters, 2, 2);
            _ZoomValue = parameters[0].NumberValue;
            _KindOfZoom = parameters[1].StringValue;
        }
        #endregion

        #region Properties
        public double ZoomValue { get { return _ZoomValue; } }
        private double _ZoomValue = 0.0;
        public string KindOfZoom { get { return _KindOfZoom; } }
        private string _KindOfZoom = string.Empty;
        #endregion
    }
}
