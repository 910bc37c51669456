/*
 * Adds a MarginResults aggregate for each ProjectBeingCreated fact it handles, keyed by the fact's
 * ProjectId, going through Create and the margin results repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.MarginResultsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    /// <summary>
    /// The attribute names MarginResults, which is the type Create instantiates, although the class
    /// name says ProjectMarginResults.
    /// </summary>
    [AggregateCreator(typeof(MarginResults))]
    public class CreateTheProjectMarginResults : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IMarginResultsRepository _marginResultsRepository;

        public CreateTheProjectMarginResults(
            IUnitOfWork unitOfWork,
            IMarginResultsRepository marginResultsRepository
        ) : base(unitOfWork)
        {
            _marginResultsRepository = marginResultsRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            // Add gets the new aggregate together with the UnitOfWork held by the base class.
            _marginResultsRepository.Add(new MarginResults(projectId), UnitOfWork);
        }
    }
}
