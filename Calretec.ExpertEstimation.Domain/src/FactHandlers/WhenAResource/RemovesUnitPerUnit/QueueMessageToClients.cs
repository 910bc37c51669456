/*
 * Groups removed unit-per-unit ids by base resource. It queues one
 * ResourceUnitPerUnitRemovedMessage for the first fact's project, and that message is filled
 * through the dictionary handed to it.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using Calretec.ExpertEstimation.WebServices.Resource;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.RemovesUnitPerUnit
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<BaseResourceUnitPerUnitRemoved>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, RemovedUnitPerUnitDto> _unitPerUnitByResourceId = new Dictionary<Guid, RemovedUnitPerUnitDto>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}
		
		public void Handle(BaseResourceUnitPerUnitRemoved fact)
		{
			if (!_messageQueued)
			{
				UnitOfWork.QueueMessage(new ResourceUnitPerUnitRemovedMessage(fact.ProjectId)
				{
					RemovedUnitPerUnitByResourceId = _unitPerUnitByResourceId
				});

				_messageQueued = true;
			}

			// A base resource seen for the first time gets a new DTO stored under its id, and
			// later facts for it add to that same DTO. For example, facts (R1,U1), (R1,U2) and
			// (R2,U3) give R1 → U1, U2 and R2 → U3.
			if (!_unitPerUnitByResourceId.TryGetValue(fact.BaseResource.Id, out var removedUnitPerUnitDtos))
			{
				removedUnitPerUnitDtos = new RemovedUnitPerUnitDto();
				_unitPerUnitByResourceId[fact.BaseResource.Id] = removedUnitPerUnitDtos;
			}

			removedUnitPerUnitDtos.UnitPerUnitIds.Add(fact.UnitId);
		}
	}
}
