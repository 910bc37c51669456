/*
 * WCF contract, named TakeOffDefineListQuery, that returns take-off define lists, metadata for
 * take-off define functions, and the take-off items eligible for prorata, each as a
 * protobuf-serialized request/response pair.
 */
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "TakeOffDefineListQuery")]
    public interface ITakeOffDefineQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        TakeOffDefineListResponse GetTakeOffDefines(TakeOffDefineListRequest request);

        [OperationContract]
        [ProtoBehavior]
        TakeOffDefineFunctionMetadataResponse GetTakeOffDefineFunctionMetadata(TakeOffDefineFunctionMetadataRequest request);

        /// <summary>
        /// Clients call this operation as GetItemsEligibleForProrata, the method name, because
        /// OperationContract sets no Name.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        TakeOffItemsEligibleForProrataResponse GetItemsEligibleForProrata(TakeOffItemsEligibleForProrataRequest request);
    }
}
