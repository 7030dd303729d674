/*
 * Holds an actual value with its min, max and default, exposed to the DME layer through
 * attributes. ActualChanged fires when a new actual value is taken over. Assign copies all four
 * values and always fires the event; Clone copies the values but no subscribers.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    using System;

    [DMEDefaultProperty("Act")]
    public class StructuredDmeParameter : ICloneable
    {
        public event EventHandler ActualChanged;

    	private double actValue;

    	private double minValue;

    	private double maxValue;

    	private double defValue;

		public StructuredDmeParameter()
		{
		}

		private StructuredDmeParameter(double act, double min, double max, double def)
		{
			actValue = act;
			minValue = min;
			maxValue = max;
			defValue = def;
		}

		public object Clone()
		{
			return new StructuredDmeParameter(actValue, minValue, maxValue, defValue);
		}

		public void Assign(StructuredDmeParameter source)
		{
			actValue = source.actValue;
			minValue = source.minValue;
			maxValue = source.maxValue;
			defValue = source.defValue;

			if (ActualChanged != null)
			{
				ActualChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Actual value
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		[DMESetProp]
		public double Act
		{
			get
			{
				return actValue;
			}
			set
			{
				// Changes within 1% of the current value are dropped without an event, and when
				// actValue is 0 any different value passes. Values below min*0.99 clamp to min,
				// and values above max*1.01 clamp to max. Example with act 10, min 0 and max 20:
				// 10.05 is ignored, 25 becomes 20, and 20.1 is stored as is.
				if (Math.Abs(value - actValue) > Math.Abs(0.01 * actValue))
				{
					if (value < minValue * 0.99)
					{
						actValue = minValue;
					}
					else if (value > maxValue * 1.01)
					{
						actValue = maxValue;
					}
					else
					{
						actValue = value;
					}

					if (ActualChanged != null)
					{
						ActualChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Min value
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
    	public double Min
		{
			get
			{
				return minValue;
			}
			// Setting Min, Max or Def neither re-clamps Act nor fires ActualChanged.
			set
			{
				minValue = value;
			}
		}

		/// <summary>
		/// Max value
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		public double Max
		{
			get
			{
				return maxValue;
			}
			set
			{
				maxValue = value;
			}
		}

		/// <summary>
		/// Default value
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		public double Def
		{
			get
			{
				return defValue;
			}
			set
			{
				defValue = value;
			}
		}
	}
}
