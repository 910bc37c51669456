/*
 * Runs resource policy validation for one project and returns nothing.
 */
using System;

namespace Calretec.ExpertEstimation.Domain.Services.PolicyValidation
{
    public interface IResourcePolicyValidationDomainService
    {
        void ValidateResources(Guid projectId);
    }
}
