/*
 * Declares the WCF service contract through which clients change resource data: adding, cloning,
 * pasting, updating, deleting and re-inserting resources, linking base and sell rates to Excel
 * cells, managing category folders and unit-per-unit entries, and editing durations and cost
 * estimate lines. Every operation takes a single request message and returns a single response
 * message. Every operation carries both OperationContract, which exposes it as a request-reply
 * operation, and ProtoBehavior, which has protobuf-net serialize its messages in place of the
 * default WCF serializer. Client and service must agree on that serializer, so any client must
 * apply the same protobuf behavior.
 */
using Calretec.ExpertEstimation.WebServices.Resource;
using System.ServiceModel;

using ProtoBuf;
using ProtoBuf.ServiceModel;
using Calretec.ExpertEstimation.Dtos.Resources;

namespace Calretec.ExpertEstimation.WebServices.Contracts
{
    /// <summary>
    /// Service metadata and each operation's default SOAP action use this ServiceContract Name, not
    /// the interface name. Renaming the interface is therefore invisible on the wire, while
    /// changing this Name breaks existing clients.
    /// </summary>
    [ProtoContract]
    [ServiceContract(Name = "ResourceCommand")]
    public interface IResourceCommandService
    {
        /// <summary>
        /// Every operation follows this pattern. OperationContract exposes the method, and a method
        /// without it is not part of the contract. ProtoBehavior moves its request and response
        /// onto protobuf-net, so both message types must be serializable by protobuf-net. The
        /// method name forms the default action, so renaming a method changes what clients call.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        AddResourceWithDtoResponse AddResourceWithDto(AddResourceWithDtoRequest request);
        [OperationContract]
        [ProtoBehavior]
        BulkRenameResourceResponse BulkRenameResource(BulkRenameResourceRequest request);
        [OperationContract]
        [ProtoBehavior]
        CloneResourceWithDtoResponse CloneResourceWithDto(CloneResourceWithDtoRequest request);
        [OperationContract]
        [ProtoBehavior]
        AddFromLinkedResourceResponse AddFromLinkedResource(AddFromLinkedResourceRequest request);
        [OperationContract]
        [ProtoBehavior]
        ResourcePasteResponse Paste(PasteRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateResponse Update(UpdateRequest request);
        [OperationContract]
        [ProtoBehavior]
        SyncLinkedBaseResourceRatesResponse SyncLinkedBaseResourceRates(SyncLinkedBaseResourceRatesRequest request);
        /// <summary>
        /// The four Excel-cell operations from here on are split by rate (base or sell) and by
        /// direction (link or unlink). Each has its own request and response type rather than a
        /// flag, so each combination is a separate wire operation.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateBaseResourceBaseRateLinkToExcelCellResponse UpdateBaseResourceBaseRateLinkToExcelCell(UpdateBaseResourceBaseRateLinkToExcelCellRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateBaseResourceSellRateLinkToExcelCellResponse UpdateBaseResourceSellRateLinkToExcelCell(UpdateBaseResourceSellRateLinkToExcelCellRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateBaseResourceBaseRateUnlinkFromExcelCellResponse UpdateBaseResourceBaseRateUnlinkFromExcelCell(UpdateBaseResourceBaseRateUnlinkFromExcelCellRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateBaseResourceSellRateUnlinkFromExcelCellResponse UpdateBaseResourceSellRateUnlinkFromExcelCell(UpdateBaseResourceSellRateUnlinkFromExcelCellRequest request);
        [OperationContract]
        [ProtoBehavior]
        DeleteResourcesResponse Delete(DeleteRequest request);
        /// <summary>
        /// WCF does not allow two operations with the same name in one contract, so variants like
        /// this are distinct methods with distinct message types rather than overloads.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        RecursiveDeleteResourcesResponse RecursiveDelete(RecursiveDeleteRequest request);
        [OperationContract]
        [ProtoBehavior]
        ReInsertResourcesResponse ReInsert(ReInsertRequest request);
        [OperationContract]
        [ProtoBehavior]
        ResourceProrataResponse UpdateQuantity(UpdateResourceQuantityRequest request);
        [OperationContract]
        [ProtoBehavior]
        GroupResourceCostEstimatePasteResponse PasteCostEstimateLines(GroupResourceCostEstimatePasteRequest request);
        [OperationContract]
        [ProtoBehavior]
        RevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(RevertCostEstimateLinesPasteRequest request);
        [OperationContract]
        [ProtoBehavior]
        AddCategoryFolderResponse AddCategoryFolder(AddCategoryFolderRequest request);
        [OperationContract]
        [ProtoBehavior]
        CreateNamedCategoryFolderResponse CreateNamedCategoryFolder(CreateNamedCategoryFolderRequest request);
        [OperationContract]
        [ProtoBehavior]
        DeleteFolderResponse DeleteFolder(DeleteFolderRequest request);
        [OperationContract]
        [ProtoBehavior]
        ReInsertFoldersResponse ReInsertFolders(ReInsertFoldersRequest request);
        /// <summary>
        /// The operation name and its message type names are independent. The wire name comes from
        /// the method UpdateResourceFolderName, while the response type carries a different name;
        /// the same holds for Paste and UpdateQuantity.
        /// </summary>
        [OperationContract]
        [ProtoBehavior]
        UpdateResourceCategoryNameResponse UpdateResourceFolderName(UpdateResourceFolderNameRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateFolderAllocationResponse UpdateFolderAllocation(UpdateFolderAllocationRequest request);
        [OperationContract]
        [ProtoBehavior]
        AddResourceUnitPerUnitResponse AddResourceUnitPerUnit(AddResourceUnitPerUnitRequest request);
        [OperationContract]
        [ProtoBehavior]
        RemoveResourceUnitPerUnitResponse RemoveResourceUnitPerUnit(RemoveResourceUnitPerUnitRequest request);
        [OperationContract]
        [ProtoBehavior]
        InsertResourceUnitPerUnitResponse InsertResourceUnitPerUnit(InsertResourceUnitPerUnitRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateResourceUnitPerUnitResponse UpdateResourceUnitPerUnit(UpdateResourceUnitPerUnitRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateResourceUnitPerUnitMultiplierResponse UpdateResourceUnitPerUnitMultiplier(UpdateResourceUnitPerUnitMultiplierRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateResourceUnitPerUnitCommentResponse UpdateResourceUnitPerUnitComment(UpdateResourceUnitPerUnitCommentRequest request);
        [OperationContract]
        [ProtoBehavior]
        SubstituteResourceResponse SubstituteResource(SubstituteResourceRequest request);
        [OperationContract]
        [ProtoBehavior]
        RestoreResourcesResponse RestoreResources(RestoreResourcesRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateDurationTypesResponse UpdateDurationTypes(UpdateDurationTypesRequest request);
        [OperationContract]
        [ProtoBehavior]
        UpdateDurationsResponse UpdateDurations(UpdateDurationsRequest request);
        [OperationContract]
        [ProtoBehavior]
        GroupResourceClearCostEstimateResponse ClearCostEstimateLines(GroupResourceClearCostEstimateRequest request);
        [OperationContract]
        [ProtoBehavior]
        RevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(RevertGroupResourceClearCostEstimateLinesRequest request);
    }
}
