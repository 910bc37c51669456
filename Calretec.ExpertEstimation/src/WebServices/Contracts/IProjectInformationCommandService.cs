/*
 * Declares the WCF contract named "ProjectInformationUpdate" with one protobuf-serialized
 * operation, UpdateProjectNotes, exchanging a single request DTO and a single response DTO.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "ProjectInformationUpdate")]
    public interface IProjectInformationCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        UpdateProjectNotesResponse UpdateProjectNotes(UpdateProjectNotesRequest request);
    }
}
