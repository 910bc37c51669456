/*
 * Declares the command contract for matrix cost estimate templates, published as
 * MatrixCostEstimateTemplatesCommandService. It offers add, remove, update fields, rename,
 * re-insert, update quantities and revert quantities. Each is a single request/response call whose
 * messages protobuf-net serializes through [ProtoBehavior].
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.Dtos.Matrices.Query;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    [ServiceContract(Name = "MatrixCostEstimateTemplatesCommandService")]
    [ProtoContract]
    public interface IMatrixCostEstimateTemplateCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        AddMatrixCostEstimateTemplateResponse AddMatrixCostEstimateTemplate(AddMatrixCostEstimateTemplateRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveMatrixCostEstimateTemplatesResponse RemoveMatrixCostEstimateTemplates(RemoveMatrixCostEstimateTemplatesRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixCostEstimateTemplateFieldsResponse UpdateMatrixCostEstimateTemplateFields(UpdateMatrixCostEstimateTemplateFieldsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixCostEstimateTemplateNameResponse UpdateMatrixCostEstimateTemplateName(UpdateMatrixCostEstimateTemplateNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReInsertMatrixCostEstimateTemplatesResponse ReInsertMatrixCostEstimateTemplates(ReInsertMatrixCostEstimateTemplatesRequest request);

        /// <summary>
        /// Quantities have their own update operation and a separate RevertQuantities operation.
        /// The revert operation is exposed under that short method name, without the template
        /// prefix the others carry.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixCostEstimateTemplateQuantitiesResponse UpdateMatrixCostEstimateTemplateQuantities(UpdateMatrixCostEstimateTemplateQuantitiesRequest request);

        [OperationContract]
        [ProtoBehavior]
        MatrixCostEstimateTemplateRevertQuantitiesResponse RevertQuantities(MatrixCostEstimateTemplateRevertQuantitiesRequest request);
    }
}
