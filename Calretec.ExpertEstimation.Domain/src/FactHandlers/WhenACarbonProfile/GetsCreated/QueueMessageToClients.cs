/*
 * Queues one client message listing the carbon profiles added while this handler instance lives.
 * The first fact queues a message built with the _added list. Later facts only append to _added
 * and queue nothing new.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CarbonProfiles;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Dtos.CarbonProfiles;
using Calretec.ExpertEstimation.WebServices.Messages.CarbonProfiles;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACarbonProfile.GetsCreated;

public sealed class QueueMessageToClients : EventHandlerBase, IHandle<CarbonProfilesAdded>
{
    private bool _messageQueued;
    private readonly List<CarbonProfileDto> _added = new();
    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(CarbonProfilesAdded fact)
    {
        var profile = CarbonProfileDto.Create(fact.CarbonProfile);
        // The profile is appended before the queued check, so profiles from later facts also land
        // in the list that was handed to the first message.
        _added.Add(profile);

        if (_messageQueued)
        {
            return;
        }

        _messageQueued = true;
        UnitOfWork.QueueMessage(new CarbonProfilesAddedMessage(fact.ProjectId, _added));
    }
}
