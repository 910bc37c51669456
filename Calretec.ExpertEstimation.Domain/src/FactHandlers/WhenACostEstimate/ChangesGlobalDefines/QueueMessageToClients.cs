/*
 * Collapses global-define change facts into at most one client message per handler instance. The
 * first fact queues a message for its project along with the handler's parent-id set. That fact
 * and every later one add their parent id to the same set.
 */
using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.Domain.Facts.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.CostEstimate;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenACostEstimate.ChangesGlobalDefines;

public sealed class QueueMessageToClients : EventHandlerBase, IHandle<CostEstimateGlobalDefinesChanged>
{
    private bool _messageQueued;
    private readonly HashSet<Guid> _parentIds = new();

    public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
    {
    }

    public void Handle(CostEstimateGlobalDefinesChanged fact)
    {
        // Only the first fact queues the message, so later facts with another project id do not
        // queue one of their own.
        if (!_messageQueued)
        {
            var message = new CostEstimateGlobalDefinesUpdatedMessage(fact.ProjectId, _parentIds);
            UnitOfWork.QueueMessage(message);

            _messageQueued = true;
        }

        // The add runs after queuing, and the HashSet drops duplicate parent ids.
        _parentIds.Add(fact.ParentId);
    }
}
