namespace Calretec.ExpertEstimation.Interfaces
{
    using System.Collections.Generic;
    using Calretec.ExpertEstimation.Enums;

    /// <summary>
    /// Project margin results interface.
    /// </summary>
    public interface IProjectMarginResults : IGetPersisted
    {
        /// <summary>
        /// Gets or sets the calculated resource margins for each resource type.
        /// </summary>
        Dictionary<ResourceType, IResourceTypeMarginCalculationResult> ResourceTypeMarginResults { get; set; }

        /// <summary>
        /// Gets the summation of the project margin for all resource types.
        /// </summary>
        decimal MarginTotal { get; }

        /// <summary>
        /// Gets nullable the summation of the project margin from resources with sell rates for all resource types.
        /// </summary>
        decimal? MarginTotalFromResourcesWithSellRates { get; }

        /// <summary>
        /// Gets or sets the basic contract value of the project.
        /// </summary>
        decimal BasicContractValue { get; set; }

        /// <summary>
        /// Gets or sets the calculated tax amount for the project.
        /// </summary>
        decimal TaxAmount { get; set; }

        /// <summary>
        /// Gets or sets the calculated tax amount with escalation of the project.
        /// </summary>
        decimal TaxAmountWithEscalation { get; set; }

        /// <summary>
        /// Gets or sets the project total.
        /// </summary>
        decimal ProjectTotal { get; set; }

        /// <summary>
        /// Gets or sets the project total with escalation.
        /// </summary>
        decimal ProjectTotalWithEscalation { get; set; }

        /// <summary>
        /// Gets or sets the project total with anticipated.
        /// </summary>
        decimal ProjectTotalWithAnticipated { get; set; }

        /// <summary>
        /// Gets or sets the project total with anticipated and escalation.
        /// </summary>
        decimal ProjectTotalWithAnticipatedAndEscalation { get; set; }

        /// <summary>
        /// Gets the project total with tax.
        /// </summary>
        decimal ProjectTotalWithTax { get; }

        /// <summary>
        /// Gets the fixed margin.
        /// </summary>
        decimal FixedMargin { get; }

        /// <summary>
        /// Gets the provisional sums margin.
        /// </summary>
        decimal ProvisionalSumsMargin { get; }

        /// <summary>
        /// Gets the risk and opportunities margin.
        /// </summary>
        decimal RiskAndOpportunitiesMargin { get; }

        /// <summary>
        /// Gets the pre-margin adjustments margin.
        /// </summary>
        decimal PremarginAdjustmentsMargin { get; }

        /// <summary>
        /// Gets the post margin adjustments margin.
        /// </summary>
        decimal PostmarginAdjustment { get; }

        /// <summary>
        /// Gets the direct specific margin.
        /// </summary>
        decimal DirectSpecificMargin { get; }

        /// <summary>
        /// Gets the overhead specific margin.
        /// </summary>
        decimal OverheadSpecificMargin { get; }

        /// <summary>
        /// Gets nullable direct margin for resources with sell rates.
        /// </summary>
        decimal? DirectMarginFromResourcesWithSellRates { get; }

        /// <summary>
        /// Gets direct margin for resources without sell rates.
        /// </summary>
        decimal DirectMarginFromResourcesWithoutSellRates { get; }

        /// <summary>
        /// Gets direct margin total with escalation for resources without sell rates.
        /// </summary>
        decimal DirectEscalationMarginFromResourcesWithoutSellRates { get; }

        /// <summary>
        /// Gets nullable overhead margin for resources with sell rates.
        /// </summary>
        decimal? OverheadMarginFromResourcesWithSellRates { get; }

        /// <summary>
        /// Gets overhead margin for resources without sell rates.
        /// </summary>
        decimal OverheadMarginFromResourcesWithoutSellRates { get; }

        /// <summary>
        /// Gets overhead margin escalation total for resources without sell rates.
        /// </summary>
        decimal OverheadEscalationMarginFromResourcesWithoutSellRates { get; }

        /// <summary>
        /// Gets the total of each margin over the resource types, keyed by margin id.
        /// </summary>
        System.Collections.Generic.Dictionary<System.Guid, decimal> CalculateTotalMargins();
    }
}
