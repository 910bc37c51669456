/*
 * Declares a generator that, for a project id and an active scenario, builds cost payment
 * processing models keyed by Guid, the same type as the context's
 * CostPaymentProcessingItemCalculationModelsById.
 */
using Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CalculationModels;
using Calretec.ExpertEstimation.Interfaces;
using System;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Domain.Services.Calculators.CashFlowCalculator.CostPaymentProcessing
{
    public interface ICostPaymentProcessingItemGenerator
    {
        IDictionary<Guid, ICostPaymentProcessingItemCalculationModel> GenerateCostPaymentProcessingItemsForCalculation(Guid projectId, ICashFlowScenario activeScenario);
    }
}
