/*
 * Removes the metrics of a deleted project by calling the metric repository's Delete with the
 * ProjectDeleted fact's ProjectId and the shared unit of work.
 */
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsDeleted
{
    public class DeleteTheMetrics : EventHandlerBase, IHandle<ProjectDeleted>, IHandleFacts
    {
        private readonly IMetricRepository _metricRepository;

        /// <summary>
        /// The unit of work goes to the base class, which exposes it as UnitOfWork for Handle.
        /// </summary>
        public DeleteTheMetrics(IUnitOfWork unitOfWork, IMetricRepository metricRepository)
            : base(unitOfWork)
        {
            _metricRepository = metricRepository;
        }

        public void Handle(ProjectDeleted fact) => _metricRepository.Delete(fact.ProjectId, UnitOfWork);
    }
}
