/*
 * Declares a client session that also holds its data transmitters. It connects with a response
 * delegate and disconnects, and it exposes its client name, usage role, id, connection state and
 * diagnostic values. It records property names through RegisterSetProp, UnregisterSetProp and
 * HasSetProp, and callers can list all sessions or check whether a name is allowed.
 */
using System.Collections.Generic;
using Zenlelio.WELVIREL.CMMOS.DMEInterface;


namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public interface IServerSession : IDataTransmitterSession
    {
        void ConnectSession(ReceiveJobResponseDelegate sessionResponseDelegate);
        bool SessionNameAllowed(string name);
        IEnumerable<IServerSession> GetAllAvailableSessions();
        void DisconnectSession();

        UsageRoles UsageRole { set; get; }
        string ClientName { set; get; }
        bool MayEnterErrorState { get; }
        void CZAppliEnable(Job job, IToolExecutionContext toolExecutionContext);
        void CZAppliDisable(Job job, IToolExecutionContext toolExecutionContext);
        bool IsSessionConnected { get; }

        DiagnosticState ActualDiagnosticValues { get; }
        int SessionId { get; }
        void RegisterSetProp(string propertyname);
        void UnregisterSetProp(string propertyname);
        bool HasSetProp(string propertyName);
    }
}
