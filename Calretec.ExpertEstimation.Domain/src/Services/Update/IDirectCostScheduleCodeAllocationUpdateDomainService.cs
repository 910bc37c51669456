/*
 * Declares allocation changes on direct cost schedule items: add, remove, re-insert, replace, and
 * updates to percentages or types. Remove and re-insert take lists of DTOs, while the other calls
 * take a single DTO. Every call is scoped by project id and returns its own response type.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IDirectCostScheduleCodeAllocationUpdateDomainService
    {
        AddDirectCostScheduleItemAllocationsResponse AddAllocations(Guid projectId, AddDirectScheduleAllocationsDto addRequests);
        RemoveDirectCostScheduleItemAllocationsResponse RemoveAllocations(Guid projectId, List<RemoveDirectScheduleAllocationsDto> removeRequests);
        /// <summary>
        /// Re-insert requests use their own DTO type, distinct from the remove DTOs.
        /// </summary>
        ReInsertDirectCostScheduleItemAllocationsResponse ReInsertAllocations(Guid projectId, List<ReInsertDirectScheduleAllocationsDto> insertRequests);
        UpdateDirectScheduleItemAllocationPercentagesResponse UpdateAllocationPercentages(Guid projectId, UpdateDirectScheduleAllocationPercentagesDto allocationPercentages);
        UpdateDirectScheduleItemAllocationTypesResponse UpdateAllocationTypes(Guid projectId, UpdateDirectScheduleAllocationTypesDto allocationTypes);
        ReplaceDirectCostScheduleItemAllocationsResponse ReplaceAllocations(Guid projectId, ReplaceDirectCostScheduleAllocationsDto replaceRequest);
    }
}
