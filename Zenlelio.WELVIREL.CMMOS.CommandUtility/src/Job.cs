using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
	/// <summary>
	/// Basisimplementierung der Job-Laufzeitobjekte für den Server, nur zur
	/// Referenz der grundsätzlichen Erfordernisse.
	/// Wenn das Execute-Prozedere für verschiedene Jobs sehr ähnlich ist, kann
	/// das "Muster-Execute" aus dem Listener hier anstelle der virtuellen-Member-
	/// Funktion übernommen werden, und es wird ein Delegate zur Verfügung gestellt,
	/// um die jeweilige Inbetriebnahme des Jobs vornehmen zu können.
	/// </summary>
	public class Job
	{
		/// <summary>
		/// Das Jobtag zu diesem Job. Stellt die Verknüpfung zum Sendungssatz
		/// am Listener her.
		/// </summary>
		public JobTag Tag
		{
			// Reads through the parameters object, so a null parameters object makes this getter
			// throw.
			get { return parameters.Tag; }
		}

		/// <summary>
		/// Protected Job constructor which should only be called from derived constructors.
		/// </summary>
		/// <param name="parameters">Job parameters.</param>
		/// <param name="jobControlFlags">Job control flags.</param>
		protected Job(JobParameters parameters, JobControlFlags jobControlFlags)
		{
			// Both values are fixed at construction; only the session and the execute delegate can
			// change afterwards.
			this.parameters = parameters;
			this.jobControlFlags = jobControlFlags;
		}

		/// <summary>
		/// <para>
		/// Ein Job muss an eine ServerSession gebunden sein.
		/// </para>
		/// <para>
		/// Die ServerSession wird nach dem Ausführen des Jobs am Listener auf null gesetzt.
		/// </para>
		/// </summary>
		/// <value>ServerSession</value>
		/// <returns>Gibt die für diesen Job gültige ServerSession zurück, bzw. null, wenn der Job nicht mehr an eine ServerSession gebunden ist.</returns>
		public IServerSession ServerSession
		{
			// Null once the listener has finished the job, so code running later must check for
			// null before use.
			get { return serverSession; }
			set { serverSession = value; }
		}

		/// <summary>
		/// Führe Job aus. Diese Basisimplementierung delegiert die Ausführung
		/// bei Vorhandensein des ExecuteDelegeates an dieses, andernfalls nur
		/// eine Dummy-Implementierung.
		/// </summary>
		/// <param name="executionContext">Laufzeitumgebung des Listeners.</param>
		/// <param name="toolExecutionContext">Laufzeitumgebung des tool.</param>
		public virtual void Execute(IJobExecutionContext executionContext, IToolExecutionContext toolExecutionContext)
		{
			// Without a delegate this base Execute does nothing and reports no error, so a job
			// with no delegate silently completes.
			if (executeDelegate != null)
			{
				// The job passes itself as the first argument so one shared delegate can serve
				// many jobs.
				executeDelegate(this, executionContext, toolExecutionContext);
			}
		}

		/// <summary>
		/// Setzt bzw. ermittelt den Delegate, der die Execute-Funktion
		/// der Laufzeitklasse implementiert.
		/// </summary>
		public JobExecuteDelegate ExecuteDelegate
		{
			get { return executeDelegate; }
			set { executeDelegate = value; }
		}

		/// <summary>
		/// Ermittelt die Parameter.
		/// Job parameters are loaded from the XML file and controlled by job flags.
		/// </summary>
		/// <value>JobParameters</value>
		/// <returns>Returns the JobParameters.</returns>
		public JobParameters Parameters
		{
			get { return parameters; }
		}

		/// <summary>
		/// Gets the job control flags object.
		/// The job control flags are part of the client server protocol,
		/// so that the client can control diverse aspects of the server job behaviour.
		/// </summary>
		/// <value>JobControlFlags</value>
		/// <returns>Returns job control flags.</returns>
		public JobControlFlags JobFlags
		{
			get { return jobControlFlags; }
		}

		/// <summary>
		/// Job parameters are loaded from the XML file and controlled by job flags.
		/// </summary>
		/// <seealso cref="JobControlFlags"/>
		private readonly JobParameters parameters;
		/// <summary>
		/// The job control flags are part of the client server protocol, so that the client can control diverse aspects of the server job behaviour.
		/// </summary>
		private readonly JobControlFlags jobControlFlags;
		/// <summary>
		/// Das Verbindungsobjekt zum Client. Aktualisiert sich erst
		/// entsprechend des zugehörigen Requests.
		/// </summary>
		private IServerSession serverSession;
		/// <summary>
		/// Die Execute-Methode des Jobs, kann aus einem Job direkt bei Bedarf aufgerufen werden. 
		/// Ist notwendig, da alle Jobs in einer gemeinsamen Base-Def gespeichert sind, und
		/// der Delegate wegen des nicht gekannten Typs im Parameter nicht ausgeführt werden kann.
		/// </summary>
		private JobExecuteDelegate executeDelegate;
	}
}
