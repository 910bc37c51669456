/*
 * Passes each policy-removal fact to clients as one queued message, carrying the project id and
 * the fact's removed policy ids as they are.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectPolicies;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectPolicies.GetRemoved
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectPoliciesRemoved>
    {
        public QueueMessageToClients(IUnitOfWork unitOfWork) : base(unitOfWork)
        {
        }

        public void Handle(ProjectPoliciesRemoved fact)
        {
            UnitOfWork.QueueMessage(
                new ProjectPoliciesRemovedMessage(fact.ProjectId, fact.RemovedPolicyIds));
        }
    }
}
