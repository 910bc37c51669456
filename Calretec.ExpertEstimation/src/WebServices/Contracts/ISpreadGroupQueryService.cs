/*
 * WCF contract, named SpreadGroupQueryService, whose single protobuf-serialized operation returns
 * spread groups for a GetSpreadGroupsRequest from the spread group query DTOs.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.SpreadGroups.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "SpreadGroupQueryService")]
    public interface ISpreadGroupQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetSpreadGroupsResponse GetSpreadGroups(GetSpreadGroupsRequest request);
    }
}
