/*
 * Gives a newly created project its ProjectAttachments aggregate: the ProjectBeingCreated fact
 * reaches Handle, and Create builds the aggregate from the project id and adds it through the
 * attachment repository.
 */
using Calretec.ExpertEstimation.Domain.Attributes;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAttachmentsAggregate;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using System;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProject.IsBeingCreated
{
    [AggregateCreator(typeof(ProjectAttachments))]
    public class CreateTheProjectAttachments : EventHandlerBase, ICreateAnAggregate, IHandle<ProjectBeingCreated>
    {
        private readonly IProjectAttachmentRepository _projectAttachmentRepository;

        public CreateTheProjectAttachments(
            IUnitOfWork unitOfWork,
            IProjectAttachmentRepository projectAttachmentRepository
        ) : base(unitOfWork)
        {
            _projectAttachmentRepository = projectAttachmentRepository;
        }

        /// <summary>
        /// Handle only delegates, and all the work is in Create, so the outcome is the same whether
        /// the fact or a direct ICreateAnAggregate call triggers it.
        /// </summary>
        public void Handle(ProjectBeingCreated fact)
        {
            Create(fact.ProjectId);
        }

        public void Create(Guid projectId)
        {
            _projectAttachmentRepository.Add(new ProjectAttachments(projectId), UnitOfWork);
        }
    }
}
