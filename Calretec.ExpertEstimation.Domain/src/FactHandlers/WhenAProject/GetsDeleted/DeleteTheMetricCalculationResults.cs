/*
 * Deletes a project's metric calculation results in response to ProjectDeleted, passing the fact's
 * ProjectId and the unit of work held by EventHandlerBase to the metric calculation results
 * repository.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheMetricCalculationResults : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;

        public DeleteTheMetricCalculationResults(IUnitOfWork unitOfWork, IMetricCalculationResultsRepository metricCalculationResultsRepository)
            : base(unitOfWork)
        {
            _metricCalculationResultsRepository = metricCalculationResultsRepository;
        }

        /// <summary>
        /// No lookup precedes the delete, so the call is made whether or not results exist for the
        /// project.
        /// </summary>
        public void Handle(ProjectDeleted fact) => _metricCalculationResultsRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
