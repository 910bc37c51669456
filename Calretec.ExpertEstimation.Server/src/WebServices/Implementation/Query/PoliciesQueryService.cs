/*
 * Answers server-wide policy queries: the policy definitions from the server configuration and the
 * current server policy configuration. Neither method reads a project or the request. Each returns
 * what its domain service gives, with the definitions enumerated into a list.
 */
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services;
using Calretec.ExpertEstimation.Dtos.ProjectPolicies.Query;
using Calretec.ExpertEstimation.Dtos.ServerPolicies.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Server.WebServices.Implementation.Query
{
    public partial class PoliciesQueryService : IPoliciesQueryService
    {
        private readonly IServerConfigurationDomainService _serverConfigurationDomainService;

        /// <summary>
        /// Takes one domain service for policy definitions and another for the policy
        /// configuration; each query uses only its own service.
        /// </summary>
        public PoliciesQueryService(IServerConfigurationDomainService serverConfigurationDomainService, IServerPoliciesConfigurationDomainService serverPoliciesConfigurationDomainService)
        {
            _serverConfigurationDomainService = serverConfigurationDomainService;
            _serverPoliciesConfigurationDomainService = serverPoliciesConfigurationDomainService;
        }

        public GetServerPolicyDefinitionsResponse GetServerPolicyDefinitions(GetServerPolicyDefinitionsRequest request)
        {
            return new GetServerPolicyDefinitionsResponse
            {
                PolicyDefinitions = _serverConfigurationDomainService.GetServerPolicyDefinitions().ToList()
            };
        }

        public GetServerPolicyConfigurationResponse GetServerPolicyConfiguration(GetServerPolicyConfigurationRequest request)
        {
            return new GetServerPolicyConfigurationResponse
            {
                ServerPoliciesConfiguration = _serverPoliciesConfigurationDomainService.GetServerPolicyConfiguration()
            };
        }
    }
}
