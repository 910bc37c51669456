/*
 * Gives each newly created project an attachments aggregate. Handle reads the id of the created
 * project, and Create builds ProjectAttachments from it and adds it through the attachment
 * repository with the unit of work.
 */
using System;
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.GetsCreated
{
    [AggregateCreator(typeof(ProjectAttachments))]
    public class CreateTheProjectAttachments : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectCreated>
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;

        public CreateTheProjectAttachments(IUnitOfWork unitOfWork, IProjectAttachmentRepository projectAttachmentRepository) : base(unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
        }

        public void Handle(ProjectCreated fact)
        {
            Create(fact.Project.Id);
        }

        public void Create(Guid projectId)
        {
            // Nothing beyond the project id is supplied, so the aggregate's initial content comes
            // from the ProjectAttachments constructor.
            _projectAttachmentRepository.Add(new ProjectAttachments(projectId), UnitOfWork);
        }
    }
}
