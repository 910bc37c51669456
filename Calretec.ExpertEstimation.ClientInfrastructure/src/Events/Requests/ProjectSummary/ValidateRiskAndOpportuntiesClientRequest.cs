/*
 * Another DataValidationRequestBase subclass with no members of its own, whose constructor sets
 * MustBeHandled to false.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ProjectSummary
{
    public class ValidateRiskAndOpportuntiesClientRequest : DataValidationRequestBase
    {
        public ValidateRiskAndOpportuntiesClientRequest(Guid scopeId) : base(scopeId)
        {
            MustBeHandled = false;
        }
    }
}
