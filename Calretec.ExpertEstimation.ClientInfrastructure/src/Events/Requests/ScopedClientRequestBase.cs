using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    /// <summary>
    /// Base for requests tied to one screen; the broker delivers them only to targets whose lock
    /// scope equals ScopeId.
    /// </summary>
    public abstract class ScopedClientRequestBase : ClientRequestBase, IHaveScope
    {
        protected ScopedClientRequestBase(Guid scopeId)
        {
            ScopeId = scopeId;
        }

        public Guid ScopeId { get; private set; }
    }
}
