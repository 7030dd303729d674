/*
 * Holds eight optical sensor settings (exposure, the four edges of the area of interest,
 * threshold, laser power and filter type) as StructuredDmeParameter objects and reports their
 * changes as one event per setting. Both constructors create or clone every parameter and then
 * call ConnectEvents, so each instance listens to ActualChanged on its own eight objects. When one
 * of them fires, the matching Report method raises the public event and passes a new copy of the
 * whole set, made by Clone. Assign copies values into the parameter objects the instance already
 * holds, so the event wiring made at construction stays attached.
 */
using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Data element for optical parameters
    /// </summary>
    public class OpticalPars : ICloneable
    {
        #region Members

        /// <summary>
        /// Each field is set only in a constructor, and the properties below have getters only, so
        /// callers change a setting through the returned object rather than replacing it.
        /// </summary>
        private StructuredDmeParameter exposure;
        /// <summary>
        /// Left, right, top and bottom appear in this same order as the private constructor's
        /// parameters and as the arguments Clone passes to it; keep all three in step when adding
        /// or reordering a field.
        /// </summary>
        private StructuredDmeParameter aoiLeft, aoiRight, aoiTop, aoiBottom;
        private StructuredDmeParameter threshold;
        private StructuredDmeParameter laserPower;
        private StructuredDmeParameter filterType;

        #endregion Members

        #region Construction

        /// <summary>
        /// Default constructor
        /// </summary>
        public OpticalPars()
        {
            // Building the in and actual value
            this.exposure = new StructuredDmeParameter();

            this.aoiLeft = new StructuredDmeParameter();
            this.aoiRight = new StructuredDmeParameter();
            this.aoiTop = new StructuredDmeParameter();
            this.aoiBottom = new StructuredDmeParameter();

            this.threshold = new StructuredDmeParameter();

            this.laserPower = new StructuredDmeParameter();

            this.filterType = new StructuredDmeParameter();

            // This must run after all eight fields are assigned, because ConnectEvents subscribes
            // to an event on each of them and would fail on a null field.
            ConnectEvents();
        }

        /// <summary>
        /// Constructor for cloning
        /// </summary>
        private OpticalPars(StructuredDmeParameter exposure,
                               StructuredDmeParameter roiLeft,
                               StructuredDmeParameter roiRight,
                               StructuredDmeParameter roiTop,
                               StructuredDmeParameter roiBottom,
                               StructuredDmeParameter threshold,
                               StructuredDmeParameter laserPower,
                               StructuredDmeParameter filterType)
        {
            // Building the in and actual value
            this.exposure = (StructuredDmeParameter)exposure.Clone();

            // Each argument goes through its own Clone instead of being stored directly, and
            // ConnectEvents below then subscribes this new instance to those returned objects.
            this.aoiLeft = (StructuredDmeParameter)roiLeft.Clone();
            this.aoiRight = (StructuredDmeParameter)roiRight.Clone();
            this.aoiTop = (StructuredDmeParameter)roiTop.Clone();
            this.aoiBottom = (StructuredDmeParameter)roiBottom.Clone();

            this.threshold = (StructuredDmeParameter)threshold.Clone();

            this.laserPower = (StructuredDmeParameter)laserPower.Clone();

            this.filterType = (StructuredDmeParameter)filterType.Clone();

            // The same wiring as in the default constructor: the new instance forwards changes of
            // its own parameters, and its public events start with no subscribers.
            ConnectEvents();
        }

        #endregion Construction

        #region IClonable methods

        /// <summary>
        /// Returns a deep copy of this instance.
        /// </summary>
        /// <returns></returns>
        public object Clone()
        {
            // Hands this instance's fields to the private constructor, which clones each one, so
            // the result is a separate OpticalPars with its own forwarding handlers and no
            // subscribers on its events.
            return new OpticalPars(exposure,
                aoiLeft, aoiRight, aoiTop, aoiBottom,
                threshold,
                laserPower,
                filterType);
        }

        /// <summary>
        /// Copies all values from the given source to this instance.
        /// </summary>
        /// <param name="source"></param>
        public void Assign(OpticalPars source)
        {
            // Copies field by field into the existing objects; source must not be null. No field
            // is replaced, so the ActualChanged subscriptions made at construction stay valid.
            // Whether the change events fire here depends on StructuredDmeParameter.Assign.
            this.exposure.Assign(source.exposure);

            this.aoiLeft.Assign(source.aoiLeft);
            this.aoiRight.Assign(source.aoiRight);
            this.aoiTop.Assign(source.aoiTop);
            this.aoiBottom.Assign(source.aoiBottom);
            this.threshold.Assign(source.threshold);

            this.laserPower.Assign(source.laserPower);

            this.filterType.Assign(source.filterType);
        }

        #endregion IClonable methods

        #region Parameter Properties

        /// <summary>
        /// Exposure and the four area-of-interest edges carry DMEEnumPropAttribute in addition to
        /// the navigable, get and set attributes.
        /// </summary>
        [DMENavigableAttribute]
        [DMEEnumPropAttribute]
        [DMEGetPropAttribute]
        [DMESetPropAttribute]
        public StructuredDmeParameter Exposure
        {
            get { return this.exposure; }
        }

        [DMENavigableAttribute]
        [DMEEnumPropAttribute]
        [DMEGetPropAttribute]
        [DMESetPropAttribute]
        public StructuredDmeParameter AoiLeft
        {
            get { return this.aoiLeft; }
        }

        [DMENavigableAttribute]
        [DMEEnumPropAttribute]
        [DMEGetPropAttribute]
        [DMESetPropAttribute]
        public StructuredDmeParameter AoiRight
        {
            get { return this.aoiRight; }
        }

        [DMENavigableAttribute]
        [DMEEnumPropAttribute]
        [DMEGetPropAttribute]
        [DMESetPropAttribute]
        public StructuredDmeParameter AoiTop
        {
            get { return this.aoiTop; }
        }

        [DMENavigableAttribute]
        [DMEEnumPropAttribute]
        [DMEGetPropAttribute]
        [DMESetPropAttribute]
        public StructuredDmeParameter AoiBottom
        {
            get { return this.aoiBottom; }
        }

        /// <summary>
        /// Threshold, LaserPower and FilterType have no DMEEnumPropAttribute, unlike the five
        /// properties above.
        /// </summary>
        [DMENavigableAttribute]
        [DMEGetPropAttribute]
        [DMESetPropAttribute]
        public StructuredDmeParameter Threshold
        {
            get { return this.threshold; }
        }

        [DMENavigableAttribute]
        [DMEGetPropAttribute]
        [DMESetPropAttribute]
        public StructuredDmeParameter LaserPower
        {
            get { return this.laserPower; }
        }

        [DMENavigableAttribute]
        [DMEGetPropAttribute]
        [DMESetPropAttribute]
        public StructuredDmeParameter FilterType
        {
            get { return this.filterType; }
        }

        #endregion Parameter Properties

        #region PropertyChanged forweding
        /// <summary>
        /// Reireive an event whenever any parameter value changed.
        /// </summary>
        public event OpticalParsChanged ExposureChanged;
        /// <summary>
        /// Reireive an event whenever any parameter value changed.
        /// </summary>
        public event OpticalParsChanged AoiLeftChanged;
        /// <summary>
        /// Reireive an event whenever any parameter value changed.
        /// </summary>
        public event OpticalParsChanged AoiRightChanged;
        /// <summary>
        /// Reireive an event whenever any parameter value changed.
        /// </summary>
        public event OpticalParsChanged AoiTopChanged;
        /// <summary>
        /// Reireive an event whenever any parameter value changed.
        /// </summary>
        public event OpticalParsChanged AoiBottomChanged;
        /// <summary>
        /// Reireive an event whenever any parameter value changed.
        /// </summary>
        public event OpticalParsChanged ThresholdChanged;
        /// <summary>
        /// Reireive an event whenever any parameter value changed.
        /// </summary>
        public event OpticalParsChanged LaserPowerChanged;
        /// <summary>
        /// Reireive an event whenever any parameter value changed.
        /// </summary>
        public event OpticalParsChanged FilterTypeChanged;


        /// <summary>
        /// The sender and arguments of ActualChanged are ignored. The event is raised with this
        /// instance as sender, and its arguments carry a full copy of all eight parameters. The
        /// null check skips both the raise and the copy when no handler is attached.
        /// </summary>
        private void ReportExposureChange(object sender, EventArgs eventArgs)
        {
            if (ExposureChanged != null)
            {
                ExposureChanged(this, new OpticalParsEventArgs((OpticalPars)Clone()));
            }
        }
        /// <summary>
        /// Same pattern as exposure, for the left edge of the area of interest.
        /// </summary>
        private void ReportAoiLeftChange(object sender, EventArgs eventArgs)
        {
            if (AoiLeftChanged != null)
            {
                AoiLeftChanged(this, new OpticalParsEventArgs((OpticalPars)Clone()));
            }
        }
        /// <summary>
        /// Same pattern, for the right edge.
        /// </summary>
        private void ReportAoiRightChange(object sender, EventArgs eventArgs)
        {
            if (AoiRightChanged != null)
            {
                AoiRightChanged(this, new OpticalParsEventArgs((OpticalPars)Clone()));
            }
        }
        /// <summary>
        /// Same pattern, for the top edge.
        /// </summary>
        private void ReportAoiTopChange(object sender, EventArgs eventArgs)
        {
            if (AoiTopChanged != null)
            {
                AoiTopChanged(this, new OpticalParsEventArgs((OpticalPars)Clone()));
            }
        }
        /// <summary>
        /// Same pattern, for the bottom edge.
        /// </summary>
        private void ReportAoiBottomChange(object sender, EventArgs eventArgs)
        {
            if (AoiBottomChanged != null)
            {
                AoiBottomChanged(this, new OpticalParsEventArgs((OpticalPars)Clone()));
            }
        }
        /// <summary>
        /// Same pattern, for the threshold.
        /// </summary>
        private void ReportThresholdChange(object sender, EventArgs eventArgs)
        {
            if (ThresholdChanged != null)
            {
                ThresholdChanged(this, new OpticalParsEventArgs((OpticalPars)Clone()));
            }
        }
        /// <summary>
        /// Same pattern, for the laser power.
        /// </summary>
        private void ReportLaserPowerChange(object sender, EventArgs eventArgs)
        {
            if (LaserPowerChanged != null)
            {
                LaserPowerChanged(this, new OpticalParsEventArgs((OpticalPars)Clone()));
            }
        }
        /// <summary>
        /// Same pattern, for the filter type.
        /// </summary>
        private void ReportFilterTypeChange(object sender, EventArgs eventArgs)
        {
            if (FilterTypeChanged != null)
            {
                FilterTypeChanged(this, new OpticalParsEventArgs((OpticalPars)Clone()));
            }
        }

        /// <summary>
        /// Each constructor calls this exactly once, and the class removes no handler. Calling it
        /// again would attach each handler twice and raise every event twice per change.
        /// </summary>
        private void ConnectEvents()
        {
            // Each parameter is tied to its own Report method, so a change to one parameter raises
            // only the event named for it.
            this.exposure.ActualChanged += ReportExposureChange;
            this.aoiLeft.ActualChanged += ReportAoiLeftChange;
            this.aoiRight.ActualChanged += ReportAoiRightChange;
            this.aoiTop.ActualChanged += ReportAoiTopChange;
            this.aoiBottom.ActualChanged += ReportAoiBottomChange;
            this.threshold.ActualChanged += ReportThresholdChange;
            this.laserPower.ActualChanged += ReportLaserPowerChange;
            this.filterType.ActualChanged += ReportFilterTypeChange;
        }
        #endregion PropertyChanged forwarding

        #region Methods

        /// <summary>
        /// Resets each Act value to its Def value, one parameter at a time in field order. If
        /// setting Act raises ActualChanged, a handler sees the parameters before it already reset
        /// and those after it still holding their old values.
        /// </summary>
        public void SetDefaultValues()
        {
            // The snapshot sent with the exposure event is taken before the area-of-interest
            // edges, threshold, laser power and filter type are reset.
            this.exposure.Act = this.exposure.Def;

            this.aoiLeft.Act = this.aoiLeft.Def;
            this.aoiRight.Act = this.aoiRight.Def;
            this.aoiTop.Act = this.aoiTop.Def;
            this.aoiBottom.Act = this.aoiBottom.Def;

            this.threshold.Act = this.threshold.Def;

            this.laserPower.Act = this.laserPower.Def;

            // The filter type is reset last, so an event for it carries a copy in which all eight
            // parameters hold their default values.
            this.filterType.Act = this.filterType.Def;
        }

        #endregion Methods
    }
}
