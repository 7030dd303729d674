using System;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Property Bad Range Exception.
	/// </summary>
	public class PropertyBadRangeException : Exception
	{
		private double minValue;
		private double maxValue;
		private double actValue;

		/// <summary>
		/// Initialisiert eine neue Instanz der <see cref="PropertyBadRangeException">PropertyBadRangeException</see> class.
		/// </summary>
		/// <param name="minValue">Der minimale Wert.</param>
		/// <param name="maxValue">Der maximale Wert.</param>
		/// <param name="actValue">Der aktuelle Wert.</param>
		public PropertyBadRangeException(double minValue, double maxValue, double actValue)
			: base()
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.actValue = actValue;
		}

		/// <summary>
		/// Returns the minimal value
		/// </summary>
		public double MinValue
		{
			get { return minValue; }
		}

		/// <summary>
		/// Returns the maximal value
		/// </summary>
		public double MaxValue
		{
			get { return maxValue; }
		}

		/// <summary>
		/// Returns the actual value.
		/// </summary>
		public double ActValue
		{
			get { return actValue; }
		}
	}
}
