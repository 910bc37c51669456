/*
 * Gives each project being created its SpreadResults aggregate: Handle takes ProjectId from the
 * ProjectBeingCreated fact, and Create builds SpreadResults and adds it through the spread results
 * repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.SpreadResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(SpreadResults))]
    public class CreateTheSpreadResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly ISpreadResultsRepository _spreadResultsRepository;

        public CreateTheSpreadResults(
            IUnitOfWork unitOfWork,
            ISpreadResultsRepository spreadResultsRepository
        ) : base(unitOfWork)
        {
            _spreadResultsRepository = spreadResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Public through ICreateAnAggregate, so a caller without a fact can create the aggregate
        /// for a known project id.
        /// </summary>
        public void Create(Guid projectId)
        {
            _spreadResultsRepository.Add(new SpreadResults(projectId), UnitOfWork);
        }
    }

}
