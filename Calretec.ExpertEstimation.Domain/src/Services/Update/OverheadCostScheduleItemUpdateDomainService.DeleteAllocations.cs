/*
 * Removes overhead allocations between specific and direct cost schedule items and registers an
 * undo step that can restore them. The ids and requests are paired by position. The same pairs are
 * first passed to UpdateDirectAllocatedTo with Allocated set to false, then copied into the undo
 * step with their original percentages.
 */
using Autofac;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.UndoSteps.OverheadAllocations;
using Calretec.ExpertEstimation.Exceptions;
using System;
using System.Linq;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints.Command;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
    public partial class OverheadCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IOverheadCostScheduleItemUpdateDomainService
    {
        private void DeleteAllocations(
         Guid projectId,
         Guid[] costScheduleItemIds,
         WebServices.OverheadCostSchedule.UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto[] correspondingAllocationsRequests)
        {
            // Zip pairs each id with the request at the same index. If the arrays differ in
            // length, the extra entries of the longer one are silently dropped, here and in the
            // snapshot below.
            UpdateDirectAllocatedTo(projectId, 0, costScheduleItemIds.Zip(correspondingAllocationsRequests, (id, dto) =>
                new UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto { SpecificCostScheduleItemId = id, DirectCostScheduleItemId = dto.DirectId, Allocated = false }));
            // ToList runs the projection now, so the undo step holds fixed copies that keep each
            // DirectId and PercentageAllocated, not a deferred query over the request array.
            var deletedAllocations = costScheduleItemIds.Zip(correspondingAllocationsRequests, (id, dto) =>
                new WebServices.OverheadCostSchedule.UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto()
                {
                    Id = id,
                    DirectId = dto.DirectId,
                    PercentageAllocated = dto.PercentageAllocated,
                }).ToList();

            // The step stores the project and the removed allocations with their percentages,
            // which is the data needed to put them back.
            UnitOfWork.UndoableOperation.Include<UndoOverheadAllocationRemoveStep>(step =>
            {
                step.ProjectId = projectId;
                step.Allocations = deletedAllocations.ToArray();
            });
        }
    }
}
