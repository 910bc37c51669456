/*
 * Gives a new project its ProjectMessages aggregate: Handle takes ProjectId from the
 * ProjectBeingCreated fact, and Create builds the aggregate and adds it through the messages
 * repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectMessagesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ProjectMessages))]
    public class CreateTheProjectMessages : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IProjectMessagesRepository _projectMessagesRepository;

        /// <summary>
        /// Passes the unit of work up to EventHandlerBase, which exposes it as UnitOfWork for
        /// Create, and keeps only the repository in this class.
        /// </summary>
        public CreateTheProjectMessages(
            IUnitOfWork unitOfWork,
            IProjectMessagesRepository projectMessagesRepository
        ) : base(unitOfWork)
        {
            _projectMessagesRepository = projectMessagesRepository;
        }

        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        /// <summary>
        /// Can also be reached directly through ICreateAnAggregate; whoever calls it, the aggregate
        /// is built from the given project id alone.
        /// </summary>
        public void Create(Guid projectId)
        {
            _projectMessagesRepository.Add(new ProjectMessages(projectId), UnitOfWork);
        }
    }
}
