/*
 * Declares a generator that, for a project id and an active scenario, builds cost payment lag
 * models keyed by Guid, the same type as the context's CostPaymentLagItemCalculationModelsById.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CostPaymentLag
{
    public interface ICostPaymentLagItemGenerator
    {
        IDictionary<Guid, ICostPaymentLagItemCalculationModel> GenerateCostPaymentLagItemsForCalculation(Guid projectId, ICashFlowScenario activeScenario);
    }
}
