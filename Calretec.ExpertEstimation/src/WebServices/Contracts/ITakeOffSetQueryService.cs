/*
 * WCF contract, named TakeOffSetQuery, that returns take-off sets as a list, as a single set, with
 * attributes, or as take-off set conflicts, each through its own protobuf-serialized request and
 * response.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TakeOffSetQuery")]
    public interface ITakeOffSetQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetTakeOffSetsResponse GetTakeOffSets(GetTakeOffSetsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetTakeOffSetResponse GetTakeOffSet(GetTakeOffSetRequest request);

        /// <summary>
        /// The message types spell WIth with a capital I, unlike the method, so code naming them
        /// must use that spelling.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetTakeOffSetsWIthAttributesResponse GetTakeOffSetsWithAttributes(GetTakeOffSetsWIthAttributesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetTakeOffSetConflictsResponse GetTakeOffSetConflicts(GetTakeOffSetConflictsRequest request);
    }
}
