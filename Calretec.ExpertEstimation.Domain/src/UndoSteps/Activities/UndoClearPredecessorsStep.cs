/*
 * Undoes a predecessor clear by sending one saved predecessor update back to the update service's
 * restore call for the project.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Activities;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Activities
{
    public class UndoClearPredecessorsStep : UndoableOperationStep
    {
        private readonly ICashFlowUpdateDomainService _cashFlowUpdateDomainService;

        public UndoClearPredecessorsStep(ICashFlowUpdateDomainService cashFlowUpdateDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowUpdateDomainService = cashFlowUpdateDomainService;
        }

        public Guid ProjectId { get; set; }

        public UpdatePredecessorsRequestDto PredecessorUpdate { get; set; }

        public override bool Execute(UndoContext context)
        {
            // The service takes a list, so the single update is wrapped in a one-element list. A
            // null PredecessorUpdate is not rejected here; it is passed on as a null entry.
            _cashFlowUpdateDomainService.RestorePredecessors(ProjectId, new List<UpdatePredecessorsRequestDto>(){PredecessorUpdate});
            return true;
        }
    }
}
