/*
 * After project policies are removed, asks the resource policy validation service to validate the
 * project's resources.
 */
using Calretec.ExpertEstimation.Domain.Facts.ProjectPolicies;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.PolicyValidation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenProjectPolicies.GetRemoved
{
    public class ValidateResourcePolicies : EventHandlerBase, IHandle<ProjectPoliciesRemoved>
    {

        private readonly IResourcePolicyValidationDomainService _resourcePolicyValidationDomainService;

        public ValidateResourcePolicies(IUnitOfWork unitOfWork, IResourcePolicyValidationDomainService resourcePolicyValidationDomainService) : base(unitOfWork)
        {
            _resourcePolicyValidationDomainService = resourcePolicyValidationDomainService;
        }

        public void Handle(ProjectPoliciesRemoved fact)
        {
            // Validation covers the whole project. The removed policy ids in the fact are not used
            // here.
            _resourcePolicyValidationDomainService.ValidateResources(fact.ProjectId);
        }
    }
}
