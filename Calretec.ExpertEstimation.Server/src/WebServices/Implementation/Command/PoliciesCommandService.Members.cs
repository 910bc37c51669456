/*
 * Gives PoliciesCommandService a readonly field for the server-policies configuration update
 * domain service, which only a constructor can assign.
 */
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Command
{
    partial class PoliciesCommandService
    {
        private readonly IServerPoliciesConfigurationUpdateDomainService _serverPoliciesConfigurationUpdateDomainService;
    }
}
