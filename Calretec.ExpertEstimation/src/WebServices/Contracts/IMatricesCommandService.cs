/*
 * Declares the write contract for matrices. Its operations fall into three groups: whole matrices
 * (add, remove, re-insert, paste, per-field updates), matrix items (add one or many, delete,
 * re-insert, paste, per-field updates) and data attached to matrices (defines, attributes, cost
 * estimate lines, cost estimate template links). Every operation takes one request object and
 * returns one response object. Each carries [ProtoBehavior], so its messages go through
 * protobuf-net rather than the default DataContractSerializer, and new operations need it to share
 * that wire format.
 */
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;

using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// The Name set here, not the interface name, is what the contract is known by on the wire, so
    /// it must stay in step with clients.
    /// </summary>
    [ServiceContract(Name = "MatricesCommand")]
    [ProtoContract]
    public interface IMatricesCommandService
    {
        [OperationContract]
        [ProtoBehavior]
        AddMatrixResponse AddMatrix(AddMatrixRequest request);

        [OperationContract]
        [ProtoBehavior]
        RemoveMatricesResponse RemoveMatrices(RemoveMatricesRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReInsertMatricesResponse ReInsertMatrices(ReInsertMatricesRequest request);

        /// <summary>
        /// UpdateFields, UpdateName, UpdateDescription, UpdateUnit and UpdateDefaultQuantity carry
        /// no matrix prefix. The method name is the operation name clients bind to, so these short
        /// names are part of the contract.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixFieldsResponse UpdateFields(UpdateMatrixFieldsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateNameResponse UpdateName(UpdateNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDescriptionResponse UpdateDescription(UpdateDescriptionRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateUnitResponse UpdateUnit(UpdateUnitRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateDefaultQuantityResponse UpdateDefaultQuantity(UpdateDefaultQuantityRequest request);

        [OperationContract]
        [ProtoBehavior]
        AddMatrixItemResponse AddMatrixItem(AddMatrixItemRequest request);

        [OperationContract]
        [ProtoBehavior]
        AddMatrixItemsResponse AddMatrixItems(AddMatrixItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        DeleteMatrixItemsResponse DeleteMatrixItems(DeleteMatrixItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        ReInsertMatrixItemsResponse ReInsertMatrixItems(ReinsertMatrixItemsRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixItemNameResponse UpdateMatrixItemName(UpdateMatrixItemNameRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixItemVerticalResponse UpdateMatrixItemVertical(UpdateMatrixItemVerticalRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixItemHorizontalResponse UpdateMatrixItemHorizontal(UpdateMatrixItemHorizontalRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixAttributeResponse UpdateMatrixAttribute(UpdateMatrixAttributeRequest request);

        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixItemCostEstimateTemplateResponse UpdateMatrixItemCostEstimateTemplate(UpdateMatrixItemCostEstimateTemplateRequest request);

        [OperationContract]
        [ProtoBehavior]
        SaveMatrixDefinesResponse SaveMatrixDefines(SaveMatrixDefinesRequest request);

        [OperationContract]
        [ProtoBehavior]
        PasteMatrixDefinesResponse PasteMatrixDefines(PasteMatrixDefinesRequest request);

        [OperationContract]
        [ProtoBehavior]
        PasteCostEstimateLinesResponse PasteCostEstimateLines(PasteCostEstimateLinesRequest request);

        [OperationContract]
        [ProtoBehavior]
        RevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(RevertCostEstimateLinesPasteRequest request);

        /// <summary>
        /// Unlike its neighbours, this operation returns the shared SaveResponse type rather than a
        /// response type of its own.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        Shared.Responses.SaveResponse SaveMatrixAttributes(SaveMatrixAttributesRequest request);
        
        [OperationContract]
        [ProtoBehavior]
        PasteMatricesResponse PasteMatrices(PasteMatricesRequest request);

        [OperationContract]
        [ProtoBehavior]
        PasteAndUpdateMatricesResponse PasteAndUpdateMatrices(PasteAndUpdateMatricesRequest request);

        /// <summary>
        /// The method is named UpdateMatrixItems, but its messages are the UpdateMatrixItemFields
        /// request and response types.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateMatrixItemFieldsResponse UpdateMatrixItems(UpdateMatrixItemFieldsRequest request);

        [OperationContract]
        [ProtoBehavior]
        PasteMatrixItemResponse PasteMatrixItems(PasteMatrixItemRequest request);
    }
}
