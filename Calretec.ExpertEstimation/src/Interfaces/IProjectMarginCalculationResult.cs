namespace Calretec.ExpertEstimation.Interfaces
{
    /// <summary>
    /// Project margin calculation result interface.
    /// </summary>
    public interface IProjectMarginCalculationResult : IGetPersisted, IIdentifiable
    {
        /// <summary>
        /// Gets the calculated margin amount.
        /// </summary>
        decimal Margin { get; }

        /// <summary>
        /// Gets the calculated contract value of the project margin.
        /// </summary>
        decimal ContractValueMargin { get; }

        /// <summary>
        /// Gets the calculated direct total cost margin of the project margin.
        /// </summary>
        decimal DirectTotalCostMargin { get; }

        /// <summary>
        /// Gets the calculated overhead total cost margin of the project margin.
        /// </summary>
        decimal OverheadTotalCostMargin { get; }

        /// <summary>
        /// Gets the calculated direct escalation total cost margin of the project margin.
        /// </summary>
        decimal DirectEscalationTotalCostMargin { get;  }

        /// <summary>
        /// Gets the calculated overhead escalation total cost margin of the project margin.
        /// </summary>
        decimal OverheadEscalationTotalCostMargin { get; }

        /// <summary>
        /// Gets the calculated risk and oportunities total cost margin of the project margin.
        /// </summary>
        decimal RiskAndOpportunitiesTotalCostMargin { get;  }

        /// <summary>
        /// Gets the calculated pre-margin adjustment total cost margin of the project margin.
        /// </summary>
        decimal PremarginAdjustmentTotalCostMargin { get;  }
    }
}
