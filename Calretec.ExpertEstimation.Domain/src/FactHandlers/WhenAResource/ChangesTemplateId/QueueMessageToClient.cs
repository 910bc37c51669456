/*
 * On the first template id change, queues two messages for the project. One carries the new
 * template id of each resource, and the other carries a value taken from a
 * TemplatesAreUsedInResources object built for that project.
 */
using System;
using Calretec.ExpertEstimation.Domain.Checks;
using Calretec.ExpertEstimation.Domain.Checks.ResourceTemplates;
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.Resource;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAResource.ChangesTemplateId;

public class QueueMessageToClient : 
	EventHandlerBase,
	IHandle<ResourceTemplateIdChanged>
{
	private bool _messageQueued;
	private Dictionary<Guid, Guid?> _resourceTemplateIds;
	/// <summary>
	/// Created once, with the first fact's project id, and reused for all later facts.
	/// </summary>
	private TemplatesAreUsedInResources _templatesAreUsed;

	public QueueMessageToClient(IUnitOfWork unitOfWork) : base(unitOfWork)
	{ }

	public void Handle(ResourceTemplateIdChanged fact)
	{
		if ( ! _messageQueued)
		{
			_resourceTemplateIds = new Dictionary<Guid, Guid?>();
			UnitOfWork.QueueMessage(new ResourceTemplateIdChangedMessage(fact.ProjectId, _resourceTemplateIds));
			_templatesAreUsed = new TemplatesAreUsedInResources(fact.ProjectId);
			UnitOfWork.QueueMessage(new ResourceTemplatesUsageMessage(fact.ProjectId, _templatesAreUsed.AreUsed));
			_messageQueued = true;
		}

		// Runs on every fact, the first included, after both messages are queued. The template id
		// entry is recorded only afterwards.
		DomainChecks.Check(_templatesAreUsed);
		_resourceTemplateIds[fact.Resource.Id] = fact.Resource.ResourceTemplateId;
	}
}
