/*
 * Sends clients the Excel cell identifier that each resource's sell rate is linked to, keyed by
 * resource id. One message is queued per handler instance.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.ProjectAttachments;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesSellRateNameCellLinks;

public class QueueMessageToClient : 
	EventHandlerBase,
	IHandle<ResourceSellRateLinkedToNamedCellChanged>
{
	private bool _messageQueued;
	/// <summary>
	/// Not created at construction: it stays null until the first fact, which builds it already
	/// holding that fact's entry and then queues the message.
	/// </summary>
	private Dictionary<Guid, ExcelCellIdentifier> _resourceExcelCellIdentifiers;

	public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceSellRateLinkedToNamedCellChanged fact)
	{
		if (!_messageQueued)
		{
			// The first fact's entry goes in through the initializer, so the else branch only runs
			// for later facts. A repeated resource id there overwrites the earlier identifier.
			_resourceExcelCellIdentifiers = new Dictionary<Guid, ExcelCellIdentifier>
			                                {
				                                { fact.Resource.Id, fact.Resource.SellRateExcelCellIdentifier }
			                                };
			UnitOfWork.QueueMessage(new ResourceSellRateLinkedToNamedCellChangedMessage(fact.ProjectId, _resourceExcelCellIdentifiers));
			_messageQueued = true;
		}
		else
		{
			// Later facts add to the dictionary already held by the queued message.
			_resourceExcelCellIdentifiers[fact.Resource.Id] = fact.Resource.SellRateExcelCellIdentifier;
		}
	}
}
