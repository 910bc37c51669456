/*
 * Reports unit-per-unit changes to clients as one message per handler instance, keyed by resource
 * id. Each fact's items are first converted to DTOs. The first fact then queues a
 * ResourceUnitPerUnitChangedMessage with its project id and the handler's dictionary. After that,
 * the fact's DTOs are stored under its resource id. Entries from later facts reach clients only
 * through that same dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Messages.Resource.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.AddsOrUpdatesUnitPerUnits
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<BaseResourceUnitPerUnitsChanged>
    {
        /// <summary>
        /// Set after the first message is queued and never reset, so later facts only update the
        /// dictionary.
        /// </summary>
        private bool _messageQueued;
        private readonly Dictionary<Guid, UnitsPerUnitsDto> _unitPerUnitByResourceId = new Dictionary<Guid, UnitsPerUnitsDto>();
        private readonly IResourceUnitPerUnitDtoDomainService _unitPerUnitDtoDomainService;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceUnitPerUnitDtoDomainService unitPerUnitDtoDomainService) : base(unitOfWork)
        {
            _unitPerUnitDtoDomainService = unitPerUnitDtoDomainService;
        }

        public void Handle(BaseResourceUnitPerUnitsChanged fact)
        {
            // Conversion runs before the queuing check, so if ToDto throws on the first fact, no
            // message has been queued yet.
            var unitsPerUnitsDtos = fact.UnitPerUnits.Select(item => _unitPerUnitDtoDomainService.ToDto(item)).ToArray();

            if (!_messageQueued)
            {
                var msg = new ResourceUnitPerUnitChangedMessage(fact.ProjectId)
                {
                    UnitPerUnitByResourceId = _unitPerUnitByResourceId
                };
                UnitOfWork.QueueMessage(msg);
                _messageQueued = true;
            }

            // The indexer replaces any earlier entry for the same resource: facts for resource A,
            // then B, then A again leave two keys, with A holding the last set.
            _unitPerUnitByResourceId[fact.BaseResource.Id] = new UnitsPerUnitsDto(unitsPerUnitsDtos);
        }
    }
}
