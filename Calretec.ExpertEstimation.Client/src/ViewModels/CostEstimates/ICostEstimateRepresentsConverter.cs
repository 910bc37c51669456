/*
 * Maps an EstimateRepresents value to another within a given lock scope.
 */
using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates;

public interface ICostEstimateRepresentsConverter
{
  EstimateRepresents Convert(Guid lockScope, EstimateRepresents estimateRepresents);
}
