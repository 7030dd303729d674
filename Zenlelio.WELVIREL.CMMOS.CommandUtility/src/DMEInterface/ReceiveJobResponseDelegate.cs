namespace Zenlelio.WELVIREL.CMMOS.DMEInterface
{
    /// <summary>
    /// Receives the responses of a job (or of the events of a session) on their way to the client.
    /// </summary>
    public delegate void ReceiveJobResponseDelegate(JobResponse response);
}
