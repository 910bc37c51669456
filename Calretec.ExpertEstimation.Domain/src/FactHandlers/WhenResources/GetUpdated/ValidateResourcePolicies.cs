/*
 * On each ResourcesUpdated fact, this passes the fact's project id to the resource policy
 * validation domain service, which does the validation itself.
 */
using Calretec.ExpertEstimation.Domain.Facts.Resources;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Services.PolicyValidation;

namespace Calretec.ExpertEstimation.Domain.FactHandlers.WhenResources.GetUpdated
{
    public class ValidateResourcePolicies : EventHandlerBase, IHandle<ResourcesUpdated>
    {
        private readonly IResourcePolicyValidationDomainService
            _resourcePolicyValidationDomainService;

        public ValidateResourcePolicies(
            IUnitOfWork unitOfWork,
            IResourcePolicyValidationDomainService resourcePolicyValidationDomainService ) : base( unitOfWork )
        {
            _resourcePolicyValidationDomainService = resourcePolicyValidationDomainService;
        }

        public void Handle(ResourcesUpdated fact)
        {
            // Validation is requested for the whole project. The list of updated resources in the
            // fact is not passed on.
            _resourcePolicyValidationDomainService.ValidateResources(fact.ProjectId);
        }
    }
}
