/*
 * Declares the WCF contract named Lock, with two protobuf-serialized operations that acquire and
 * release locks in batches. Each takes one request message and returns one response.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.Locks.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "Lock")]
    [ProtoContract]
    public interface ILockCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        AcquireLocksResponse Acquire(AcquireLocksRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReleaseLocksResponse Release(ReleaseLocksRequest request);
    }
}
