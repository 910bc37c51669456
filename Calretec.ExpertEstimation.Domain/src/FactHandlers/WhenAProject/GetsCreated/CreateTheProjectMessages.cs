/*
 * On project creation, adds a ProjectMessages aggregate for that project through the project
 * messages repository. It uses the unit of work held by EventHandlerBase.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectMessagesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    /// <summary>
    /// Names ProjectMessages as the aggregate this creator makes; Create below builds exactly that
    /// type.
    /// </summary>
    [AggregateCreator(typeof(ProjectMessages))]
    public class CreateTheProjectMessages : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IProjectMessagesRepository _projectMessagesRepository;

        public CreateTheProjectMessages(IUnitOfWork unitOfWork, IProjectMessagesRepository projectMessagesRepository) : base(unitOfWork)
        {
            _projectMessagesRepository = projectMessagesRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            // Handle calls this once per fact, so one ProjectCreated fact leads to one Add call.
            _projectMessagesRepository.Add(new ProjectMessages(projectId), UnitOfWork);
        }
    }
}
