/*
 * Scoped request holding parent details: two description strings, a decimal quantity, a parent id
 * and an estimate source. They keep their defaults (null, 0, Guid.Empty, the enum's zero) until
 * assigned.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateParentDetailsClientRequest : ScopedClientRequestBase
{
    public CostEstimateParentDetailsClientRequest(Guid scopeId) : 
        base(scopeId)
    {
    }
    
    public String ParentTypeDescription { get; set; }
    
    public String QuantityDescriptiveText { get; set; }
    
    public decimal ParentQuantity { get; set; }
    
    public Guid ParentId { get; set; }
    
    public CostEstimateSource EstimateSource { get; set; }
}
