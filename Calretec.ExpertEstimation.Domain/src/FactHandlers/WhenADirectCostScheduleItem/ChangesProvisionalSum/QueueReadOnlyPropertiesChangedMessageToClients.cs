/*
 * Reports the five read-only flags of each item whose provisional sum changed, in one message per
 * handler instance. The message is queued on the first fact and holds the five dictionaries
 * themselves, so flags written by this fact and later facts all reach it.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Direct;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenADirectCostScheduleItem.ChangesProvisionalSum
{
	public class QueueReadOnlyPropertiesChangedMessageToClients : EventHandlerBase, IHandle<DirectCostScheduleItemProvisionalSumChanged>
	{
		/// <summary>
		/// There is one map per flag, each keyed by item id; all five get the same keys because
		/// every fact writes to each of them.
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

		public void Handle(DirectCostScheduleItemProvisionalSumChanged fact)
		{
			// Without this guard each fact would queue another message sharing the same maps.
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

			// Later facts for the same item overwrite its earlier flags, leaving the latest state.
			_quantityReadOnlysById[fact.Item.Id] = fact.Item.IsQuantityReadOnly;
			_estimatedQuantityReadOnlysById[fact.Item.Id] = fact.Item.IsEstimatedQuantityReadOnly;
			_durationReadOnlysById[fact.Item.Id] = fact.Item.IsDurationReadOnly;
			_estimatedFieldsReadOnlysById[fact.Item.Id] = fact.Item.AreEstimateFieldsReadOnly;
			_formulaReadOnlysById[fact.Item.Id] = fact.Item.IsFormulaReadOnly;
		}
	}
}
