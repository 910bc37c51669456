/*
 * Deletes the resource calculation sheet calculation results of a project when the project is
 * deleted; Handle is one Delete on their repository, keyed by the ProjectDeleted fact's ProjectId
 * and run with the inherited unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheResourceCalculationSheetCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IResourceCalculationSheetCalculationResultsRepository _resourceCalculationSheetCalculationResultsRepository;

        public DeleteTheResourceCalculationSheetCalculationResults(IUnitOfWork unitOfWork, IResourceCalculationSheetCalculationResultsRepository resourceCalculationSheetCalculationResultsRepository)
            : base(unitOfWork)
        {
            _resourceCalculationSheetCalculationResultsRepository = resourceCalculationSheetCalculationResultsRepository;
        }

        /// <summary>
        /// No precondition check, and nothing is caught, so exceptions from Delete reach the
        /// caller.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _resourceCalculationSheetCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
