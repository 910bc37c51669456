/*
 * Carries a node's security configuration when the node's inheritance setting changes. The
 * property is get-only and is set once by the constructor.
 */
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Facts.SecurityConfiguration
{
    public class NodeInheritanceChangedFact : IFact
    {
        public NodeInheritanceChangedFact(INodeSecurityConfiguration configuration)
        {
            Configuration = configuration;
        }

        public INodeSecurityConfiguration Configuration { get; }
    }
}
