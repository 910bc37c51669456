/*
 * Reacts to a GlobalDefinesUpdated fact by queuing one GlobalDefinesUpdatedMessage that lists the
 * added and updated defines as DTOs and the removed defines as raw ids. Added and updated ids are
 * resolved against the defines carried in the fact itself, and the DTOs are built by the global
 * defines DTO service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Entities.GlobalDefinesAggregate;
using Calretec.ExpertEstimation.Domain.Facts.GlobalDefineFacts;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Messages.GlobalDefines;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenGlobalDefines.GetsUpdated
{
    public class QueueMessageToClients
        : EventHandlerBase, IHandle<GlobalDefinesUpdated>
    {
        private readonly IGlobalDefinesDtoDomainService _globalDefinesDtoDomainService;

        public QueueMessageToClients(
            IGlobalDefinesDtoDomainService globalDefinesDtoDomainService,
            IUnitOfWork unitOfWork)
            : base(unitOfWork)
        {
            _globalDefinesDtoDomainService = globalDefinesDtoDomainService;
        }

        public void Handle(GlobalDefinesUpdated fact)
        {
            // ToDictionary throws if two defines share an Id, so the fact's define list must hold
            // unique ids.
            var definesById = fact.Defines.Items.ToDictionary(d => d.Id);
            GlobalDefineDto[] addedDefineDtos = CreateDefineDtos(fact.ProjectId, fact.AddedDefineIds, definesById);
            GlobalDefineDto[] updatedDefineDtos = CreateDefineDtos(fact.ProjectId, fact.UpdatedDefineIds, definesById);
            var updatedMessage = new GlobalDefinesUpdatedMessage(
                fact.ProjectId,
                addedDefineDtos,
                fact.RemovedDefineIds,
                updatedDefineDtos);
            UnitOfWork.QueueMessage(updatedMessage);
        }

        private GlobalDefineDto[] CreateDefineDtos(
            Guid projectId,
            Guid[] defineIds,
            Dictionary<Guid, GlobalDefine> definesById)
        {
            // When either input is null or empty the result is an empty array, not null, so the
            // message never carries a null added or updated list.
            if (defineIds.IsNullOrEmpty() || definesById.IsNullOrEmpty())
            {
                return new GlobalDefineDto[0];
            }

            // Ids with no matching define are skipped without error, and the result follows the
            // dictionary's enumeration rather than the order of defineIds.
            GlobalDefine[] addedDefines = definesById
                .Where(kvp => defineIds.Contains(kvp.Key))
                .Select(kvp => kvp.Value)
                .ToArray();
            return _globalDefinesDtoDomainService
                .CreateGlobalDefineDtos(projectId, addedDefines)
                .ToArray();
        }
    }
}
