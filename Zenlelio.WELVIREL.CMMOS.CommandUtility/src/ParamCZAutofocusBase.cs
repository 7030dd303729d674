/*
 * Base parameter holder for autofocus jobs, with protected fields for AOI type, XYZ position,
 * autofocus range and a numeric parameter array; only the first five fields have read-only
 * properties. The value constructor fills range and position but leaves _AoiType at 0 and
 * _Parameters null. The argument-list constructor sets only defaults, so positions and range stay
 * 0 unless a derived class assigns them.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    using Zenlelio.WELVIREL.CMMOS.DMEInterface;

    public class ParamCZAutofocusBase : JobParameters
    {
        /// <summary>
        /// -1 after the argument-list constructor, 0 after the value constructor.
        /// </summary>
        protected int _AoiType;

        protected double _PositionX;

        protected double _PositionY;

        protected double _PositionZ;

        protected double _AutofocusRange;

        /// <summary>
        /// Length used to allocate _Parameters; 0 gives an empty array rather than null.
        /// </summary>
        protected int _ParameterSize;

        protected double[] _Parameters;
        
        public double PositionX
        {
            get
            {
                return _PositionX;
            }
        }

        public double PositionY
        {
            get
            {
                return _PositionY;
            }
        }

        public double PositionZ
        {
            get
            {
                return _PositionZ;
            }
        }

        public double AutofocusRange
        {
           get
            {
                return _AutofocusRange;
            }
        }

		public int AoiType
		{
			get
			{
				return _AoiType;
			}
		}

		public ParamCZAutofocusBase(JobTag tag, ReceiveJobResponseDelegate responseDelegate, double autofocusRange, double positionX, double positionY, double positionZ)
            : base(tag, responseDelegate)
        {
            _AutofocusRange = autofocusRange;
            _PositionX = positionX;
            _PositionY = positionY;
            _PositionZ = positionZ;
        }

        public ParamCZAutofocusBase(JobTag tag, ReceiveJobResponseDelegate responseDelegate, CommandParameter[] parameters)
            : base(tag, responseDelegate)
        {
            _AoiType = -1;
            _ParameterSize = 0;
            _Parameters = new double[_ParameterSize];
        }
    }
}
