/*
 * Declares per-session storage of point cloud transmitters keyed by DataTransmitterType, with
 * adding, lookup by kind, listing of all instances and closing by kind.
 */
using System.Collections.Generic;

namespace Zenlelio.WELVIREL.CMMOS.CommandUtility
{
    public interface IDataTransmitterSession
    {
        void AddDataTransmitterInstance(DataTransmitterType type, PointCloudDataTransmitter transmitter);
        System.Collections.Generic.ICollection<PointCloudDataTransmitter> GetDataTransmitterInstances();
        PointCloudDataTransmitter GetDataTransmitterInstance(DataTransmitterType type);
        void CloseDataTransmitter(DataTransmitterType type);

    }
}
