/*
 * Scoped request with no members of its own; only the scope id reaches the base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Graphing
{
    public class RefreshGraphDataClientRequest : ScopedClientRequestBase
    {
        public RefreshGraphDataClientRequest(Guid scopeId) : 
            base(scopeId)
        {
        }
    }
}
