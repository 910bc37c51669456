/*
 * Collects save point description changes into one dictionary of save point DTOs keyed by id, and
 * queues a single ProjectSavePointDescriptionsChangedMessage per handler instance. Each fact is
 * converted to a DTO and stored before the queued check, so the first fact's entry is already
 * present when the message is created.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.ProjectSavePoints;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos.ProjectSavePointDtos;
using Calretec.ExpertEstimation.Dtos.ProjectSavePoints;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectSavePoints;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectSavePoint.ChangesDescription
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectSavePointDescriptionChangedFact>
    {
        private readonly IProjectSavePointsDtoDomainService _projectSavePointsDtoDomainService;
        private bool _messageQueued;

        /// <summary>
        /// Holds the latest DTO per save point id; facts for S1, S2 and then S1 again leave two
        /// entries, with S1 mapped to the DTO from the third fact.
        /// </summary>
        private readonly Dictionary<Guid, ProjectSavePointDto> _projectSavePointsById = new Dictionary<Guid, ProjectSavePointDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork, IProjectSavePointsDtoDomainService projectSavePointsDtoDomainService) : base(unitOfWork)
        {
            _projectSavePointsDtoDomainService = projectSavePointsDtoDomainService;
        }

        public void Handle(ProjectSavePointDescriptionChangedFact fact)
        {
            var savePointDto = _projectSavePointsDtoDomainService.ToDto(fact.SavePoint);
            if (_projectSavePointsById.ContainsKey(fact.SavePoint.Id))
            {
                _projectSavePointsById[fact.SavePoint.Id] = savePointDto;
            }
            else
            {
                _projectSavePointsById.Add(fact.SavePoint.Id, savePointDto);
            }

            // Only the first fact queues a message, passing this dictionary to it; every later
            // fact just updates the dictionary.
            if (_messageQueued)
            {
                return;
            }

            var projectSavePointCreatedMessage = new ProjectSavePointDescriptionsChangedMessage(fact.ProjectId, _projectSavePointsById);
            UnitOfWork.QueueMessage(projectSavePointCreatedMessage);
            _messageQueued = true;
        }
    }
}
