/*
 * Declares the read-side WCF contract for direct cost schedules, kept apart from the command
 * contract. It covers fetching a schedule, its children and its results, items for the clipboard,
 * a spread-group view, a spread nomination lock record, and a project's item count. Each call is
 * request-reply, encoded by protobuf-net through ProtoBehavior, and uses DTOs from
 * Dtos.CostSchedules.Query.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// This contract carries the same StreamedResponseData marker as the command contract. Clients
    /// bind to the name DirectCostScheduleQuery, not to the interface name.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "DirectCostScheduleQuery")]
    [StreamedResponseData]
    public interface IDirectCostScheduleQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleResponse GetDirectCostSchedule(GetDirectCostScheduleRequest request);

        /// <summary>
        /// Both schedule reads and clipboard reads have a second operation for an external project.
        /// That operation has its own request type rather than a flag on the first operation.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleFromExternalProjectResponse GetDirectCostScheduleFromExternalProject(
            GetDirectCostScheduleFromExternalProjectRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleChildrenResponse GetDirectCostScheduleChildren(
            GetDirectCostScheduleChildrenRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleResultsResponse GetDirectCostScheduleResults(GetDirectCostScheduleResultsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetScheduleItemsForClipboardResponse GetScheduleItemsForClipboard(GetScheduleItemsForClipboardRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetScheduleItemsFromExternalProjectForClipboardResponse GetScheduleItemsFromExternalProjectForClipboard(
            GetScheduleItemsFromExternalProjectForClipboardRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetDirectCostScheduleWithSpreadGroupsResponse GetDirectCostScheduleWithSpreadGroups(
            GetDirectCostScheduleWithSpreadGroupsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetSpreadNominationLockRecordResponse GetSpreadNominationLockRecord(GetSpreadNominationLockRecordRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetScheduleItemCountForProjectResponse GetScheduleItemCountForProject(GetScheduleItemCountForProjectRequest request);
    }
}
