/*
 * On ProjectBeingCreated, adds a new Metrics aggregate for the project id to the metric repository
 * within the handler's unit of work; Handle forwards the id to the public Create.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MetricsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(Metrics))]
    public class CreateTheMetrics : EventHandlerBase,
        ICreateAnAggregate,
        IHandle<ProjectBeingCreated>
    {
        private readonly IMetricRepository _metricRepository;

        public CreateTheMetrics(IUnitOfWork unitOfWork, IMetricRepository metricRepository) : base(unitOfWork)
        {
            _metricRepository = metricRepository;
        }

        public void Create(Guid projectId)
        {
            // Nothing checks for existing Metrics, so each call adds another for the id.
            _metricRepository.Add(new Metrics(projectId), UnitOfWork);
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }
    }
}
