using System.Linq;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies.Query;
using Calretec.ExpertEstimation.Dtos.ServerPolicies.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    partial class PoliciesQueryService
    {
        private readonly IServerPoliciesConfigurationDomainService _serverPoliciesConfigurationDomainService;
    }
}
