/*
 * Scoped request bundling a calculation Mode with a cost estimate and its calculation result. All
 * three are settable and start unset, so a reader must expect CostEstimate and CostEstimateResult
 * to be null.
 */
using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

public class CostEstimateForModeChangeClientRequest : ScopedClientRequestBase
{
    public CostEstimateForModeChangeClientRequest(Guid lockScope) : base(lockScope)
    {
    }
    
    public CostEstimateCalculationMode Mode { get; set; }
    
    public ICostEstimate CostEstimate { get; set; }
    
    public ICostEstimateCalculationResult CostEstimateResult { get; set; }
}
