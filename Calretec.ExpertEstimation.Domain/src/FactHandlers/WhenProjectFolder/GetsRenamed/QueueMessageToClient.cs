/*
 * Collects every folder update in one unit of work into a single ProjectFoldersUpdatedMessage. The
 * first fact that carries a folder queues the message with this handler's list as UpdatedFolders.
 * Every such fact, the first included, then adds its folder DTO to that list. This depends on one
 * handler instance handling all the unit of work's updates.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Project;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.ProjectManagement;
using Calretec.ExpertEstimation.WebServices.Messages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectFolder.GetsRenamed
{
    public class QueueMessageToClient : EventHandlerBase, IHandle<ProjectFolderUpdated>
    {
        private readonly IProjectFolderDtoDomainService _projectFolderDtoDomainService;
        private readonly IProjectFoldersRepository _projectFoldersRepository;
        /// <summary>
        /// Set once the message is queued, so each handler instance queues at most one message.
        /// </summary>
        private bool _messageQueued;

        private readonly List<ProjectFolderDto>
            _updatedProjectFolders = new();

        public QueueMessageToClient(IUnitOfWork unitOfWork,
            IProjectFolderDtoDomainService projectFolderDtoDomainService,
            IProjectFoldersRepository projectFoldersRepository) : base(unitOfWork)
        {
            _projectFolderDtoDomainService = projectFolderDtoDomainService;
            _projectFoldersRepository = projectFoldersRepository;
        }

        public void Handle(ProjectFolderUpdated fact)
        {
            // A fact without a folder adds nothing and queues nothing. If no fact carries a
            // folder, no message is queued at all.
            if (fact.Folder == null)
            {
                return;
            }

            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(new ProjectFoldersUpdatedMessage
                {
                    UpdatedFolders = _updatedProjectFolders
                });
                _messageQueued = true;
            }

            // The DTO is added after the message is queued. It goes into the list instance that
            // was given to the message as UpdatedFolders, so every updated folder reaches that
            // list.
            _updatedProjectFolders.Add(_projectFolderDtoDomainService.ToDto(fact.Folder));
        }
    }
}
