using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Übergabeinformation für ScanPars-Änderungs-Event.
	/// </summary>
	public class ScanParsEventArgs : EventArgs
	{
		private	ScanPars	par;

		/// <summary>
		/// Konstruiert eine Instanz.
		/// </summary>
		/// <param name="par">Der ScanPars Parameter, der die Daten für die Nachricht liefert.</param>
		public ScanParsEventArgs(ScanPars par)
		{
			this.par = par;
		}

		/// <summary>
		/// Ermittelt den beim Ereignis übergebenen <see cref="ScanPars"/>.
		/// Diese Property ist read-only.
		/// </summary>
		public ScanPars ScanPars
		{
			get { return par; }
		}
	}

	/// <summary>
	/// <p>
	/// Strukturierte DME-Parameter.
	/// </p>
	/// <p>
	///	Wird in der einfachen Form als Sübparameter verwendet und im Anhang im Sinne
	/// eines Unterparameteranhangs dem Taststift bei einem Single-Stylus System
	/// angehängt.
	/// </p>
	/// <p>
	///	Diese Klasse wird ausschließlich im DME verwendet, um aktuelle Parameter zu 
	/// speichern. Es wird hier immer von einem maximalen bzw. minimalen Wert ausgegangen.
	/// Die Werte liegen daher im Bereich von dem Minimum und dem Maximum des Tasters. 
	/// Im Client sind die Begrenzungen der Geräte vorzunehmen.
	/// </p>
	/// </summary>
	public class ScanPars : ICloneable
	{
		/// <summary>
		/// The three parts are created once and never replaced, so Assign copies values and does
		/// not swap objects.
		/// </summary>
		private	StructuredDmeParameter speedParams, accelParams, retractParams;

		/// <summary>
		/// Erzeugt eine Instanz des ScanPars-Classes.
		/// </summary>
		public	ScanPars()
		{
			speedParams	= new StructuredDmeParameter();
			accelParams	= new StructuredDmeParameter();
			retractParams	= new StructuredDmeParameter();
			ConnectEvents();
		}

		/// <summary>
		/// Erzeugt eine deep-copy Instanz des ScanPars-Classes.
		/// </summary>
		private ScanPars(StructuredDmeParameter speedParams, StructuredDmeParameter accelParams,
				StructuredDmeParameter retractParams)
		{
			// Deep copy: each part is cloned so the new instance changes on its own.
			this.speedParams	= (StructuredDmeParameter)speedParams.Clone();
			this.accelParams	= (StructuredDmeParameter)accelParams.Clone();
			this.retractParams	= (StructuredDmeParameter)retractParams.Clone();
			// Handlers are reattached to the cloned parts, since cloning does not carry over the
			// original's event wiring.
			ConnectEvents();
		}

		/// <summary>
		/// <see cref="ICloneable"/>
		/// </summary>
		public object Clone()
		{
			return	new ScanPars(speedParams, accelParams, retractParams);
		}

		/// <summary>
		/// Überträgt die gesamte Datenstruktur in die aufrufende Struktur als deep-copy.
		/// </summary>
		public void Assign(ScanPars source)
		{
			// Assign copies values into the existing parts so the Changed wiring stays in place.
			speedParams.Assign(source.speedParams);
			accelParams.Assign(source.accelParams);
			retractParams.Assign(source.retractParams);
		}

		/// <summary>
		/// Property <see cref="StructuredDmeParameter"/>: Speed.
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		[DMESetProp]
		public StructuredDmeParameter Speed
		{
			get { return	speedParams; }
		}
		/// <summary>
		/// Property <see cref="StructuredDmeParameter"/>: Accel.
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		[DMESetProp]
		public StructuredDmeParameter Accel
		{
			get { return	accelParams; }
		}
		/// <summary>
		/// Property <see cref="StructuredDmeParameter"/>: Retract.
		/// </summary>		
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		[DMESetProp]
		public StructuredDmeParameter	Retract
		{
			get { return retractParams; }
		}

		private void ReportChange(object sender, EventArgs eventArgs)
		{
			if (Changed != null)
			{
				// Sends a snapshot clone so handlers see a fixed state even if later changes
				// occur.
				Changed(this, new ScanParsEventArgs((ScanPars)Clone()));
			}
		}

		private void ConnectEvents()
		{
			speedParams.ActualChanged	+= new EventHandler(ReportChange);
			accelParams.ActualChanged	+= new EventHandler(ReportChange);
			retractParams.ActualChanged	+= new EventHandler(ReportChange);
		}

		/// <summary>
		/// Setzt alle Parameter auf die Standardwerte zurück.
		/// </summary>
		public void	SetDefaultValues()
		{
			// Each reset line may raise its own change event, so one call can report up to three
			// changes.
			speedParams.Act	= speedParams.Def;
			accelParams.Act	= accelParams.Def;
			retractParams.Act	= retractParams.Def;
		}

		/// <summary>
		/// Event zur Meldung der Änderung des Parameters.
		/// </summary>
		/// <seealso cref="ScanParsEventArgs"/>
		public event ScanParsChanged	Changed;
	}
}
