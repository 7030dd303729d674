/*
 * Single-method sink that a ServerEvent is handed to for reporting.
 */
namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public interface IServerEventReporter
    {
        void ReportServerEvent(ServerEvent serverEvent);
    }
}
