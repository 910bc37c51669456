/*
 * Gathers each changed base resource's tax impost by resource id. They are queued in a single
 * message for the project, on the first fact that carries a base resource.
 */
using System;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesTaxImpost;

public class QueueMessageToClients : 
	EventHandlerBase,
	IHandle<BaseResourceTaxImpostChanged>
{
	private bool _messageQueued;
	/// <summary>
	/// Values are non-nullable decimals read from the base resource. A later fact for the same id
	/// overwrites the earlier value.
	/// </summary>
	private readonly Dictionary<Guid, decimal> _baseRatesByResourceId = new();

	public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(BaseResourceTaxImpostChanged fact)
	{
		if (fact.BaseResource == null) return;

		if (! _messageQueued)
		{
			UnitOfWork.QueueMessage(new BaseResourceTaxImpostUpdatedMessage(fact.ProjectId, _baseRatesByResourceId));
			_messageQueued= true;
		}

		_baseRatesByResourceId[fact.BaseResource.Id]= fact.BaseResource.TaxImpost;
	}
}
