/*
 * Client-side calculator for a cost estimate. It sets the estimate id, runs with global and
 * take-off defines plus an optional completion callback, and can cancel a run.
 */
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using System;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;

public interface ICostEstimateClientSideCalculator
{
  void SetCostEstimateId(Guid? costEstimateId);
  void Calculate(GlobalVariables globalDefines, GlobalVariables takeOffDefines, CostEstimateViewModel costEstimate, Action onCompletion = null);
  void CancelCalculation();
}
