/*
 * Declares saving server policies from a ServerPoliciesSaveRequest. It returns a bool and passes a
 * message back through an out string.
 */
using Calretec.ExpertEstimation.Dtos.ServerPolicies;

namespace Calretec.ExpertEstimation.Domain.Services
{
    public interface IServerPoliciesConfigurationUpdateDomainService
    {
        bool UpdateServerPolicyConfiguration(ServerPoliciesSaveRequest serverPoliciesSaveRequest, out string responseMessage);
    }
}
