/*
 * Scoped request with no members beyond the scope id handed to its base.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Infrastructure;

public class RefreshClientRequest : ScopedClientRequestBase
{
    public RefreshClientRequest(Guid scopeId) : 
        base(scopeId)
    {
        
    }
}
