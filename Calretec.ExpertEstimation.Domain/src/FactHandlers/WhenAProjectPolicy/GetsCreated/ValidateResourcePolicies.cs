/*
 * Validates a project's resources against its policies whenever a project policy is created, by
 * passing the fact's project id to the resource policy validation domain service. The created
 * policy itself is not passed, so the check is made on the project id alone.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.PolicyValidation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenAProjectPolicy.GetsCreated
{
    public class ValidateResourcePolicies : EventHandlerBase, IHandle<ProjectPolicyCreated>
    {
        private readonly IResourcePolicyValidationDomainService _resourcePolicyValidationDomainService;

        public ValidateResourcePolicies(IUnitOfWork unitOfWork, IResourcePolicyValidationDomainService resourcePolicyValidationDomainService) : base(unitOfWork)
        {
            _resourcePolicyValidationDomainService = resourcePolicyValidationDomainService;
        }

        public void Handle(ProjectPolicyCreated fact)
        {
            _resourcePolicyValidationDomainService.ValidateResources(fact.ProjectId);
        }
    }
}
