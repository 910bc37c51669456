/*
 * Adds a metrics aggregate for every newly created project. The aggregate is built from the
 * project id and added through the metric repository with this handler's unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(Metrics))]
    public class CreateTheMetrics : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IMetricRepository _metricRepository;

        public CreateTheMetrics(IUnitOfWork unitOfWork, IMetricRepository metricRepository) : base(unitOfWork)
        {
            _metricRepository = metricRepository;
        }

        public void Create(Guid projectId)
        {
            _metricRepository.Add(new Metrics(projectId), UnitOfWork);
        }

        /// <summary>
        /// Takes only the id from the fact and reuses Create, the same entry that
        /// ICreateAnAggregate callers use.
        /// </summary>
        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }
    }
}
