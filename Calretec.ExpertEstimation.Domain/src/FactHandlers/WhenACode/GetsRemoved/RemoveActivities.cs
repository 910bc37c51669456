/*
 * Handles a CodesRemoved fact by registering an undo step for the affected code set's activities
 * and then deleting the activities tied to the removed codes. Both take the same project, code set
 * and removed codes.
 */
using Calretec.ExpertEstimation.Domain.Facts.Codes;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.UndoSteps.Activities;
using Calretec.ExpertEstimation.Domain.Services.Deletion;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACode.GetsRemoved
{
    public class RemoveActivities : EventHandlerBase, IHandle<CodesRemoved>
    {
        private readonly ICashFlowDeletionDomainService _deletionService;
        
        public RemoveActivities(ICashFlowDeletionDomainService deletionService, IUnitOfWork unitOfWork) : base(unitOfWork)
        {
            _deletionService = deletionService;
        }

        public void Handle(CodesRemoved fact)
        {
            // The undo step is added to the unit of work's undoable operation before the deletion
            // service runs. It records the project, the code set and the removed codes.
            UnitOfWork.UndoableOperation.Include<PatchCodeSetActivitiesStep>(step =>
            {
                step.ProjectId = fact.ProjectId;
                step.CodeSetId = fact.CodeSet.Id;
                step.Codes = fact.RemovedCodes;
            });

            _deletionService.DeleteActivitiesForCodes(fact.ProjectId, fact.CodeSet.Id, fact.RemovedCodes);
        }
    }
}
