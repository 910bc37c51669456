/*
 * Scoped request with one HasMatrixItem flag, false until assigned. The constructor sets only the
 * scope.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class HasMatrixItemClientRequest : ScopedClientRequestBase
{
    public HasMatrixItemClientRequest(Guid scopeId) : 
        base(scopeId)
    {
    }
    
    public bool HasMatrixItem { get; set; }
}
