using System;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;

// ReSharper disable once CheckNamespace
namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.CostEstimate;

/// <summary>
/// Asks the scope for the estimate and its result when the EstimateRepresents setting changes.
/// </summary>
public class CostEstimateForEstimateRepresentsChangeClientRequest : ScopedClientRequestBase
{
    public CostEstimateForEstimateRepresentsChangeClientRequest(Guid lockScope) : base(lockScope)
    {
        
    }
    
    //This is the incremental quantity of the parent item
    //This value determines the quantity we create the costest lines with
    public decimal? ParentScheduleItemQuantity { get; set; }
    
    /// <summary>
    /// New EstimateRepresents value for the handler to apply.
    /// </summary>
    public EstimateRepresents EstimateRepresents { get; set; }
    
    public ICostEstimate CostEstimate { get; set; }
    
    public ICostEstimateCalculationResult CostEstimateResult { get; set; }
}
