/*
 * Declares edits to the cost estimate templates of one matrix in a project: names, quantities,
 * fields, the template's cost estimate, pasted lines and managed defines. Quantity updates and
 * line pastes each have a matching revert call, and both revert calls take lists as input.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.Matrices.Query;
using Calretec.ExpertEstimation.WebServices.CostEstimate;
using Calretec.ExpertEstimation.WebServices.Matrices;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IMatrixCostEstimateTemplateUpdateDomainService
    {
        UpdateMatrixCostEstimateTemplateNameDto[] UpdateName(Guid projectId, Guid matrixId, List<UpdateMatrixCostEstimateTemplateNameDto> updateRequests);
        MatrixCostEstimateTemplateQuantityUpdateDto[] UpdateQuantity(Guid projectId, Guid matrixId, List<MatrixCostEstimateTemplateQuantityUpdateRequest> updateRequests);
        /// <summary>
        /// Takes a RequestBase wrapper instead of separate project id and matrix id parameters.
        /// </summary>
        UpdateMatrixCostEstimateTemplateFieldsResponse UpdateFields(Calretec.ExpertEstimation.Dtos.RequestBase<UpdateMatrixCostEstimateTemplateFieldsRequest> request);
        /// <summary>
        /// Returns only a bool, while the other calls in this interface return DTOs or responses.
        /// </summary>
        bool RevertQuantities(Guid projectId, Guid matrixId, List<RevertMatrixCostEstimateTemplateQuantityUpdateRequest> revertRequests);
        UpdateMatrixTemplateCostEstimateResponse UpdateMatrixCostEstimateTemplate(Guid projectId, Guid matrixId, Guid costEstimateTemplateId, UpdateCostEstimateDto costEstimateDto);
        PasteCostEstimateLinesResponse PasteCostEstimateLines(Guid projectId, Guid matrixId, MatrixCostEstimateTemplateCostEstimatePasteRequestDto request);
        /// <summary>
        /// Takes a list of paste response DTOs as the revert input, not the original paste request.
        /// </summary>
        RevertCostEstimateLinesPasteResponse RevertCostEstimateLinesPaste(Guid projectId, Guid matrixId, List<MatrixCostEstimateTemplateCostEstimatePasteResponseDto> requests);
        SaveManagedDefinesForMatrixCostEstimateTemplateResponse SaveManagedDefines(Guid projectId, Guid matrixId, Guid matrixItemCostEstimateId, ManagedDefineListDto data);
    }
}
