/*
 * WCF contract, named TakeOffQuery, with two protobuf-serialized operations: one fetches a
 * take-off, and the other fetches a take-off set through a clipboard-specific request and
 * response.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.TakeOffs.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TakeOffQuery")]
    public interface ITakeOffQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetTakeOffResponse GetTakeOff(GetTakeOffRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetTakeOffSetForClipboardResponse GetTakeOffSetForClipboard(GetTakeOffSetForClipboardRequest request);
    }
}
