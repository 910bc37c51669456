/*
 * Queues one client message per handler instance that reports how many project messages the
 * project has at each message level. The first fact queues a ProjectMessagesChangedMessage built
 * around the shared count dictionary. Every fact, the first included, then clears and refills that
 * dictionary from the query service, so the dictionary ends up holding the counts from the last
 * fact handled.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ProjectMessages;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.ProjectMessageTypes;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectMessages;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectMessages.GetsChanged
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectMessagesChanged>
    {
        private readonly IProjectMessagesQueryDomainService _projectMessagesQueryDomainService;

        private bool _messageQueued;

        private readonly Dictionary<ProjectMessageLevel, int>
            _projectMessageCountByLevel = new();

        public QueueMessageToClients(IUnitOfWork unitOfWork,
            IProjectMessagesQueryDomainService projectMessagesQueryDomainService) : base(unitOfWork)
        {
            _projectMessagesQueryDomainService = projectMessagesQueryDomainService;
        }

        public void Handle(ProjectMessagesChanged fact)
        {
            // The project id in the message is fixed from the first fact handled.
            if (!_messageQueued)
            {
                UnitOfWork.QueueMessage(
                    new ProjectMessagesChangedMessage(fact.ProjectId, _projectMessageCountByLevel));
                _messageQueued = true;
            }

            // The dictionary is cleared rather than replaced because the queued message was handed
            // this instance. Levels with no messages get no entry. For example, two messages at
            // one level and one at another give two entries, with counts 2 and 1.
            _projectMessageCountByLevel.Clear();

            var projectMessagesByLevel = 
                _projectMessagesQueryDomainService.GetProjectMessageDtos(fact.ProjectId)
                .ProjectMessages
                .GroupBy(s => s.Level)
                .ToDictionaryWithCapacity(s => s.Key, s => s.Count());

            _projectMessageCountByLevel.AddRange(projectMessagesByLevel);
        }
    }
}
