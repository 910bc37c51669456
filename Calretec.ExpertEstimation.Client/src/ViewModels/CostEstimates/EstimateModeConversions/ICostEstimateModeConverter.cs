/*
 * Declares converting a calculation mode within a lock scope, using an optional factor, and
 * reverting an earlier conversion model; both return a nullable model.
 */
using Calretec.ExpertEstimation.Enums;
using System;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.EstimateModeConversions;

public interface ICostEstimateModeConverter
{
    CostEstimateModeConversionModel? Convert(Guid lockScope, CostEstimateCalculationMode mode, decimal? conversionFactor);
    CostEstimateModeConversionModel? Revert(Guid lockScope, CostEstimateModeConversionModel model);
}
