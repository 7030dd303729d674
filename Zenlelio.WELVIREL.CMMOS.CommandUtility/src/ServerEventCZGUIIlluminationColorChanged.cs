/*
 * Reports a changed illumination colour for a named illumination set and object. Each instance
 * gets a fresh guid, so two reports of the same change still carry different guids.
 */
using System;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
  /// <summary>
  /// Event über die der CZGUI informiert wird dass sich die Beleuchtung geändert hat
  /// </summary>
  public class ServerEventCZGUIIlluminationColorChanged : ServerEventCZGUI
  {
    protected string _IlluminationSet;
    protected string _IlluminationObject;
    protected ColorOfIllumination _Color;

    public ServerEventCZGUIIlluminationColorChanged( string illuminationSet, string illuminationObject, ColorOfIllumination color ) : base( "CZGUIIlluminationColorChanged", Guid.NewGuid() )
    {
      _Color = color;
      _IlluminationObject = illuminationObject;
      _IlluminationSet = illuminationSet;
    }

    protected override JobResponse CreateResponse( IJobExecutionInformationStorage informationStorage )
    {
      // Keys are written as literals here rather than taken from the shared key fields, and the
      // colour enum goes out as its Int32 value.
      Property[] properties = 
      { 
        new PropertyStringValue( "Guid", _Guid.ToString() ), 
        new PropertyStringValue( "illuminationSet", _IlluminationSet ), 
        new PropertyStringValue( "illuminationObject", _IlluminationObject ),
        new PropertyNumericValue( "Color", (Int32)_Color ) 
      };

      // Tag 1111 differs from the 9683 that most dialog events in this namespace use.
      return new JobResponseEventProperties( JobTag.CreateEventTag( 1111 ), Name, properties );
    }
  }
}
