/*
 * Declares the query contract named "ProjectManagementQuery" for looking up the environment,
 * project name usage, project and folder lists and their ids, and per-project checks for access,
 * attachments, save points, protection and access with given details. Each operation is a
 * protobuf-net serialized request/response pair. The types come from the Projects DTO namespace
 * and from the nested Contracts.WebServices request and response namespaces.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Requests;
using Calretec.ExpertEstimation.WebServices.Contracts.WebServices.Responses;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "ProjectManagementQuery")]
    public interface IProjectManagementQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetEnvironmentResponse GetEnvironment(GetEnvironmentRequest request);

        [OperationContract]
        [ProtoBehavior]
        IsProjectNameInUseResponse IsProjectNameInUse(IsProjectNameInUseRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectsResponse GetProjects(GetProjectsRequest request);

        /// <summary>
        /// GetProjects and GetProjectsAvailableToUser take different request types but return the
        /// same GetProjectsResponse, so a change to that response affects both.
        /// GetProjectIdsAvailableToUser answers through its own response type.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetProjectsResponse GetProjectsAvailableToUser(GetProjectsAvailableToUserRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectIdsResponse GetProjectIdsAvailableToUser(GetProjectIdsAvailableToUserRequest request);

        /// <summary>
        /// The method is GetProjectFolders while its request type is GetFoldersRequest; the WCF
        /// operation name follows the method.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        GetProjectFoldersResponse GetProjectFolders(GetFoldersRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectFolderIdsResponse GetProjectFolderIds(GetProjectFolderIdsRequest request);

        [OperationContract]
        [ProtoBehavior]
        HasAccessResponse HasAccess(HasAccessRequest request);

        [OperationContract]
        [ProtoBehavior]
        HasAttachmentsResponse HasAttachments(HasAttachmentsRequest request);

        [OperationContract]
        [ProtoBehavior]
        HasProjectSavePointsResponse HasProjectSavePoints(HasProjectSavePointsRequest request);

        [OperationContract]
        [ProtoBehavior]
        IsProtectedResponse IsProtected(IsProtectedRequest request);

        [OperationContract]
        [ProtoBehavior]
        CanAccessWithResponse CanAccessWith(CanAccessWithRequest request);
    }
}
