/*
 * Responds to a project's creation by adding a metric calculation results aggregate for it through
 * the matching repository. Create is declared before Handle, but Handle only forwards the project
 * id to it, so the declaration order has no effect.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MetricCalculationResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(MetricCalculationResults))]
    public class CreateTheMetricCalculationResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IMetricCalculationResultsRepository _metricCalculationResultsRepository;

        public CreateTheMetricCalculationResults(IUnitOfWork unitOfWork, IMetricCalculationResultsRepository metricCalculationResultsRepository) : base(unitOfWork)
        {
            _metricCalculationResultsRepository = metricCalculationResultsRepository;
        }

        public void Create(Guid projectId)
        {
            // The unit of work from EventHandlerBase goes into Add together with the new
            // aggregate.
            _metricCalculationResultsRepository.Add(new MetricCalculationResults(projectId), UnitOfWork);
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }
    }
}
