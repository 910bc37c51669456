/*
 * Declares the query contract named "ProjectInformationQuery", whose operations return project
 * information, connected clients, current locks, the note lock id, link projects needing
 * revalidation, invalid link projects and the current calculation status. Each operation exchanges
 * one request DTO and one response DTO, and protobuf-net serializes both.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.ProjectInformation.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// This published name differs from the interface name and from the "ProjectInformationUpdate"
    /// contract that holds the notes update, so reads and writes of project information sit on
    /// separate contracts.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "ProjectInformationQuery")]
    public interface IProjectInformationQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetProjectInformationResponse GetProjectInformation(GetProjectInformationRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetConnectedClientsResponse GetConnectedClients(GetConnectedClientsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCurrentLocksResponse GetCurrentLocks(GetCurrentLocksRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetProjectNoteLockIdResponse GetProjectNoteLockId(GetProjectNoteLockIdRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetLinkProjectsRequiringRevalidationResponse GetLinkProjectsRequiringRevalidation(GetLinkProjectsRequiringRevalidationRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetInvalidLinkProjectsResponse GetInvalidLinkProjects(GetInvalidLinkProjectsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCurrentCalculationStatusResponse GetCurrentCalculationStatus(GetCurrentCalculationStatusRequest request);
    }
}
