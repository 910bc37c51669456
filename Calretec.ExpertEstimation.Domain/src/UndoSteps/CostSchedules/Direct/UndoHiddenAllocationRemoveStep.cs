/*
 * Undoes a removal of hidden allocations by handing each recorded allocation back to the direct
 * cost schedule item update service, one call per entry, and reports success once every call has
 * returned.
 */
using System;

using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.ProjectManagement;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Direct
{
    public class UndoHiddenAllocationRemoveStep : UndoableOperationStep
    {
        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;

        public UndoHiddenAllocationRemoveStep(IUnitOfWork unitOfWork, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService) 
            : base(unitOfWork)
        {
            _directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
        }

        public Guid ProjectId { get; set; }

        /// <summary>
        /// Must be set before Execute runs. Each entry carries an item ID, a direct ID and a
        /// percentage. An empty array makes no calls and still returns true, while null makes the
        /// loop throw.
        /// </summary>
        public UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequestDto[] Allocations { get; set; }

        /// <inheritdoc />
        public override bool Execute(UndoContext context)
        {
            foreach (var request in Allocations)
            {
                // Entries are replayed in array order, each as its own separate call to the
                // service.
                _directCostScheduleItemUpdateDomainService.ReallocateDirectScheduleItem(ProjectId, request.Id, request.DirectId, request.PercentageAllocated);
            }

            return true;
        }
    }
}
