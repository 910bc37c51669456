/*
 * Collects the unit-per-unit whose multiplier changed into a dictionary by resource id. One
 * multiplier-changed message per handler instance carries that dictionary.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Dtos;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesResourceUnitPerUnitMultiplier;

public class QueueMessageToClients : EventHandlerBase,
                                     IHandle<ResourceUnitPerUnitMultiplierChanged>
{
	private readonly IResourceUnitPerUnitDtoDomainService _unitPerUnitDtoDomainService;
	private bool _messageQueued;
	private readonly Dictionary<Guid, UnitPerUnitDto> _unitPerUnitByResourceId = new();

	public QueueMessageToClients(IUnitOfWork unitOfWork, IResourceUnitPerUnitDtoDomainService unitPerUnitDtoDomainService) : base(unitOfWork)
	{
		_unitPerUnitDtoDomainService = unitPerUnitDtoDomainService;
	}

	public void Handle(ResourceUnitPerUnitMultiplierChanged fact)
	{
		var unitPerUnitDto = _unitPerUnitDtoDomainService.ToDto(fact.ResourceUnitPerUnit);

		if (! _messageQueued)
		{
			// The message is given the dictionary while it is still empty. This first fact's entry
			// is written at the end of the method, into that same instance.
			UnitOfWork.QueueMessage(new ResourceUnitPerUnitMultiplierChangedMessage(fact.ProjectId) { UnitPerUnitByResourceId = _unitPerUnitByResourceId });
			_messageQueued = true;
		}

		// Facts for unit-per-units X and then Y of one resource leave only Y's DTO under that
		// resource id, because each later fact overwrites the key.
		_unitPerUnitByResourceId[fact.Resource.Id] = unitPerUnitDto;
	}
}
