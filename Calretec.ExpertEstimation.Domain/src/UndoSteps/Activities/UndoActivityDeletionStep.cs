/*
 * Reverses an activity deletion in two calls: the creation service reinserts the stored
 * activities, then the update service reapplies the saved predecessor updates for the same
 * project. Both arrays must be set before Execute runs, since ToList throws on null.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Activities;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Activities
{
    public class UndoActivityDeletionStep : UndoableOperationStep
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;
        private readonly ICashFlowUpdateDomainService _cashFlowUpdateDomainService;

        public UndoActivityDeletionStep(ICashFlowCreationDomainService cashFlowCreationDomainService, ICashFlowUpdateDomainService cashFlowUpdateDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
            _cashFlowUpdateDomainService = cashFlowUpdateDomainService;
        }

        public Guid ProjectId { get; set; }

        public ReinsertActivityDto[] Activities { get; set; }

        public UpdatePredecessorsRequestDto[] PredecessorUpdates { get; set; }

        public override bool Execute(UndoContext context)
        {
            // Reinsertion comes first, so predecessor updates that name the deleted activities are
            // applied only after those activities exist again. An exception in either call stops
            // the step before it returns true.
            _cashFlowCreationDomainService.ReinsertActivities(ProjectId, Activities.ToList());
            _cashFlowUpdateDomainService.RestorePredecessors(ProjectId, PredecessorUpdates.ToList());
            return true;
        }
    }
}
