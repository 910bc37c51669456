/*
 * After an item type change, gathers five read-only flags for each affected direct cost schedule
 * item into one client message for each handler instance. The first fact queues the message with
 * all five empty dictionaries. Each fact then fills all five flags for its item.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostSchedule.Direct;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesItemType
{
	public class QueueReadOnlyPropertiesChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemItemTypeChanged>
	{
		/// <summary>
		/// Keeps the message to one for each handler instance, however many items change type.
		/// </summary>
		private bool _messageQueued;
		private readonly Dictionary<Guid, bool> _quantityReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _estimatedQuantityReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _durationReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _estimatedFieldsReadOnlysById = new Dictionary<Guid, bool>();
		private readonly Dictionary<Guid, bool> _formulaReadOnlysById = new Dictionary<Guid, bool>();

		public QueueReadOnlyPropertiesChangedMessageToClients(IUnitOfWork unitOfWork)
			: base(unitOfWork)
		{ }

		public void Handle(DirectCostScheduleItemItemTypeChanged fact)
		{
			if (!_messageQueued)
			{
				// The five dictionaries are attached before any entry exists and are filled by the
				// writes below.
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

			// Each call writes all five flags under the same id, so the dictionaries stay in step.
			// For a repeated item, the latest flag values replace the earlier ones.
			_quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
			_estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
			_durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
			_estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
			_formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
		}
	}
}
