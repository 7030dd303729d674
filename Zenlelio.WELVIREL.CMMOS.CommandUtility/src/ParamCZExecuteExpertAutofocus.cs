/*
 * Carries one complete set of expert autofocus settings for a job. These cover a start position in
 * X, Y and Z, range and strategy selectors, peak and contrast settings, motion values, mode flags,
 * and a region-of-interest description made of counts and arrays. The only constructor takes every
 * value positionally and stores each one as given. It does not check ranges, and it does not check
 * the counts against the array lengths. Every field is exposed unchanged through a read-only
 * property of the same name.
 */
using Zenlelio.WELVIREL.CMMOS.DMEInterface;


namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public class ParamCZExecuteExpertAutofocus : JobParameters
    {
        private double _PositionX;
        private double _PositionY;
        private double _PositionZ;
        private int _AutofocusRangeType;
        private double _AutofocusRange;
        private double _AutofocusPreRange;
        private int _AutofocusStrategyType;
        private double _AutofocusVelocity;
        private int _PeakStrategyType;
        private int _MinimumCountOfImagesPerDrive;
        private int _MinimumCountOfImagesAfterMaxPeak;
        private double _MinimumDistanceAfterMaximum;
        private int _TakePeakN;
        private int _ContrastType;
        private int _CountSmoothings;
        private int _HalfSmoothingLength;
        private double _PeakThreshold;
        private int _PolynomDegree;
        private int _MaxContrastType;
        private double _Acceleration;
        private double _ExpectedBrakingDistance;
        private double _EstimatedImageProcessingPeriod;
        private int _RecordAndPlayMode;
        private int _CareForVelocityDifferences;
        private int _Loop;
        private int _CorrectionOfRoi;
        private int _CombineRoi;
        private int _CountOfRoi;
        /// <summary>
        /// The constructor does not tie the lengths of these four arrays to _CountOfRoi or to each
        /// other. Code that reads them must not assume any length relation.
        /// </summary>
        private int[] _RoiTypes;
        private int[] _CountOfRoiVariables;
        private int[] _Multifocus;
        private double[] _RoiDefiningVariables;

        /// <summary>
        /// This takes 32 values after the tag and the delegate. Many of them are adjacent
        /// parameters of the same type, so swapping two int or double arguments still compiles and
        /// stores the wrong setting. Named arguments at call sites avoid that.
        /// </summary>
        public ParamCZExecuteExpertAutofocus(JobTag tag, ReceiveJobResponseDelegate responseDelegate,
           double positionX, double positionY, double positionZ,
           int autofocusRangeType, double autofocusRange, double autofocusPreRange, int autofocusStrategyType, double autofocusVelocity,
           int peakStrategyType, int minimumCountOfImagesPerDrive, int minimumCountOfImagesAfterMaxPeak, double minimumDistanceAfterMaximum,
           int takePeakN, int contrastType, int countSmoothings, int halfSmoothingLength, double peakThreshold, int polynomDegree, int maxContrastType,
           double acceleration, double expectedBrakingDistance, double estimatedImageProcessingPeriod, int recordAndPlayMode, int careForVelocityDifferences,
           int loop, int correctionOfRoi, int combineRoi, int countOfRoi, int[] roiTypes,
           int[] countOfRoiVariables, int[] multifocus, double[] roiDefiningVariables)
           : base(tag, responseDelegate)
       {
            // The assignments follow the parameter order one-to-one, in the same groups as the
            // signature.
            this._PositionX = positionX;
            this._PositionY = positionY;
            this._PositionZ = positionZ;

            this._AutofocusRangeType = autofocusRangeType;
            this._AutofocusRange = autofocusRange;
            this._AutofocusPreRange = autofocusPreRange;
            this._AutofocusStrategyType = autofocusStrategyType;
            this._AutofocusVelocity = autofocusVelocity;

            this._PeakStrategyType = peakStrategyType;
            this._MinimumCountOfImagesPerDrive = minimumCountOfImagesPerDrive;
            this._MinimumCountOfImagesAfterMaxPeak = minimumCountOfImagesAfterMaxPeak;
            this._MinimumDistanceAfterMaximum = minimumDistanceAfterMaximum;
            this._TakePeakN = takePeakN;

            this._ContrastType = contrastType;
            this._CountSmoothings = countSmoothings;
            this._HalfSmoothingLength = halfSmoothingLength;
            this._PeakThreshold = peakThreshold;
            this._PolynomDegree = polynomDegree;
            this._MaxContrastType = maxContrastType;

            // These three double values are stored as given; no unit conversion happens here.
            this._Acceleration = acceleration;
            this._ExpectedBrakingDistance = expectedBrakingDistance;
            this._EstimatedImageProcessingPeriod = estimatedImageProcessingPeriod;

            this._RecordAndPlayMode = recordAndPlayMode;
            this._CareForVelocityDifferences = careForVelocityDifferences;
            this._Loop = loop;

            this._CorrectionOfRoi = correctionOfRoi;
            this._CombineRoi = combineRoi;
            this._CountOfRoi = countOfRoi;
            // The arrays are stored by reference. If the caller changes the array contents after
            // construction, the properties below show those changes.
            this._RoiTypes = roiTypes;
            this._CountOfRoiVariables = countOfRoiVariables;
            this._Multifocus = multifocus;
            this._RoiDefiningVariables = roiDefiningVariables;
        }

        /// <summary>
        /// The position getters return the coordinates exactly as they were passed to the
        /// constructor.
        /// </summary>
        public double PositionX { get { return _PositionX; } }
        public double PositionY { get { return _PositionY; } }
        public double PositionZ { get { return _PositionZ; } }

        public int AutofocusRangeType { get { return _AutofocusRangeType; } }
        public double AutofocusRange { get { return _AutofocusRange; } }
        public double AutofocusPreRange { get { return _AutofocusPreRange; } }
        public int AutofocusStrategyType { get { return _AutofocusStrategyType; } }
        public double AutofocusVelocity { get { return _AutofocusVelocity; } }

        public int PeakStrategyType { get { return _PeakStrategyType; } }
        public int MinimumCountOfImagesPerDrive { get { return _MinimumCountOfImagesPerDrive; } }
        public int MinimumCountOfImagesAfterMaxPeak { get { return _MinimumCountOfImagesAfterMaxPeak; } }
        public double MinimumDistanceAfterMaximum { get { return _MinimumDistanceAfterMaximum; } }
        public int TakePeakN { get { return _TakePeakN; } }

        public int ContrastType { get { return _ContrastType; } }
        public int CountSmoothings { get { return _CountSmoothings; } }
        public int HalfSmoothingLength { get { return _HalfSmoothingLength; } }
        public double PeakThreshold { get { return _PeakThreshold; } }
        public int PolynomDegree { get { return _PolynomDegree; } }
        public int MaxContrastType { get { return _MaxContrastType; } }

        public double Acceleration { get { return _Acceleration; } }
        public double ExpectedBrakingDistance { get { return _ExpectedBrakingDistance; } }
        public double EstimatedImageProcessingPeriod { get { return _EstimatedImageProcessingPeriod; } }

        public int RecordAndPlayMode { get { return _RecordAndPlayMode; } }
        public int CareForVelocityDifferences { get { return _CareForVelocityDifferences; } }
        public int Loop { get { return _Loop; } }

        public int CorrectionOfRoi { get { return _CorrectionOfRoi; } }
        public int CombineRoi { get { return _CombineRoi; } }
        public int CountOfRoi { get { return _CountOfRoi; } }
        /// <summary>
        /// The array getters return the stored instances, so a consumer that writes into them
        /// changes this object's data.
        /// </summary>
        public int[] RoiTypes { get { return _RoiTypes; } }
        public int[] CountOfRoiVariables { get { return _CountOfRoiVariables; } }
        public int[] Multifocus { get { return _Multifocus; } }
        public double[] RoiDefiningVariables { get { return _RoiDefiningVariables; } }

    }
}
