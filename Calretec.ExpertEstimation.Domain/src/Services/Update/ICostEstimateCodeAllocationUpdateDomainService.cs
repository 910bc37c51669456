/*
 * Declares code allocation updates for cost estimate lines, one call per owner kind: group
 * resource estimates, direct schedule lines, matrix templates and overhead schedule lines. A
 * separate call changes allocation types on direct schedule lines. Each call takes the project id
 * and a list of request DTOs.
 */
using Calretec.ExpertEstimation.WebServices.Code;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface ICostEstimateCodeAllocationUpdateDomainService
    {
        UpdateGroupResourceCostEstimateAllocationsResponse UpdateGroupResourceCostEstimateLineCodeAllocation(Guid projectId, List<UpdateResourceEstimateLineCodeAllocationRequestDto> requests);
        UpdateDirectScheduleCostEstimateLinesResponse UpdateDirectScheduleCostEstimateLineCodeAllocation(Guid projectId, List<UpdateScheduleEstimateLineCodeAllocationRequestDto> requests);
        UpdateMatrixTemplateCostEstimateLinesResponse UpdateMatrixTemplateCostEstimateLineCodeAllocation(Guid projectId, List<UpdateMatrixTemplateCostEstimateLineCodeAllocationRequestDto> requests);
        UpdateDirectScheduleCostEstimateLineAllocationTypesResponse UpdateDirectScheduleCostEstimateLineCodeAllocationTypes(Guid projectId, List<UpdateScheduleEstimateLineCodeAllocationTypeRequestDto> requests);
        /// <summary>
        /// Overhead lines reuse the request type of the direct schedule call,
        /// UpdateScheduleEstimateLineCodeAllocationRequestDto, but return their own response type.
        /// </summary>
        UpdateOverheadScheduleCostEstimateLinesResponse UpdateOverheadScheduleCostEstimateLineCodeAllocation(Guid projectId, List<UpdateScheduleEstimateLineCodeAllocationRequestDto> requests);
    }
}
