/*
 * Declares the WCF contract named "SavePointCommand" for creating, deleting, renaming and
 * re-describing project save points. All four operations exchange protobuf-net serialized DTOs
 * from the ProjectSavePoints.Command namespace.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// The matching reads are published separately as "SavePointQuery", so save-point writes and
    /// reads use different contract names.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "SavePointCommand")]
    public interface IProjectSavePointsCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        CreateProjectSavePointResponse CreateProjectSavePoint(CreateProjectSavePointRequest request);

        [OperationContract]
        [ProtoBehavior]
        DeleteProjectSavePointsResponse DeleteProjectSavePoints(DeleteProjectSavePointsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSavePointNameResponse UpdateSavePointName(UpdateSavePointNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateSavePointDescriptionResponse UpdateSavePointDescription(UpdateSavePointDescriptionRequest request);
    }
}
