using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Übergabeinformation für PtMeasPars-Änderungs-Event.
	/// </summary>
	public class PtMeasParsEventArgs : EventArgs
	{
		private	PtMeasPars	par;

		/// <summary>
		/// Konstruiert eine Instanz.
		/// </summary>
		/// <param name="par">Der PtMeasPars Parameter, der die Daten für die Nachricht liefert.</param>
		public PtMeasParsEventArgs(PtMeasPars par)
		{
			this.par = par;
		}

		/// <summary>
		/// Ermittelt den beim Ereignis übergebenen <see cref="PtMeasPars"/>.
		/// Diese Property ist read-only.
		/// </summary>
		public PtMeasPars PtMeasPars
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
	/// </summary>
	public class PtMeasPars : ICloneable
	{
		private	StructuredDmeParameter
				speedParams,
				accelParams,
				approachParams,
				searchParams,
				retractParams;

		/// <summary>
		/// Erzeugt eine Instanz des PtMeasPars-Classes.
		/// </summary>
		public	PtMeasPars()
		{
			// All five parts are created here and never replaced, so the navigable getters never
			// return null.
			speedParams	= new StructuredDmeParameter();
			accelParams	= new StructuredDmeParameter();
			approachParams		= new StructuredDmeParameter();
			searchParams	= new StructuredDmeParameter();
			retractParams	= new StructuredDmeParameter();
			ConnectEvents();
		}

		/// <summary>
		/// Erzeugt eine deep-copy Instanz des PtMeasPars-Classes.
		/// </summary>
		private PtMeasPars(StructuredDmeParameter speedParams, StructuredDmeParameter accelParams,
				StructuredDmeParameter approachParams, StructuredDmeParameter searchParams, StructuredDmeParameter retractParams)
		{
			// Each part is cloned, so the copy shares no parameter objects with the source.
			this.speedParams	= (StructuredDmeParameter)speedParams.Clone();
			this.accelParams	= (StructuredDmeParameter)accelParams.Clone();
			this.approachParams		= (StructuredDmeParameter)approachParams.Clone();
			this.searchParams	= (StructuredDmeParameter)searchParams.Clone();
			this.retractParams	= (StructuredDmeParameter)retractParams.Clone();
			// The copy gets its own handlers, so changes to the copy report through the copy's
			// Changed event only.
			ConnectEvents();
		}

		/// <summary>
		/// <see cref="ICloneable"/>
		/// </summary>
		public object	Clone()
		{
			return	new PtMeasPars(speedParams, accelParams, approachParams, searchParams, retractParams);
		}

		/// <summary>
		/// Überträgt die gesamte Datenstruktur in die aufrufende Struktur als deep-copy.
		/// </summary>
		public	void	Assign(PtMeasPars source)
		{
			// Assign copies into the existing parts instead of replacing them, which keeps the
			// change handlers attached.
			speedParams.Assign(source.speedParams);
			accelParams.Assign(source.accelParams);
			approachParams.Assign(source.approachParams);
			searchParams.Assign(source.searchParams);
			retractParams.Assign(source.retractParams);
		}

		/// <summary>
		/// Property <see cref="StructuredDmeParameter"/>: Speed.
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		[DMESetProp]
		public StructuredDmeParameter	Speed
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
		public StructuredDmeParameter	Accel
		{
			get { return	accelParams; }
		}

		/// <summary>
		/// Property <see cref="StructuredDmeParameter"/>: Approach.
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		[DMESetProp]
		public StructuredDmeParameter Approach
		{
			get { return approachParams; }
		}

		/// <summary>
		/// Property <see cref="StructuredDmeParameter"/>: Search.
		/// </summary>
		[DMENavigable]
		[DMEEnumProp]
		[DMEGetProp]
		[DMESetProp]
		public StructuredDmeParameter	Search
		{
			get { return	searchParams; }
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
			get	{ return retractParams; }
		}

		private void	ReportChange(object sender, EventArgs eventArgs)
		{
			if (Changed != null)
			{
				// Handlers get a snapshot clone, so later changes do not alter what they received;
				// one event fires for each changed part.
				Changed(this, new PtMeasParsEventArgs((PtMeasPars)Clone()));
			}
		}

		private void	ConnectEvents()
		{
			speedParams.ActualChanged	+= new EventHandler(ReportChange);
			accelParams.ActualChanged	+= new EventHandler(ReportChange);
			approachParams.ActualChanged	+= new EventHandler(ReportChange);
			searchParams.ActualChanged	+= new EventHandler(ReportChange);
			retractParams.ActualChanged	+= new EventHandler(ReportChange);
		}

		/// <summary>
		/// Setzt alle Parameter auf die Standardwerte zurück.
		/// </summary>
		public void	SetDefaultValues()
		{
			// Each assignment can raise its own change event, so a reset can report up to five
			// changes, each carrying a new snapshot.
			speedParams.Act		= speedParams.Def;
			accelParams.Act		= accelParams.Def;
			approachParams.Act	= approachParams.Def;
			searchParams.Act	= searchParams.Def;
			retractParams.Act	= retractParams.Def;
		}

		/// <summary>
		/// Event zur Meldung der Änderung des Parameters.
		/// </summary>
		/// <seealso cref="PtMeasParsEventArgs"/>
		public event PtMeasParsChanged	Changed;
	}
}
