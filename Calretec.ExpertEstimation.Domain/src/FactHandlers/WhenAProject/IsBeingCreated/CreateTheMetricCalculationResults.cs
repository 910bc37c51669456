/*
 * Adds a MetricCalculationResults aggregate for a project being created to its repository under
 * the unit of work held by the base class. Create does the work, and Handle simply forwards the
 * fact's ProjectId, so the aggregate can also be created from an id alone.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(MetricCalculationResults))]
    public class CreateTheMetricCalculationResults : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;

        public CreateTheMetricCalculationResults(IUnitOfWork unitOfWork,
            IMetricCalculationResultsRepository metricCalculationResultsRepository) : base(unitOfWork)
        {
            _metricCalculationResultsRepository = metricCalculationResultsRepository;
        }

        public void Create(Guid projectId)
        {
            // Create performs no existence check; each call adds one more results aggregate for
            // the id.
            _metricCalculationResultsRepository.Add(new MetricCalculationResults(projectId), UnitOfWork);
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }
    }
}
