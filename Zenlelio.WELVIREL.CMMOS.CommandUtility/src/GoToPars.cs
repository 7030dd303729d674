using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    /// <summary>
    /// Event arguments for the Go To parameters changed event.
    /// </summary>
    public class GoToParsEventArgs : EventArgs
    {
        private GoToPars par;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="par">the changed GoTo parameters.</param>
        public GoToParsEventArgs(GoToPars par)
        {
            this.par = par;
        }

        /// <summary>
        /// Selected GoTo parameter.
        /// </summary>
        public GoToPars GoToPars
        {
            get
            {
                return par;
            }
        }
    }

    /// <summary>
    /// Parameters used for GoTo movement. 
    /// </summary>
    /// <remarks>
    /// There are two instances, one for user input and one for the "default" values. 
    /// User input should be edited in a dialog.
    /// </remarks>
    public class GoToPars : ICloneable
    {

        private StructuredDmeParameter speedParams;
        private StructuredDmeParameter accelParams;

        /// <summary>
        /// Constructor.
        /// </summary>
        public GoToPars()
        {
            // Both parameter objects are created before ConnectEvents, because the subscription
            // needs non-null instances.
            speedParams = new StructuredDmeParameter();
            accelParams = new StructuredDmeParameter();
            ConnectEvents();
        }

        private GoToPars(StructuredDmeParameter speedParams, StructuredDmeParameter accelParams)
        {
            // The clone copies both parameter objects, so changes to a clone do not reach the
            // source. The clone also subscribes its own handlers.
            this.speedParams = (StructuredDmeParameter) speedParams.Clone();
            this.accelParams = (StructuredDmeParameter) accelParams.Clone();
            ConnectEvents();
        }

        #region ICloneable Members

        /// <summary>
        /// Clones the value (deep clone).
        /// </summary>
        public object Clone()
        {
            return new GoToPars(speedParams, accelParams);
        }

        #endregion

        /// <summary>
        /// Copies the source in this instance.
        /// </summary>
        /// <param name="source">Source from which to assign.</param>
        public void Assign(GoToPars source)
        {
            // Assign copies into the existing parameter objects instead of replacing them. This
            // keeps the ActualChanged subscriptions made in ConnectEvents, which a reassignment
            // would lose.
            speedParams.Assign(source.speedParams);
            accelParams.Assign(source.accelParams);
        }

        /// <summary>
        /// Speed parameters.
        /// </summary>
        [DMENavigableAttribute]
        [DMEEnumProp]
        [DMEGetProp]
        [DMESetProp]
        public StructuredDmeParameter Speed
        {
            get
            {
                return speedParams;
            }
        }

        /// <summary>
        /// Acceleration parameters.
        /// </summary>
        [DMENavigableAttribute]
        [DMEEnumProp]
        [DMEGetProp]
        [DMESetProp]
        public StructuredDmeParameter Accel
        {
            get
            {
                return accelParams;
            }
        }

        /// <summary>
        /// Subscribers receive a snapshot clone, so they can keep it without seeing later edits.
        /// The clone is made on every change.
        /// </summary>
        private void ReportChange(object sender, EventArgs eventArgs)
        {
            if (this.Changed != null)
            {
                this.Changed(this, new GoToParsEventArgs((GoToPars) Clone()));
            }
        }

        private void ConnectEvents()
        {
            // Changes to either speed or accel raise the same Changed event. SetDefaultValues can
            // therefore fire it twice, once for each.
            speedParams.ActualChanged += new EventHandler(ReportChange);
            accelParams.ActualChanged += new EventHandler(ReportChange);
        }

        /// <summary>
        /// Sets the values to default "actual" values.
        /// </summary>
        public void SetDefaultValues()
        {
            // Speed is reset before accel, so a handler reacting to the first notification may see
            // the old acceleration values.
            speedParams.Act = speedParams.Def;
            accelParams.Act = accelParams.Def;
        }

        /// <summary>
        /// This event is thrown when any values of the GoTo parameters changed.
        /// </summary>
        public event GoToParsChanged Changed;

    }
}
