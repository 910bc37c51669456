/*
 * Creates an empty TakeOffSets aggregate for a project while it is being created, reacting to
 * ProjectBeingCreated. Handle forwards the fact's project id to Create, which adds the aggregate
 * through the repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.TakeOffSetAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(TakeOffSets))]
    public class CreateTheTakeOffSets : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly ITakeOffSetRepository _takeOffSetRepository;

        public CreateTheTakeOffSets(IUnitOfWork unitOfWork, ITakeOffSetRepository takeOffSetRepository) : base(unitOfWork)
        {
            _takeOffSetRepository = takeOffSetRepository;
        }       

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Create is public through ICreateAnAggregate, so callers can create the take-off sets for
        /// a project id directly. The aggregate is added with the handler's unit of work.
        /// </summary>
        public void Create(Guid projectId)
        {
            _takeOffSetRepository.Add(new TakeOffSets(projectId), UnitOfWork);
        }
    }
}
