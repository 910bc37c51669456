/*
 * Validation request built on DataValidationRequestBase that adds no members and sets
 * MustBeHandled to false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectSummary
{
    public class ValidateResourceCategoryMarginsClientRequest : DataValidationRequestBase
    {
        public ValidateResourceCategoryMarginsClientRequest(Guid scopeId) : base(scopeId)
        {
            MustBeHandled = false;
        }
    }
}
