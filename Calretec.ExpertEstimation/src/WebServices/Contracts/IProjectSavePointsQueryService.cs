/*
 * Declares the WCF contract named "SavePointQuery" with two protobuf-serialized operations: one
 * lists a project's save points, and one returns the current project state as save-point data.
 * Both use DTOs from the ProjectSavePoints.Query namespace.
 */
using System.ServiceModel;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ProtoContract]
    [ServiceContract(Name = "SavePointQuery")]
    public interface IProjectSavePointsQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetProjectSavePointsResponse GetProjectSavePoints(GetProjectSavePointsRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetCurrentProjectStateAsSavePointDataResponse GetCurrentProjectStateAsSavePointData(GetCurrentProjectStateAsSavePointDataRequest request);
    }
}
