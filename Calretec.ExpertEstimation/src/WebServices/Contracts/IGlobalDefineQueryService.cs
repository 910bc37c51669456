/*
 * Declares the WCF queries on global defines: the define list, the schedule items that reference
 * defines, the current version, and reference states. Each is a protobuf-net request-reply call
 * using DTOs from Dtos.GlobalDefines.Query.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.GlobalDefines.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "GlobalDefineListQuery")]
    public interface IGlobalDefineQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetGlobalDefinesResponse GetGlobalDefines(GetGlobalDefinesRequest request);

        /// <summary>
        /// The method name ends in WithChangedQuantities, but its request and response types are
        /// named only GetReferencingScheduleItems.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetReferencingScheduleItemsResponse GetReferencingScheduleItemsWithChangedQuantities(GetReferencingScheduleItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCurrentVersionResponse GetCurrentVersion(GetCurrentVersionRequest request);

        [OperationContract]
        [ProtoBehavior]
        DefineReferenceStatesResponse DefineReferenceStates(DefineReferenceStatesRequest request);
    }
}
