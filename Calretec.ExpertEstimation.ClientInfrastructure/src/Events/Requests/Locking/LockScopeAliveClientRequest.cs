/*
 * Scoped request with no members of its own beyond the scope id.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Locking;

public class LockScopeAliveClientRequest : ScopedClientRequestBase
{
    public LockScopeAliveClientRequest(Guid scopeId) : base(scopeId)
    {
        
    }
}
