/*
 * Collects the units-per-unit added to base resources and queues one client message for them per
 * handler instance. The first fact whose unit is found queues a ResourceUnitPerUnitAddedMessage
 * holding the shared dictionary. That fact and every later one then write a DTO from the domain
 * service into the dictionary, keyed by resource id.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.AddsUnitPerUnit
{
    public class QueueMessageToClients: EventHandlerBase, IHandle<BaseResourceUnitPerUnitAdded>, IHandleFacts
    {
        private readonly IResourceUnitPerUnitDtoDomainService _unitPerUnitDtoDomainService;
        private bool _messageQueued;
        private readonly Dictionary<Guid, UnitPerUnitDto> _unitPerUnitByResourceId= new Dictionary<Guid, UnitPerUnitDto>();

        public QueueMessageToClients(IUnitOfWork unitOfWork,  IResourceUnitPerUnitDtoDomainService unitPerUnitDtoDomainService ) : base(unitOfWork)
        {
            _unitPerUnitDtoDomainService = unitPerUnitDtoDomainService;
        }

        public void Handle(BaseResourceUnitPerUnitAdded fact)
        {
            // If the fact's unit id is not among the resource's UnitsPerUnit, the fact is dropped
            // before anything is queued. A handler that only sees such facts queues no message.
            var unitPerUnit = fact.BaseResource.UnitsPerUnit.FirstOrDefault(u => u.Id == fact.UnitId);
            if( unitPerUnit == null )
            {
                return;
            }

            if( !_messageQueued )
            {
                UnitOfWork.QueueMessage(new ResourceUnitPerUnitAddedMessage(fact.ProjectId)
                {
                    UnitPerUnitByResourceId = _unitPerUnitByResourceId,
                });
                _messageQueued = true;
            }
            // Indexer assignment overwrites. If two units are added to the same resource, the
            // second DTO replaces the first, so only the last one per resource id is kept.
            _unitPerUnitByResourceId[fact.BaseResource.Id] = _unitPerUnitDtoDomainService.ToDto(unitPerUnit);
        }
    }
}
