/*
 * Gives PoliciesQueryService a readonly field for the server-policies configuration domain
 * service, which only a constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class PoliciesQueryService
    {
        private readonly IServerPoliciesConfigurationDomainService _serverPoliciesConfigurationDomainService;
    }
}
