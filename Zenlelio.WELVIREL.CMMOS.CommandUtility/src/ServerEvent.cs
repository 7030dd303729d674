namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    ////! Server event, which can be delegated to a client.
    public class ServerEvent
    {
        //! Serverevent-identifier.
        public int Tag;
        //! Identifier of sender.
        public string SenderName;
    };
}
