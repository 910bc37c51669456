/*
 * After an item state change, gathers five read-only flags for each affected direct cost schedule
 * item into one client message for each handler instance. On the first fact the message is queued
 * holding all five empty dictionaries. Every fact then writes all five flags for its item.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemState
{
	public class QueueReadOnlyPropertiesChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemItemStateChanged>
	{
		/// <summary>
		/// Set once the message is queued, so later facts only add entries.
		/// </summary>
		private bool _messageQueued;
		private readonly Dictionary<Guid, bool> _quantityReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _estimatedQuantityReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _durationReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _estimatedFieldsReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _formulaReadOnlysById = new Dictionary<Guid, bool>();

		public QueueReadOnlyPropertiesChangedMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemItemStateChanged fact)
		{
			if (!_messageQueued)
			{
				// All five dictionaries are attached together, so the message carries every
				// read-only flag kind.
				UnitOfWork.QueueMessage(new DirectCostScheduleItemReadOnlyPropertiesChangedMessage(fact.ProjectId)
				{
					QuantityReadOnlysById = _quantityReadOnlysById,
					EstimatedQuantityReadOnlysById = _estimatedQuantityReadOnlysById,
					DurationReadOnlysById = _durationReadOnlysById,
					EstimatedFieldsReadOnlysById = _estimatedFieldsReadOnlysById,
					FormulaReadOnlysById = _formulaReadOnlysById
				});
				_messageQueued = true;
			}

			// All five writes use the same item id on every call, so the dictionaries always share
			// one key set. A repeated item overwrites all five entries with its current flags.
			_quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
			_estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
			_durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
			_estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
			_formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
		}
	}
}
