/*
 * Declares the update operations on a project's resources. These cover fields, Excel cell links
 * for base and sell rates, cost estimate lines of group resources, folder allocation, units per
 * unit, defines and durations. Each member takes the project id and returns its own response type.
 */
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Resource;
using Calretec.ExpertEstimation.WebServices.Shared;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IResourceUpdateDomainService
    {
        /// <summary>
        /// The lock scope here is nullable, unlike the non-nullable lock scope that
        /// UpdateFolderAllocation and SyncLinkedBaseResourceRates require.
        /// </summary>
        UpdateResponse Update(Guid projectId, Guid? lockScope, List<UpdateResourceRequest> requests);

        /// <summary>
        /// Linking and unlinking come in matching pairs for base rate and sell rate. Each unlink
        /// method reuses the request type of its link counterpart.
        /// </summary>
        UpdateBaseResourceBaseRateLinkToExcelCellResponse UpdateBaseResourceBaseRateLinkToExcelCell(Guid projectId, List<UpdateBaseResourceBaseRateExcelLinkRequest> requests);

        UpdateBaseResourceSellRateLinkToExcelCellResponse UpdateBaseResourceSellRateLinkToExcelCell(Guid projectId, List<UpdateBaseResourceSellRateExcelLinkRequest> requests);

        UpdateBaseResourceBaseRateUnlinkFromExcelCellResponse UpdateBaseResourceBaseRateUnlinkFromExcelCell(Guid projectId, List<UpdateBaseResourceBaseRateExcelLinkRequest> requests);

        UpdateBaseResourceSellRateUnlinkFromExcelCellResponse UpdateBaseResourceSellRateUnlinkFromExcelCell(Guid projectId, List<UpdateBaseResourceSellRateExcelLinkRequest> requests);

        /// <summary>
        /// Removing spreadsheet links returns the same response type as SyncLinkedBaseResourceRates
        /// and takes an array of spreadsheet ids.
        /// </summary>
        SyncLinkedBaseResourceRatesResponse RemoveSpreadsheetLink(Guid projectId, Guid[] spreadsheetIds);

        /// <summary>
        /// The group resource is named by string rather than id. raiseFacts defaults to true when
        /// the caller omits it.
        /// </summary>
        UpdateGroupResourceCostEstimateResponse UpdateGroupResourceCostEstimate(Guid projectId, string groupResourceName, Calretec.ExpertEstimation.Dtos.CostEstimates.UpdateCostEstimateDto costEstimate, bool raiseFacts = true);

        ResourceProrataResponse UpdateQuantity(Guid projectId, List<UpdateQuantityRequestDto> requests);

        /// <summary>
        /// Reverting a paste takes its own request type, separate from the paste request in
        /// PasteCostEstimateLines.
        /// </summary>
        RevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(Guid projectId, RevertCostEstimateLinesPasteRequest request);

        GroupResourceCostEstimatePasteResponse PasteCostEstimateLines(Guid projectId, GroupResourceCostEstimatePasteRequest request);

        UpdateResourceCategoryNameResponse UpdateCategoryFolderName(Guid projectId, Guid folderId, string newName);

        UpdateFolderAllocationResponse UpdateFolderAllocation(
            Guid projectId,
            Guid lockScope,
            List<UpdateResourceFolderAllocationRequestDto> requests);

        /// <summary>
        /// Adding a unit per unit takes a single request, while removing and inserting take lists
        /// of requests.
        /// </summary>
        AddResourceUnitPerUnitResponse AddResourceUnitPerUnit(
            Guid projectId,
            AddResourceUnitsPerUnitRequestDto addRequest);

        RemoveResourceUnitPerUnitResponse RemoveResourceUnitPerUnit(
            Guid projectId,
            List<RemoveResourceUnitPerUnitRequestDto> removeRequest);

        InsertResourceUnitPerUnitResponse InsertResourceUnitPerUnit(
            Guid projectId,
            List<InsertResourceUnitPerUnitRequestDto> insertRequest);

        UpdateResourceUnitPerUnitResponse UpdateResourceUnitPerUnit(
            Guid projectId,
            UpdateUnitPerUnitRequestDto updateRequest);

        UpdateResourceUnitPerUnitMultiplierResponse UpdateResourceUnitPerUnitMultiplier(
            Guid projectId,
            UpdateUnitPerUnitMultiplierRequestDto updateRequest);

        UpdateResourceUnitPerUnitCommentResponse UpdateResourceUnitPerUnitComment(
            Guid projectId,
            UpdateUnitPerUnitCommentRequestDto updateRequest);

        /// <summary>
        /// Question defines and managed defines are saved for the group resource given by the
        /// trailing groupResourceId.
        /// </summary>
        SaveQuestionDefinesForGroupResourceResponse SaveQuestionDefines(Guid projectId, Calretec.ExpertEstimation.Dtos.CostEstimates.QuestionDefineListDto data, Guid groupResourceId);

        SaveManagedDefinesResponse SaveManagedDefines(Guid projectId, Calretec.ExpertEstimation.Dtos.CostEstimates.ManagedDefineListDto data, Guid groupResourceId);

        /// <summary>
        /// Duration types and durations of group resources are updated through separate request
        /// lists.
        /// </summary>
        UpdateDurationTypesResponse UpdateDurationTypes(Guid projectId, List<UpdateGroupResourceDurationTypeRequestDto> requests);

        UpdateDurationsResponse UpdateDurations(Guid projectId, List<UpdateGroupResourceDurationRequestDto> requests);

        /// <summary>
        /// Base rate and sell rate sync requests are passed as two separate lists under one lock
        /// scope.
        /// </summary>
        SyncLinkedBaseResourceRatesResponse SyncLinkedBaseResourceRates(Guid projectId, Guid lockScope, List<SyncLinkedBaseResourceBaseRateRequest> baseRateRequests, List<SyncLinkedBaseResourceSellRateRequest> sellRateRequests);

        GroupResourceClearCostEstimateResponse ClearCostEstimateLines(Guid projectId, GroupResourceClearCostEstimateRequest request);

        /// <summary>
        /// Reverting a clear pairs with ClearCostEstimateLines, as RevertCostEstimateLinesPaste
        /// pairs with PasteCostEstimateLines.
        /// </summary>
        RevertClearCostEstimateLinesResponse RevertClearCostEstimateLines(Guid projectId, RevertGroupResourceClearCostEstimateLinesRequest request);

        /// <summary>
        /// The project parameter here is named currentContextProjectId.
        /// </summary>
        BulkRenameResourceResponse BulkRenameResource(Guid currentContextProjectId, BulkResourceRenameDto resourceDto);
    }
}
