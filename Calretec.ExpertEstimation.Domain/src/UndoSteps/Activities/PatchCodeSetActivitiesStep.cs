/*
 * An undo step that, when executed, asks the cash flow creation service to patch the activities of
 * one code set in a project, using the stored codes.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Creation;

using Calretec.ExpertEstimation.Interfaces.CodeSets;

namespace Calretec.ExpertEstimation.Domain.UndoSteps.Activities
{
    public class PatchCodeSetActivitiesStep : UndoableOperationStep
    {
        private readonly ICashFlowCreationDomainService _cashFlowCreationDomainService;

        public PatchCodeSetActivitiesStep(ICashFlowCreationDomainService cashFlowCreationDomainService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _cashFlowCreationDomainService = cashFlowCreationDomainService;
        }

        public Guid ProjectId { get; set; }

        public Guid CodeSetId { get; set; }

        public ICode[] Codes { get; set; }

        /// <summary>
        /// ProjectId, CodeSetId and Codes must be set first, because a null Codes makes ToList
        /// throw. The step reports success whenever the service call returns without throwing.
        /// </summary>
        public override bool Execute(UndoContext context)
        {
            _cashFlowCreationDomainService.PatchCodeSetActivities(ProjectId, CodeSetId, Codes.ToList());
            return true;
        }
    }
}
