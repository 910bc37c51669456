/*
 * Scoped request holding only the id of the lock scope to close.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests
{
    public class CloseLockScopeClientRequest : ScopedClientRequestBase
    {
        public CloseLockScopeClientRequest(Guid scopeId) : base(scopeId)
        {
        }
    }
}
