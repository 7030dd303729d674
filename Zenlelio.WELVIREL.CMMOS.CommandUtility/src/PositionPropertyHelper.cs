using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Hilfsklasse zum Zugriff auf die Positionsdaten der Messpunkte.
	/// </summary>
	public class PositionPropertyHelper
	{
		private string[] positionPropertyNames;

		/// <summary>
		///	Erzeugt eine Instanz einer PositionPropertyHelper-Klasse.
		/// </summary>
		public PositionPropertyHelper()
		{
		}

		/// <summary>
		/// Holt die Property-Bezeichnungen (Liste von Name-Value-Pairs) im
		/// Messpunktobjekt, es wird ein Array erzeugt, das als DME-Objektrückgabe
		/// übrgeben werden kann. Das Array enthält nicht die an einem Objektende
		/// erforderlichen END-Tokens.
		/// </summary>
		public Property[] GetPositionProperties(CMMMeasPoint measPoint)
		{
			// While no names are set, X, Y and Z are read; an empty array set here gives an empty
			// result instead.
			string[] posPropertyNames = positionPropertyNames
				?? new string[] { "X", "Y", "Z"};

			// Errors are ignored, so a missing or hidden coordinate is simply left out and the
			// result may hold fewer than three entries.
			return PropertyManager.GetPropertyValues(measPoint, posPropertyNames,
				typeof(DMEGetAttribute), true);
		}

		/// <summary>
		/// Verwaltet eine Liste der Propertynamen, die für den Zugriff auf
		/// die Positionsdaten verwendet werden sollen.
		/// </summary>
		public string[] PositionPropertyNames
		{
			get { return positionPropertyNames; }
			set { positionPropertyNames = value; }
		}
	}
}
