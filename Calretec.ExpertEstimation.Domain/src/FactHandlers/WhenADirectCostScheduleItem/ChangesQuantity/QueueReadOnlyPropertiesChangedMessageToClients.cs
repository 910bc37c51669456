/*
 * Reports the five read-only flags of each item whose quantity changed, in one message per handler
 * instance. The message is queued on the first quantity fact and holds the five dictionaries by
 * reference, so flags written then and later all reach it.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesQuantity
{
	public class QueueReadOnlyPropertiesChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemQuantityChanged>
	{
		/// <summary>
		/// Each map is keyed by item id, and every fact writes the same id into all five.
		/// </summary>
		private readonly Dictionary<Guid, bool> _quantityReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _estimatedQuantityReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _durationReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _estimatedFieldsReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _formulaReadOnlysById = new Dictionary<Guid, bool>();

		private bool _messageQueued;

		public QueueReadOnlyPropertiesChangedMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(DirectCostScheduleItemQuantityChanged fact)
		{
			// Without this guard each quantity fact would queue a further message sharing these
			// maps.
			if (!_messageQueued)
			{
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

			// A later fact for the same item overwrites its flags, so the message carries the
			// latest state.
			_quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
			_estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
			_durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
			_estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
			_formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
		}
	}
}
