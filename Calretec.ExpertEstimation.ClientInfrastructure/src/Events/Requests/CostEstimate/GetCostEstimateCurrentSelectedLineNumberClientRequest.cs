/*
 * Scoped request whose nullable SelectedLineNumber stays null until set, which keeps "not set"
 * distinct from line zero.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class GetCostEstimateCurrentSelectedLineNumberClientRequest : ScopedClientRequestBase
{
    public GetCostEstimateCurrentSelectedLineNumberClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public int? SelectedLineNumber { get; set; }
}
