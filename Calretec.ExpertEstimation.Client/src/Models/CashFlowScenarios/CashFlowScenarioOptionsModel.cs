using System.Collections.Generic;
using Calretec.ExpertEstimation.Dtos.CashFlowScenarios;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Models.CashFlowScenarios
{
    /// <summary>
    /// The options of one cash flow scenario as loaded for its options screen; each section view
    /// model refreshes its part from it.
    /// </summary>
    public class CashFlowScenarioOptionsModel
    {
        public int IncomeDelay { get; set; }

        public CashFlowScenarioProgressClaimFrequency ProgressClaimFrequency { get; set; }

        public List<ProgressClaimDateDto> ProgressClaimDates { get; set; } = new List<ProgressClaimDateDto>();

        public List<AdvancedDeferredCostsDto> AdvancedDeferredCosts { get; set; } = new List<AdvancedDeferredCostsDto>();

        public AdvancedDeferredIncomeProcessingMethod AdvancedDeferredIncomeProcessingMethod { get; set; }

        public List<AdvancedDeferredIncomeItemModel> AdvancedDeferredIncome { get; set; } = new List<AdvancedDeferredIncomeItemModel>();
    }
}
