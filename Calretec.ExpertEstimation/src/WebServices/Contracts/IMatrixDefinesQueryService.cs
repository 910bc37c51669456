/*
 * Declares MatrixDefinesQueryService, which returns the defines of a matrix and the function
 * metadata available to matrix defines. It has two request/response operations, both serialized
 * with protobuf-net through [ProtoBehavior].
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.FunctionMetadata.Query;
using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "MatrixDefinesQueryService")]
    [ProtoContract]
    public interface IMatrixDefinesQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetMatrixDefinesResponse GetMatrixDefines(GetMatrixDefinesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMatrixDefineFunctionMetadataResponse GetMatrixDefineFunctionMetadata(GetMatrixDefineFunctionMetadataRequest request);
    }
}
