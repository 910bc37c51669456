/*
 * Declares the WCF contract for resource retrieval operations: schedules, lookups, single
 * resources, conflicts, clipboard data, folders, usage and assignments, including lookups and
 * folders drawn from linked or external projects. Each operation is a request-reply call that
 * takes one request message and returns one response message, serialized by protobuf-net through
 * ProtoBehavior.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.Resources.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Name fixes the contract name used in metadata and default actions, independently of the
    /// interface name, and keeps it distinct from the ResourceCommand contract declared alongside.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "ResourceQuery")]
    public interface IResourceQueryService
    {
        /// <summary>
        /// As in the command contract, OperationContract exposes the method, and ProtoBehavior
        /// requires its request and response types to be serializable by protobuf-net. Client and
        /// service must agree on both.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetResourceScheduleResponse GetResourceSchedule(GetResourceScheduleRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetResourceLookupsResponse GetResourceLookups(GetResourceLookupsRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetSingleResourceResponse GetSingleResource(GetSingleResourceRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetResourceLookupsFromLinkedProjectsResponse GetResourceLookupsFromLinkedProjects(GetResourceLookupsFromLinkedProjectsRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetResourceConflictsResponse GetResourceConflicts(GetResourceConflictsRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetResourceTemplateConflictsResponse GetResourceTemplateConflicts(GetResourceTemplateConflictsRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetResourcesForClipboardResponse GetResourcesForClipboard(GetResourcesForClipboardRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetLinkedResourcesForClipboardResponse GetLinkedResourcesForClipboard(GetLinkedResourcesForClipboardRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetCommonResourcesFromExternalProjectResponse GetCommonResourcesFromExternalProject(GetCommonResourcesFromExternalProjectRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetResourcesParentNamesResponse GetResourcesParentNames(GetResourcesParentNamesRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetGroupResourceEstimateModesResponse GetGroupResourceEstimateModes(GetGroupResourceEstimateModesRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetFoldersResponse GetFolders(GetFoldersRequest request);
        /// <summary>
        /// Linked-project variants like this one are separate operations with their own request
        /// types rather than a parameter on GetFolders, because each method here maps to its own
        /// action.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetFoldersFromLinkedProjectsResponse GetFoldersFromLinkedProjects(GetFoldersFromLinkedProjectsRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetTakeOffReferenceNameResponse GetTakeOffReferenceName(GetTakeOffReferenceNameRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetResourceUsageByResourceIdResponse GetResourceUsageByResourceId(GetResourceUsageByResourceIdRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetOtherTitleForLinkedProjectsResponse GetOtherTitleForLinkedProjects(GetOtherTitleForLinkedProjectsRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetProjectResourcesFromIdsResponse GetProjectResourcesFromIds(GetProjectResourcesFromIdsRequest request);
        [OperationContract]
        [ProtoBehavior]
        GetResourceAssignmentsResponse GetResourceAssignments(GetResourceAssignmentsRequest request);
    }
}
