/*
 * Scoped request keyed by a lock scope id. Mode starts at the enum's zero value, and
 * ParentDuration stays null until a value is assigned.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateDataForLineCreationClientRequest : ScopedClientRequestBase
{
    public CostEstimateDataForLineCreationClientRequest(Guid lockScope) : base(lockScope)
    {
    }
    
    public CostEstimateCalculationMode Mode { get; set; }
    
    public decimal? ParentDuration { get; set; }
}
