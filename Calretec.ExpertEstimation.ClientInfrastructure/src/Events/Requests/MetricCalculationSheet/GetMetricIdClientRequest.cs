/*
 * Scoped request with a settable MetricId that reads Guid.Empty until it is assigned.
 */
using System;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.MetricCalculationSheet;

public class GetMetricIdClientRequest : ScopedClientRequestBase
{
    public GetMetricIdClientRequest(Guid scopeId) : base(scopeId)
    {
    }
    
    public Guid MetricId { get; set; }
}
