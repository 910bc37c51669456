/*
 * Scoped request with a MatrixId that defaults to Guid.Empty and an optional MatrixItemId that
 * defaults to null.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class GetMatrixInfoClientRequest : ScopedClientRequestBase
{
    public GetMatrixInfoClientRequest(Guid scopeId) : 
        base(scopeId)
    {
    }
    
    public Guid MatrixId { get; set; }
    
    public Guid? MatrixItemId { get; set; }
}
