/*
 * Declares the WCF command contract for changing codes and the code allocations on resources,
 * matrix templates, cost estimate lines and direct and overhead cost schedule items, as its
 * request types name them. Every operation takes one request DTO and returns one response DTO.
 * Each carries ProtoBehavior, so both directions are encoded by protobuf-net instead of the
 * default data contract serializer. Code removal and direct and overhead item allocation removal
 * each have a matching ReInsert operation, and code allocations have a Remove and Restore pair.
 * The interface holds no state and declares no order between calls.
 */
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.WebServices.Code;
using ProtoBuf;
using ProtoBuf.ServiceModel;
using System.ServiceModel;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Name fixes the contract name clients see as CodeCommandService. Renaming the interface
    /// leaves the wire contract alone, but changing this string breaks clients built against the
    /// old name.
    /// </summary>
    [ProtoContract,
    ServiceContract(Name = "CodeCommandService")]
    public interface ICodeCommandService
    {
        #region Codes

        #region AddCode

        /// <summary>
        /// ProtoBehavior replaces this operation's serializer with protobuf-net. AddCodeRequest and
        /// AddCodeResponse must therefore be protobuf-serializable with stable member numbers, and
        /// the calling side must apply the same behavior or neither end can read the other's
        /// messages. The same holds for every operation below.
        /// </summary>
        [OperationContract, ProtoBehavior]
        AddCodeResponse AddCode(AddCodeRequest request);

        #endregion AddCode

        #region RemoveCodes

        [OperationContract, ProtoBehavior]
        RemoveCodesResponse RemoveCodes(RemoveCodesRequest request);

        #endregion RemoveCodes

        #region ReinsertCodes

        /// <summary>
        /// WCF takes the operation name from the method. The action is therefore ReInsertCodes with
        /// a capital I, even though the region and the request type spell it Reinsert, and a client
        /// must use the method's spelling.
        /// </summary>
        [OperationContract, ProtoBehavior]
        ReinsertCodesResponse ReInsertCodes(ReinsertCodesRequest request);

        #endregion ReinsertCodes

        #region PasteCodes

        [OperationContract, ProtoBehavior]
        PasteCodesResponse PasteCodes(PasteCodesRequest request);

        #endregion PasteCodes

        #region UpdateMatrixTemplates

        /// <summary>
        /// The operation is named UpdateMatrixTemplates, while its request is
        /// UpdateMatrixTemplateCodeAllocationsRequest. Callers match on the method name, and the
        /// request type decides what is serialized.
        /// </summary>
        [OperationContract, ProtoBehavior]
        UpdateMatrixTemplatesResponse UpdateMatrixTemplates(UpdateMatrixTemplateCodeAllocationsRequest request);

        #endregion UpdateMatrixTemplates

        #region UpdateResources

        [OperationContract, ProtoBehavior]
        UpdateResourcesResponse UpdateResources(UpdateResourceCodeAllocationsRequest request);

        #endregion UpdateResources

        #region UpdateResourcesCostEstimate

        [OperationContract, ProtoBehavior]
        UpdateGroupResourceCostEstimateAllocationsResponse UpdateGroupResourceCostEstimateAllocations
           (UpdateGroupResourceCostEstimateAllocationsRequest request);

        #endregion UpdateResourcesCostEstimate

        #region UpdateMatrixTemplateCostEstimate

        /// <summary>
        /// This method ends in Allocations but its response type ends in LinesResponse, so read the
        /// returned type from the signature and do not infer it from the method name.
        /// UpdateGroupResourceCostEstimateAllocations above keeps the two aligned.
        /// </summary>
        [OperationContract, ProtoBehavior]
        UpdateMatrixTemplateCostEstimateLinesResponse UpdateMatrixTemplateCostEstimateAllocations
           (UpdateMatrixTemplateCostEstimateLineAllocationsRequest request);

        #endregion UpdateMatrixTemplateCostEstimate

        #region UpdateDirectScheduleCostEstimate

        [OperationContract, ProtoBehavior]
        UpdateDirectScheduleCostEstimateLinesResponse UpdateDirectScheduleCostEstimateLines
            (UpdateDirectScheduleCostEstimateLineAllocationsRequest request);

        #endregion UpdateDirectScheduleCostEstimate

        #region UpdateDirectScheduleCostEstimateAllocationTypes

        [OperationContract, ProtoBehavior]
        UpdateDirectScheduleCostEstimateLineAllocationTypesResponse UpdateDirectScheduleCostEstimateLineAllocationTypes
            (UpdateDirectScheduleCostEstimateLineAllocationTypesRequest request);

        #endregion UpdateDirectScheduleCostEstimateAllocationTypes

        #region UpdateOverheadScheduleCostEstimate

        [OperationContract, ProtoBehavior]
        UpdateOverheadScheduleCostEstimateLinesResponse UpdateOverheadScheduleCostEstimateLines
            (UpdateOverheadScheduleCostEstimateLineAllocationsRequest request);

        #endregion UpdateOverheadScheduleCostEstimate

        #region AddDirectCostScheduleItemAllocations

        [OperationContract, ProtoBehavior]
        AddDirectCostScheduleItemAllocationsResponse AddDirectCostScheduleItemAllocations
            (AddDirectCostScheduleItemAllocationsRequest request);

        #endregion AddDirectCostScheduleItemAllocations

        #region RemoveDirectCostScheduleItemAllocations

        /// <summary>
        /// Remove and ReInsert for direct item allocations are separate operations with separate
        /// request types. The contract itself does not tie a reinsert to an earlier removal.
        /// </summary>
        [OperationContract, ProtoBehavior]
        RemoveDirectCostScheduleItemAllocationsResponse RemoveDirectCostScheduleItemAllocations(RemoveDirectCostScheduleItemAllocationsRequest request);

        #endregion RemoveDirectCostScheduleItemAllocations

        #region ReinsertDirectCostScheduleItemAllocations

        [OperationContract, ProtoBehavior]
        ReInsertDirectCostScheduleItemAllocationsResponse ReInsertDirectCostScheduleItemAllocations(ReInsertDirectCostScheduleItemAllocationsRequest request);

        #endregion ReinsertDirectCostScheduleItemAllocations

        #region UpdateDirectCostScheduleItemAllocations

        /// <summary>
        /// The region calls this UpdateDirectCostScheduleItemAllocations, but the exposed operation
        /// name is UpdateDirectScheduleItemAllocationPercentages, taken from the method.
        /// </summary>
        [OperationContract, ProtoBehavior]
        UpdateDirectScheduleItemAllocationPercentagesResponse UpdateDirectScheduleItemAllocationPercentages(UpdateDirectScheduleItemAllocationPercentagesRequest request);

        #endregion UpdateDirectCostScheduleItemAllocations

        #region UpdateDirectScheduleItemAllocationTypes

        [OperationContract, ProtoBehavior]
        UpdateDirectScheduleItemAllocationTypesResponse UpdateDirectScheduleItemAllocationTypes
            (UpdateDirectScheduleItemAllocationTypesRequest request);

        #endregion UpdateDirectScheduleItemAllocationTypes

        #region AddOverheadCostScheduleItemAllocations

        [OperationContract, ProtoBehavior]
        AddOverheadCostScheduleItemAllocationsResponse AddOverheadCostScheduleItemAllocations
            (AddOverheadCostScheduleItemAllocationsRequest request);

        #endregion AddOverheadCostScheduleItemAllocations

        #region RemoveOverheadCostScheduleItemAllocations

        /// <summary>
        /// The overhead Remove, ReInsert and Update operations mirror the direct ones above, each
        /// with its own overhead request and response types. A change to one side's message shape
        /// does not carry over to the other.
        /// </summary>
        [OperationContract, ProtoBehavior]
        RemoveOverheadCostScheduleItemAllocationsResponse RemoveOverheadCostScheduleItemAllocations(RemoveOverheadCostScheduleItemAllocationsRequest request);

        #endregion RemoveOverheadCostScheduleItemAllocations

        #region ReinsertOverheadCostScheduleItemAllocations

        [OperationContract, ProtoBehavior]
        ReInsertOverheadCostScheduleItemAllocationsResponse ReInsertOverheadCostScheduleItemAllocations(ReInsertOverheadCostScheduleItemAllocationsRequest request);

        #endregion ReinsertOverheadCostScheduleItemAllocations

        #region UpdateOverheadCostScheduleItemAllocations

        [OperationContract, ProtoBehavior]
        UpdateOverheadScheduleItemAllocationsResponse UpdateOverheadScheduleItemAllocations(UpdateOverheadScheduleItemAllocationsRequest request);

        #endregion UpdateOverheadCostScheduleItemAllocations

        #region UpdateParentIds

        /// <summary>
        /// The response type is ParentIdUpdateResponse, not the Update...Response pattern used by
        /// most operations here.
        /// </summary>
        [OperationContract, ProtoBehavior]
        ParentIdUpdateResponse UpdateParentIds(UpdateParentIdsRequest request);

        #endregion UpdateParentIds
        #region UpdateDescriptions

        [OperationContract, ProtoBehavior]
        UpdateDescriptionsResponse UpdateDescriptions(UpdateDescriptionsRequest request);

        #endregion UpdateDescriptions

        #region UpdateNames

        [OperationContract, ProtoBehavior]
        UpdateNamesResponse UpdateNames(UpdateNamesRequest request);

        #endregion UpdateNames

        #region UpdateLookupValues

        [OperationContract, ProtoBehavior]
        UpdateLookupValuesResponse UpdateLookupValues(UpdateLookupValuesRequest request);

        #endregion UpdateLookupValues

        #region Units

        [OperationContract, ProtoBehavior]
        UpdateUnitsResponse UpdateUnits(UpdateUnitsRequest request);

        #endregion Units

        #region Quantities

        /// <summary>
        /// The operation name is plural while the request type, UpdateQuantityRequest, is singular.
        /// The method name is what appears on the wire.
        /// </summary>
        [OperationContract, ProtoBehavior]
        UpdateQuantitiesResponse UpdateQuantities(UpdateQuantityRequest request);

        #endregion Quantities

        #region ReplaceDirectCostScheduleItemAllocation

        [OperationContract, ProtoBehavior]
        ReplaceDirectCostScheduleItemAllocationsResponse ReplaceDirectCostScheduleItemAllocations
            (ReplaceDirectCostScheduleItemAllocationsRequest request);

        #endregion ReplaceDirectCostScheduleItemAllocation

        #region ReplaceOverheadCostScheduleItemAllocation

        [OperationContract, ProtoBehavior]
        ReplaceOverheadCostScheduleItemAllocationsResponse ReplaceOverheadCostScheduleItemAllocations
            (ReplaceOverheadCostScheduleItemAllocationsRequest request);

        #endregion ReplaceOverheadCostScheduleItemAllocation

        #region RemoveCodeAllocations

        [OperationContract, ProtoBehavior]
        RemoveCodeAllocationsResponse RemoveCodeAllocations(RemoveCodeAllocationsRequest request);

        #endregion RemoveCodeAllocations

        #region RestoreCodeAllocations

        /// <summary>
        /// The parameter type is RestoreCodeAllocations, with no Request suffix. It is the message
        /// body protobuf-net serializes for this call, and the operation pairs with
        /// RemoveCodeAllocations above.
        /// </summary>
        [OperationContract, ProtoBehavior]
        RestoreCodeAllocationsResponse RestoreCodeAllocations(RestoreCodeAllocations request);

        #endregion RestoreCodeAllocations
        #endregion Codes
    }
}
