/*
 * Collects the new anticipated value and its type for each direct cost schedule item that changes,
 * keyed by item id, into one client message per handler instance. The message is queued on the
 * first fact while its dictionary is still empty; that fact and every later one then write into
 * the same dictionary.
 */
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Domain.FactHandlers.Base;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesAnticipatedValues
{
	public class QueueMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemAnticipatedValuesChanged>
	{
		private bool _messageQueued;
		private readonly Dictionary<Guid, CostScheduleAnticipatedValuesDto> _anticipatedValuesByItemId = new Dictionary<Guid, CostScheduleAnticipatedValuesDto>();

		public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemAnticipatedValuesChanged fact)
		{
			if (_messageQueued == false)
			{
				UnitOfWork.QueueMessage(new DirectCostScheduleAnticipatedValueChangedMessage(fact.ProjectId){AnticipatedValueByItemId = _anticipatedValuesByItemId});
				_messageQueued = true;
			}

			var anticipatedValueDto = new CostScheduleAnticipatedValuesDto
			{
				AnticipatedValue = fact.Item.AnticipatedValue,
				AnticipatedValueType = fact.Item.AnticipatedValueType,
			};
			// A second change to the same item overwrites its earlier entry, so the last values
			// win.
			_anticipatedValuesByItemId[fact.Item.Id] = anticipatedValueDto;
		}
	}
}
