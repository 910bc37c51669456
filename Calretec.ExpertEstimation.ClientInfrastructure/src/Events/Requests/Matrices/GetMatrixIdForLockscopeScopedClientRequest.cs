/*
 * Scoped request keyed by a lock scope. Its settable Id reads Guid.Empty until something assigns
 * it.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Matrices;

public class GetMatrixIdForLockscopeScopedClientRequest : ScopedClientRequestBase
{
    public GetMatrixIdForLockscopeScopedClientRequest(Guid lockScope) : base(lockScope)
    {
    }
    
    public Guid Id { get; set; }
}
