/*
 * Queues one client message with the ids of carbon profiles deleted while this handler instance
 * lives. The first fact queues a message built with _deletedIds. Later facts only add their ids to
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CarbonProfiles;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACarbonProfile.GetsDeleted;

public sealed class QueueMessageToClients : EventHandlerBase, IHandle<CarbonProfilesDeleted>
{
    private bool _messageQueued;
    private readonly List<Guid> _deletedIds = new();

    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(CarbonProfilesDeleted fact)
    {
        var ids = fact.Profiles.Select(item => item.Id).ToArray();
        // Ids are added before the queued check, so the ids from every fact reach the list.
        _deletedIds.AddRange(ids);
        if (_messageQueued)
        {
            return;
        }

        _messageQueued = true;
        UnitOfWork.QueueMessage(new CarbonProfilesDeletedMessage(fact.ProjectId, _deletedIds));
    }
}
