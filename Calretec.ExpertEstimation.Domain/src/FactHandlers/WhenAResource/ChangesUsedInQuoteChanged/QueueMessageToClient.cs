/*
 * Batches quote-usage changes of resources into one ResourceUsedInQuoteUpdatedMessage, mapping
 * each resource id to its current quote comparison id.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesUsedInQuoteChanged
{
	public class QueueMessageToClient : EventHandlerBase, IHandle<ResourceUsedInQuoteChanged>
	{
		private bool _messageQueued;
		private Dictionary<Guid, Guid?> _resourceQuotationIds;

		public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
		{
		}

		public void Handle(ResourceUsedInQuoteChanged fact)
		{
			if (!_messageQueued)
			{
				// The dictionary is created only when the first fact arrives and is passed to the
				// queued message; later facts add to it instead of queuing again.
				_resourceQuotationIds = new Dictionary<Guid, Guid?>();
				
				UnitOfWork.QueueMessage(new ResourceUsedInQuoteUpdatedMessage(fact.ProjectId, _resourceQuotationIds));

				_messageQueued = true;
			}

			// A null value records a resource that now has no quote comparison id.
			_resourceQuotationIds[fact.Resource.Id] = fact.Resource.QuoteComparisonId;
		}
	}
}
