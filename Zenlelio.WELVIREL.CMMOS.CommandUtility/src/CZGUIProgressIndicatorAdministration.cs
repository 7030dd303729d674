using System;
using System.Diagnostics;
using Zenlelio.WELVIREL.CMMOS.CommandUtility.ServerEvents.ServerEventsCZGUI;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{

  /// <summary>
  /// Raises the show, update and close events of a progress indicator; the Guid passed in ties
  /// these three calls to the same indicator.
  /// </summary>
  public static class CZGUIProgressIndicatorAdministration
  {
    /// <summary>
    /// One lock for all three calls, so the events for different indicators are raised one after
    /// another and never overlap.
    /// </summary>
    private static object _LockThis = new object();

    /// <summary>
    /// The delegate for the firing
    /// </summary>
    /// <param name="sender">The sender </param>
    /// <param name="args">additional arguments</param>
    public delegate void ProgressStateChangedEventHandler(object sender, ServerEventCZGUI args);


    /// <summary>
    /// event that shows the progress
    /// </summary>
    public static event ProgressStateChangedEventHandler ProgressStateChanged;


    /// <summary>
    /// Shows the progress indicator.
    /// </summary>
    /// <param name="caption">The caption.</param>
    /// <param name="description">The description.</param>
    /// <param name="initialValue">The initial value for the progress indicator.</param>
    public static void ShowProgressIndicator(Guid guid, string caption, string description, double initialValue = -1)
    {
      // The default initial value of -1 is passed on unchanged to the event.
      lock (_LockThis)
      {
        FireStateChanged(new ServerEventCZGUIShowProgress(guid, caption, description, initialValue));
      }
    }


    /// <summary>
    /// Actualizes the value in progress indicator.
    /// </summary>
    /// <param name="val">The val.</param>
    public static void ActualizeValueInProgressIndicator(Guid guid, double val)
    {
      lock (_LockThis)
      {
        FireStateChanged(new ServerEventCZGUIActualizeProgress(guid, val));
      }
    }

    /// <summary>
    /// Closes the progress indicator.
    /// </summary>    
    public static void CloseProgressIndicator(Guid guid)
    {      
      lock (_LockThis)
      {
        FireStateChanged(new ServerEventCZGUICloseProgress(guid));
      }
    }


    /// <summary>
    /// Fires the state changed.
    /// </summary>
    /// <param name="serverEvent">The server event.</param>
    private static void FireStateChanged(ServerEventCZGUI serverEvent)
    {
      // With no subscriber the event is dropped and nothing is traced.
      if (ProgressStateChanged != null)
      {
        Trace.WriteLine("CZGuiProgressIndicatorAdministration fired " + serverEvent.ToString());
        // The sender is a fresh object, so handlers can't use it to tell who raised the event.
        ProgressStateChanged.Invoke(new object(), serverEvent);
      }
    }

  }



}
