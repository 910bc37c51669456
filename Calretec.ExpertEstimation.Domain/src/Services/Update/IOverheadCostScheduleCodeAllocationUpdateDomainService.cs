/*
 * Declares changes to code allocations on overhead cost schedule items: adding, removing,
 * re-inserting, replacing and adjusting percentages.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.Codes;
using Calretec.ExpertEstimation.WebServices.Code;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public interface IOverheadCostScheduleCodeAllocationUpdateDomainService
    {
        AddOverheadCostScheduleItemAllocationsResponse AddAllocations(Guid projectId, AddOverheadCostScheduleAllocationsDto addRequests);
        /// <summary>
        /// Removal takes a list of requests, while adding and replacing each take a single DTO.
        /// </summary>
        RemoveOverheadCostScheduleItemAllocationsResponse RemoveAllocations(Guid projectId, List<RemoveOverheadCostScheduleAllocationsDto> removeRequests);
        /// <summary>
        /// InsertAllocations takes a list of the same DTO type that AddAllocations accepts singly,
        /// and it returns a re-insert response.
        /// </summary>
        ReInsertOverheadCostScheduleItemAllocationsResponse InsertAllocations(Guid projectId, List<AddOverheadCostScheduleAllocationsDto> insertRequests);
        UpdateOverheadScheduleItemAllocationsResponse UpdatePercentages(Guid projectId, UpdateOverheadCostScheduleAllocatedPercentageDto codePercentages);
        ReplaceOverheadCostScheduleItemAllocationsResponse ReplaceAllocations(Guid projectId, ReplaceOverheadCostScheduleAllocationsDto replaceRequest);
    }
}
