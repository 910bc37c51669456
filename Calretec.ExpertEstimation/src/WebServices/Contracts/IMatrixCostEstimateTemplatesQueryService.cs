/*
 * Declares MatrixCostEstimateTemplatesQueryService, with one protobuf-serialized operation that
 * returns matrix cost estimate templates for a request.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.Matrices.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "MatrixCostEstimateTemplatesQueryService")]
    [ProtoContract]
    public interface IMatrixCostEstimateTemplatesQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetMatrixCostEstimateTemplatesResponse GetMatrixCostEstimateTemplates(GetMatrixCostEstimateTemplatesRequest request);
    }
}
