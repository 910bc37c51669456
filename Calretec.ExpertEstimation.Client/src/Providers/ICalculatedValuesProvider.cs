/*
 * Read-only view of an estimate's calculated results: totals broken down by resource type for five
 * cost categories, single decimal totals, resource usage, and whether a spread has been performed.
 */
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Client.Models;

namespace Calretec.ExpertEstimation.Client.Providers
{
    public interface ICalculatedValuesProvider
    {
        /// <summary>
        /// All five categories share the ResourceTypeTotalsModel type, so callers can handle them
        /// the same way.
        /// </summary>
        ResourceTypeTotalsModel DirectCosts { get; }
        ResourceTypeTotalsModel OverheadCosts { get;  }
        ResourceTypeTotalsModel HiddenCosts { get; }
        ResourceTypeTotalsModel RiskAndOpportunities { get; }
        ResourceTypeTotalsModel PremarginAdjustments { get; }

        decimal TotalCosts { get; }
        decimal TotalMargin { get; }
        decimal TotalPostmarginAdjustments { get; }
        decimal TotalProvisionalSums { get; }
        decimal ProjectTotal { get; }
        ResourceUsage ResourceUsage { get; }
        /// <summary>
        /// Only reports a flag; nothing here runs a spread.
        /// </summary>
        bool HasSpreadBeenPerformed { get; }
    }
}
