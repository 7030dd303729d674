/*
 * Carries a new progress value for the progress display identified by a guid. The progress
 * administration creates it and writes its ToString text to the trace, and CreateResponse sends
 * the guid and the value as two properties.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  public class ServerEventCZGUIActualizeProgress : ServerEventCZGUI
  {
    protected static readonly string _KeyNewValue = "Value";

    public ServerEventCZGUIActualizeProgress(Guid guid, double val) : base("ServerEventCZGUIActualizeProgress", guid)
    {
      NewValue = val;
    }

    public override string ToString()
    {
      return "ServerEventCZGUIActualizeProgress [Guid=" + _Guid.ToString() + "], [Value=" + NewValue.ToString() + "]";
    }

    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      // The guid goes out as text and the value as a number under the key Value, for example the
      // guid followed by 0.5.
      Property[] properties = {new PropertyStringValue(ServerEventCZGUI._KeyGuid, _Guid.ToString() ) ,new PropertyNumericValue( _KeyNewValue, NewValue )};

      return new JobResponseEventProperties( JobTag.CreateEventTag( 9683 ), Name, properties );
    }

    public double NewValue { get; protected set; }
  }
}
