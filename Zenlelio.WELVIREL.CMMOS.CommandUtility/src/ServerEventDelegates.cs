namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    //! Delegattyp for server events.
    public delegate void ServerEventDelegate(object sender, ServerEventEventArgs eventArgs);
    //! Delegattyp for server event handlers.
    public delegate void ServerEventHandlerDelegate(object sender, ServerEventHandlerEventArgs eventArgs);
}
