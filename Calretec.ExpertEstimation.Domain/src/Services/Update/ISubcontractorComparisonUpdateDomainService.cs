/*
 * Declares the update operations on subcontractor comparisons, their subcontractors and their
 * items. Most members return a response, but two return void and work with domain interfaces
 * instead of DTOs.
 */
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.WebServices.SubcontractorComparison;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ISubcontractorComparisonUpdateDomainService
    {
        UpdateComparisonNamesResponse UpdateComparisonNames(Guid projectId, IReadOnlyCollection<UpdateNameRequestDto> requests);
        UpdateComparisonDescriptionsResponse UpdateComparisonDescriptions(Guid projectId, IReadOnlyCollection<UpdateDescriptionRequestDto> requests);
        UpdateSubcontractorFieldsResponse UpdateSubcontractorFields(Guid projectId, UpdateSubcontractorFieldsRequestDto[] requests);
        SelectSubcontractorResponse SelectSubcontractor(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId);
        ConfirmComparisonResponse ConfirmComparison(Guid projectId, Guid subcontractorComparisonId);
        /// <summary>
        /// Applies the chosen subcontractor of a comparison and returns nothing, so its outcome
        /// cannot be read from a response.
        /// </summary>
        void ApplySelectedSubcontractor(Guid projectId, Guid subcontractorComparisonId);
        /// <summary>
        /// Takes a comparison object and its original items directly, not ids, and returns nothing.
        /// </summary>
        void UpdateCostScheduleItems(Guid projectId, ISubcontractorComparison subcontractorComparison, IReadOnlyCollection<ISubcontractorComparisonItem> originalItems);
        /// <summary>
        /// copySelfPerformedCostEstimates is a flag the caller supplies alongside the item DTOs.
        /// </summary>
        UpdateComparisonItemsResponse UpdateComparisonItems(Guid projectId, Guid subcontractorComparisonId, IReadOnlyCollection<SubcontractorComparisonCreationItemDto> dtos, bool copySelfPerformedCostEstimates);
        /// <summary>
        /// Adding and removing items both take schedule item ids. Reinserting takes full reinsert
        /// DTOs instead.
        /// </summary>
        AddComparisonItemsResponse AddComparisonItems(Guid projectId, Guid comparisonId, IReadOnlyCollection<Guid> scheduleItemIds);
        RemoveComparisonItemsResponse RemoveComparisonItems(Guid projectId, Guid comparisonId, IReadOnlyCollection<Guid> scheduleItemIds);
        ReinsertComparisonItemsResponse ReinsertComparisonItems(Guid projectId, Guid comparisonId, IReadOnlyCollection<SubcontractorComparisonItemReinsertDto> comparisonItems);

        UpdateSubcontractorComparisonFieldsResponse UpdateComparisonFields(Guid projectId, UpdateSubcontractorComparisonFieldsRequestDto[] requests);

        UpdateSubcontractorItemResponse UpdateSubcontractorItems(Guid projectId, UpdateSubcontractorItemsRequest request);

        /// <summary>
        /// Item-level cost estimates need the subcontractor item id in addition to the comparison
        /// and subcontractor ids. The overload below without it works at the subcontractor level.
        /// </summary>
        UpdateSubcontractorItemCostEstimateResponse UpdateSubcontractorItemCostEstimate(
            Guid projectId,
            Guid subcontractorComparisonId,
            Guid subcontractorId,
            Guid subcontractorItemId,
            UpdateCostEstimateDto costEstimate);

        UpdateSubcontractorCostEstimateResponse UpdateSubcontractorCostEstimate(
            Guid projectId,
            Guid subcontractorComparisonId,
            Guid subcontractorId,
            UpdateCostEstimateDto costEstimate);

        /// <summary>
        /// Managed defines follow the same split as cost estimates: per subcontractor item, or per
        /// subcontractor.
        /// </summary>
        UpdateSubcontractorItemCostEstimateManagedDefinesResponse UpdateSubcontractorItemCostEstimateManagedDefines(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, Guid subcontractorItemId, ManagedDefineListDto data);

        UpdateSubcontractorCostEstimateManagedDefinesResponse UpdateSubcontractorCostEstimateManagedDefines(Guid projectId, Guid subcontractorComparisonId, Guid subcontractorId, ManagedDefineListDto data);
    }
}
