/*
 * Server-wide fact that carries the whole units policy configuration object instead of a list of
 * individual changes. It is set once in the constructor and is get-only.
 */
using Calretec.ExpertEstimation.Domain.Entities.ServerPoliciesConfigurationAggregate;

namespace Calretec.ExpertEstimation.Domain.Facts.ServerPolicies
{
    public class ServerPolicyUnitsChangedFact : IFact
    {
        public ServerPolicyUnitsChangedFact(UnitsServerPoliciesConfiguration unitPoliciesConfiguration)
        {
            Configuration = unitPoliciesConfiguration;
        }

        public UnitsServerPoliciesConfiguration Configuration { get; }
    }
}
