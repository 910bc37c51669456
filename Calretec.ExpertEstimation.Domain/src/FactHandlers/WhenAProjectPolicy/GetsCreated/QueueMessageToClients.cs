/*
 * Announces a newly created project policy to clients. It reads the project's policies, finds the
 * first one whose definition id matches the fact, and queues a message with a DTO that holds only
 * that policy's definition id and name.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies;
using Calretec.ExpertEstimation.WebServices.Messages.ProjectPolicies;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectPolicy.GetsCreated
{
    public class QueueMessageToClients : EventHandlerBase, IHandle<ProjectPolicyCreated>
    {
        private readonly IProjectPoliciesRepository _projectPoliciesRepository;

        public QueueMessageToClients(IUnitOfWork unitOfWork, IProjectPoliciesRepository projectPoliciesRepository) : base(unitOfWork)
        {
            _projectPoliciesRepository = projectPoliciesRepository;
        }

        public void Handle(ProjectPolicyCreated fact)
        {
            var projectPolicies = _projectPoliciesRepository.GetForRead(fact.ProjectId);

            var projectPolicy = projectPolicies.Policies.FirstOrDefault(p => p.PolicyDefinitionId == fact.PolicyDefinitionId);

            // When no stored policy has that definition id, nothing is queued and the fact is
            // dropped without any error.
            if (projectPolicy is null)
            {
                return;
            }

            UnitOfWork.QueueMessage(new ProjectPolicyCreatedMessage(fact.ProjectId, new ProjectPolicyDto
            {
                PolicyDefinitionId = projectPolicy.PolicyDefinitionId,
                PolicyName = projectPolicy.PolicyName
            }));
        }
    }
}
