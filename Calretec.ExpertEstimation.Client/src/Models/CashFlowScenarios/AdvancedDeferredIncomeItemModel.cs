using System;
using Calretec.ExpertEstimation.Enums;

namespace Calretec.ExpertEstimation.Client.Models.CashFlowScenarios
{
    /// <summary>
    /// One advanced or deferred income entry of a scenario's options: a fixed value or a percentage
    /// of the contract value, received on its date.
    /// </summary>
    public class AdvancedDeferredIncomeItemModel
    {
        public Guid Id { get; set; }

        public DateTime Date { get; set; }

        public string Description { get; set; }

        public decimal? Value { get; set; }

        public AdvancedDeferredIncomeCalculationMethodEnum CalculationMethod { get; set; }

        public decimal? PercentageOfContractValue { get; set; }
    }
}
