/*
 * Undoes item inserts in a direct cost schedule by asking the deletion domain service to remove
 * the recorded item IDs. Execute returns true only when the response carries no rejection reasons.
 */
using System;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Direct
{
    public class UndoItemInsertsStep : UndoableOperationStep
    {
        private readonly IDirectCostScheduleDeletionDomainService _deletionDomainService;

        public UndoItemInsertsStep(IUnitOfWork unitOfWork, IDirectCostScheduleDeletionDomainService deletionDomainService) 
            : base(unitOfWork)
        {
            _deletionDomainService = deletionDomainService;
        }

        /// <summary>
        /// This is the project whose direct cost schedule holds the inserted items, and it is
        /// passed straight to RemoveItems.
        /// </summary>
        public Guid ProjectId { get; set; }

        /// <summary>
        /// Gets or sets the inserted item.
        /// </summary>
        /// <value>
        /// The inserted items.
        /// </value>
        public Guid[] InsertedItems { get; set; }

        public override bool Execute(UndoContext context)
        {
            // The step's result comes from the rejection reasons in the service response, not from
            // an exception.
            var response = _deletionDomainService.RemoveItems(ProjectId, InsertedItems);
            // Sanity check
            return response.ReasonsWhyDeleteWasRejected.NullOrNone();
        }
    }
}
