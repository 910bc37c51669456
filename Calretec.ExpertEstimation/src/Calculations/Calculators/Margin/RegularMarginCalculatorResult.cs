namespace Calretec.ExpertEstimation.Calculations.Calculators.Margin
{
    /// <summary>
    /// One project margin as calculated for the whole project: the part on total cost with its
    /// breakdown, and the part on contract value.
    /// </summary>
    public sealed class RegularMarginCalculatorResult
    {
        public decimal Total { get; set; }

        public decimal DirectMargin { get; set; }

        public decimal OverheadMargin { get; set; }

        public decimal RiskAndOpportunitiesMargin { get; set; }

        public decimal PremarginAdjustmentMargin { get; set; }

        public decimal DirectEscalationMargin { get; set; }

        public decimal OverheadEscalationMargin { get; set; }

        public decimal ContractValueMargin { get; set; }
    }
}
