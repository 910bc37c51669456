/*
 * Declares the WCF contract named "ProjectDetective" with one protobuf-serialized operation,
 * Exists, which exchanges the project-detective existence request and response DTOs.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "ProjectDetective")]
    public interface IProjectDetectiveQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        ProjectDetectiveExistsResponse Exists(ProjectDetectiveExistsRequest request);
    }
}
