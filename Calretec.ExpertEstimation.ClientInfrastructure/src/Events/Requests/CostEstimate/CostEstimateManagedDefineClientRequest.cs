/*
 * Scoped request with one settable IManagedDefines slot, null after construction. The
 * clipboard-model variant carries a list instead.
 */
using System;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateManagedDefineClientRequest : ScopedClientRequestBase
{
    public CostEstimateManagedDefineClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public IManagedDefines ManagedDefines { get; set; }
}
