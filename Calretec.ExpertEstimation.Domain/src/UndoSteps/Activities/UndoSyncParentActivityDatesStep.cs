/*
 * Restores start and finish dates on undo by replaying one stored date request for the project
 * through the cash flow update service.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Update;
using Calretec.ExpertEstimation.Dtos.Activities;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Activities
{
    public class UndoSyncParentActivityDatesStep : UndoableOperationStep
    {
        private readonly ICashFlowUpdateDomainService _cashFlowUpdateDomainService;

        public UndoSyncParentActivityDatesStep(ICashFlowUpdateDomainService cashFlowUpdateDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowUpdateDomainService = cashFlowUpdateDomainService;
        }

        public Guid ProjectId { get; set; }

        public UpdateStartAndFinishDatesRequestDto UpdateRequestDto { get; set; }
        
        public override bool Execute(UndoContext context)
        {
            // The update call takes a list, so it receives a one-element list built from
            // UpdateRequestDto. Nothing here checks for null, and the step returns true once the
            // call completes.
            _cashFlowUpdateDomainService.UpdateActivityStartAndFinishDates(ProjectId,
                new List<UpdateStartAndFinishDatesRequestDto>()
                {
                    UpdateRequestDto
                });
            
            return true;
        }
    }
}
