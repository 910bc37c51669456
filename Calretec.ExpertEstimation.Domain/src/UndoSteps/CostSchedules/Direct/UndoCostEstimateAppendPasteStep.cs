using System;
using System.Collections.Generic;
using System.Linq;

using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Dtos.CostEstimates;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Direct
{
    /// <summary>
    /// Undoes an append paste of cost estimate lines by removing the pasted lines and restoring
    /// each item's earlier estimate.
    /// </summary>
    public class UndoCostEstimateAppendPasteStep : UndoableOperationStep
    {
        private readonly IDirectCostScheduleItemUpdateDomainService _directCostScheduleItemUpdateDomainService;

        public UndoCostEstimateAppendPasteStep(IUnitOfWork unitOfWork, IDirectCostScheduleItemUpdateDomainService directCostScheduleItemUpdateDomainService)
            : base(unitOfWork)
        {
            _directCostScheduleItemUpdateDomainService = directCostScheduleItemUpdateDomainService;
        }

        public Guid ProjectId { get; set; }

        /// <summary>
        /// The key is the Schedule Item ID and the value holds the Cost Estimate Line IDs that were pasted.
        /// </summary>
        public Dictionary<Guid, Guid[]> PastedLineIdsByScheduleItemId { get; set; }
        
        /// <summary>
        /// The key is the Schedule Item ID and the value holds the Cost Estimate that was previously assigned to the Schedule Item.
        /// </summary>
        public Dictionary<Guid, CostEstimateDto> PreviousEstimatePerItemId { get; set; }

        public override bool Execute(UndoContext context)
        {
            // The arrays are copied into a new dictionary so the request does not share arrays
            // with this step's state. The previous estimates are passed as the same dictionary.
            var request = new RevertDirectCostScheduleCostEstimateLinesPasteRequest
            {
                LineIdsToRemovePerScheduleItem = PastedLineIdsByScheduleItemId
                    .ToDictionaryWithCapacity(k => k.Key, v => v.Value.ToArray()),
                RestoreEstimatePerItem = PreviousEstimatePerItemId,
            };

            // The revert is delegated whole to the update service; this step queues no messages
            // itself and always reports success if no exception is thrown.
            _directCostScheduleItemUpdateDomainService.RevertCostEstimateLinesPaste(ProjectId, request);
            return true;
        }
    }
}
