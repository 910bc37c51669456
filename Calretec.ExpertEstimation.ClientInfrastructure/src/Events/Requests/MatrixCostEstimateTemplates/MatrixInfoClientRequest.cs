/*
 * Scoped request with a settable MatrixId, Guid.Empty by default, and a MatrixName that starts
 * null.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.MatrixCostEstimateTemplates;

public class MatrixInfoClientRequest : ScopedClientRequestBase
{
    public MatrixInfoClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public Guid MatrixId { get; set; }
    
    public string MatrixName { get; set; }
}
