using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Messages.Resource.NestedCollectionDtos;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesResourceUnitPerUnit;

/// <summary>
/// Collects each changed resource's whole unit-per-unit list by resource id and sends them in
/// one message.
/// </summary>
public class QueueMessageToClients : EventHandlerBase,
                                     IHandle<ResourceUnitPerUnitChanged>
{
	private readonly IResourceUnitPerUnitDtoDomainService _unitPerUnitDtoDomainService;
	private bool _messageQueued;
	private readonly Dictionary<Guid, UnitsPerUnitsDto> _unitPerUnitByResourceId = new();

	public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceUnitPerUnitDtoDomainService unitPerUnitDtoDomainService) : base(unitOfWork)
	{
		_unitPerUnitDtoDomainService = unitPerUnitDtoDomainService;
	}

	public void Handle(ResourceUnitPerUnitChanged fact)
	{
		// The resource's whole unit-per-unit list is converted to DTOs before the queue check, so
		// that this happens for every fact.
		var unitPerUnitDtos = _unitPerUnitDtoDomainService.ToDtos(fact.Resource.UnitsPerUnit);

		if (! _messageQueued)
		{
			// Queued once, with the dictionary attached through the initializer. Later facts fill
			// the same dictionary.
			UnitOfWork.QueueMessage(new ResourceUnitPerUnitChangedMessage(fact.ProjectId) { UnitPerUnitByResourceId = _unitPerUnitByResourceId });
			_messageQueued = true;
		}

		// Each resource is wrapped as a collection holding its whole current list, which clients
		// use to replace their cached one, so a later change to the same resource resends it all.
		_unitPerUnitByResourceId[ fact.Resource.Id ] = new UnitsPerUnitsDto(unitPerUnitDtos);
	}
}
