/*
 * An undo step that replays stored cost schedule items against a project's activities through the
 * cash flow creation service.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Activities
{
    public class PatchCostScheduleActivitiesStep : UndoableOperationStep
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;

        public PatchCostScheduleActivitiesStep(ICashFlowCreationDomainService cashFlowCreationDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
        }

        public Guid ProjectId { get; set; }

        public ICostScheduleItem[] CostScheduleItems { get; set; }

        /// <summary>
        /// CostScheduleItems must be assigned before running, since ToList on null throws. The
        /// array is copied into a list, and true is returned once the patch call completes.
        /// </summary>
        public override bool Execute(UndoContext context)
        {
            _cashFlowCreationDomainService.PatchCostScheduleActivities(ProjectId, CostScheduleItems.ToList());
            return true;
        }
    }
}
