/*
 * Declares the query contract named "ProjectQueryService" covering project reads: lock ids for the
 * project and its summary, estimated costs, margins, properties, policies, messages and their
 * count, workflow info, dependants, sell-rate and calculation checks, scheduled calculations,
 * totals, names by id and linked projects. Each operation exchanges one request DTO and one
 * response DTO from the Projects and Projects.Query namespaces, serialized with protobuf-net.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Unlike the other contracts here, this published Name keeps the Service suffix, so clients
    /// bind to "ProjectQueryService" exactly.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "ProjectQueryService")]
    public interface IProjectQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetProjectLockIdResponse GetProjectLockId(GetProjectLockIdRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectSummaryLockIdResponse GetProjectSummaryLockId(GetProjectSummaryLockIdRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetEstimatedCostsResponse GetEstimatedCosts(GetEstimatedCostsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectMarginsResponse GetProjectMargins(GetProjectMarginsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectPropertiesResponse GetProjectProperties(GetProjectPropertiesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectPoliciesResponse GetProjectPolicies(GetProjectPoliciesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectMessagesResponse GetProjectMessages(GetProjectMessagesRequest request);

        /// <summary>
        /// The operation name is the singular GetProjectMessageCount, while its request and
        /// response types use MessagesCount; clients address the method name.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetProjectMessagesCountResponse GetProjectMessageCount(GetProjectMessagesCountRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetWorkflowInfoResponse GetWorkflowInfo(GetWorkflowInfoRequest request);

        /// <summary>
        /// This operation is exposed as ProjectsHaveDependants and returns
        /// ProjectWithDependantResponse, so neither name matches GetProjectHaveDependantsRequest.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        ProjectWithDependantResponse ProjectsHaveDependants(GetProjectHaveDependantsRequest request);

        [OperationContract]
        [ProtoBehavior]
        DoAllResourcesHaveSellRatesResponse DoAllResourcesHaveSellRates(DoAllResourcesHaveSellRatesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetScheduledCalculationTypesResponse GetScheduledCalculationTypes(GetScheduledCalculationTypesRequest request);

        /// <summary>
        /// The request type is the plural HasScheduledCalculationsRequest, but the method and
        /// response use the singular; client proxies must match each name exactly.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        HasScheduledCalculationResponse HasScheduledCalculation(HasScheduledCalculationsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectTotalResponse GetProjectTotal(GetProjectTotalRequest request);

        [OperationContract]
        [ProtoBehavior]
        HaveProjectResourcesBeenCalculatedResponse HaveProjectResourcesBeenCalculated(HaveProjectResourcesBeenCalculatedRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectNamesByIdResponse GetProjectNamesById(GetProjectNamesByIdRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetLinkedProjectsResponse GetLinkedProjects(GetLinkedProjectsRequest request);
    }
}
