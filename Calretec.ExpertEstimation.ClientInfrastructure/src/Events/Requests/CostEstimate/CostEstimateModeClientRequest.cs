/*
 * Scoped request keyed by a lock scope. Its single settable Mode starts at the enum's zero value.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateModeClientRequest : ScopedClientRequestBase
{
    public CostEstimateModeClientRequest(Guid lockScope) : base (lockScope) {}
    
    public CostEstimateCalculationMode Mode { get; set; }
}
