/*
 * Declares MatrixAttributesQueryService, which returns three things: matrix attributes, function
 * metadata for matrix item attributes, and function metadata for a template's matrix attributes.
 * Each operation sends one request, gets one response, and is serialized by protobuf-net.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.Projects.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "MatrixAttributesQueryService")]
    [ProtoContract]
    public interface IMatrixAttributesQueryService
    {
        [OperationContract]
        [ProtoBehavior]
        GetMatrixAttributesResponse GetMatrixAttributes(GetMatrixAttributesRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMatrixItemAttributeFunctionMetadataResponse GetMatrixItemAttributeFunctionMetadata(GetMatrixItemAttributeFunctionMetadataRequest request);

        [OperationContract]
        [ProtoBehavior]
        GetMatrixAttributeFunctionMetadataForTemplateResponse GetMatrixAttributeFunctionMetadataForTemplate(GetMatrixAttributeFunctionMetadataForTemplateRequest request);
    }
}
