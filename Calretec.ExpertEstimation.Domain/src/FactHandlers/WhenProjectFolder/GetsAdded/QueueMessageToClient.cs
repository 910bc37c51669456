/*
 * Gathers every folder created during one unit of work into a single client message. The first
 * fact that carries a folder queues a message whose CreatedFolders is this handler's own list.
 * Each later fact only adds a DTO to that list. This depends on one handler instance serving the
 * whole unit of work.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectFolder.GetsAdded
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<ProjectFolderCreated>
    {
        private readonly IProjectFolderDtoDomainService _projectFolderDtoDomainService;
        private readonly IProjectFoldersRepository _projectFoldersRepository;
        /// <summary>
        /// Set once the message is queued, so each handler instance queues at most one message.
        /// </summary>
        private bool _messageQueued;

        private readonly List<ProjectFolderDto>
            _createdProjectFolders = new();

        public QueueMessageToClient(IUnitOfWork unitOfWork,
            IProjectFolderDtoDomainService projectFolderDtoDomainService,
            IProjectFoldersRepository projectFoldersRepository) : base(unitOfWork)
        {
            _projectFolderDtoDomainService = projectFolderDtoDomainService;
            _projectFoldersRepository = projectFoldersRepository;
        }

        public void Handle(ProjectFolderCreated fact)
        {
            // A fact without a folder is ignored and queues nothing. If every fact lacks a folder,
            // no message is queued at all.
            if (fact.Folder == null)
            {
                return;
            }

            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new ProjectFoldersCreatedMessage
                {
                    CreatedFolders = _createdProjectFolders
                });
                _messageQueued = true;
            }

            // The DTO is added after the message is queued. It goes into the same list instance
            // that was given to the message as CreatedFolders, so the first folder and every later
            // one end up there.
            _createdProjectFolders.Add(_projectFolderDtoDomainService.ToDto(fact.Folder));
        }
    }
}
