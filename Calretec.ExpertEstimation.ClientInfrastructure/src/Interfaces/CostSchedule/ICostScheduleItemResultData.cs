using System;
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.CostSchedule
{
	/// <summary>
	/// Calculated values of a schedule item; direct cost schedule amounts are excluded from the
	/// estimated figures.
	/// </summary>
	public interface ICostScheduleItemResultData
	{
        /// <summary>
        /// The estimated rate for the item not including the estimated rate for direct cost schedule items.
        /// </summary>
        decimal? EstimatedRate { get; }

        /// <summary>
        /// The estimated total for the item not including the estimated total for direct cost schedule items.
        /// </summary>
        decimal? EstimatedTotal { get; }

        /// <summary>
        /// The estimated total for the item not including the estimated total for resource with a defined sell rate and not including any direct cost schedule items.
        /// </summary>
        decimal? EstimatedTotalExcludingResourcesWithSellRates { get; }

        /// <summary>
        /// The estimated rate for the item stored in cost estimate lines, not including the estimated rate for direct cost schedule items,
        /// for use whilst calculating escalation.
        /// </summary>
        decimal? CostEstimateEstimatedRate { get; }

        /// <summary>
        /// The estimated total for the item stored in cost estimate lines, not including the estimated total for direct cost schedule items,
        /// for use whilst calculating escalation.
        /// </summary>
        decimal? CostEstimateEstimatedTotal { get; }

		/// <summary>
		/// Item-level anticipated rate and total, kept apart from the editable anticipated values
		/// on the item.
		/// </summary>
		decimal? ItemAnticipatedRate { get; }

		decimal? ItemAnticipatedTotal { get; }

		/// <summary>
		/// Percentage difference between anticipated and estimated amounts; null when either is
		/// missing.
		/// </summary>
		decimal? AnticipatedPercentageDifference { get; }

		decimal? ItemAnticipatedPercentageDifference { get; }

		/// <summary>
		/// Escalation per resource id, from the results and from cost estimate lines.
		/// </summary>
		IDictionary<Guid, decimal> EscalationTotalByResourceId { get; }
        IDictionary<Guid, decimal> CostEstimateEscalationTotalByResourceId { get; }
		bool IsSummationFormula { get; set; }
        /// <summary>
        /// Totals split by resource type; a null value means nothing was calculated for that type.
        /// </summary>
        Dictionary<ResourceType, decimal?> ResourceTypeTotals { get; }
        Dictionary<ResourceType, decimal?> ResourceTypeCostEstimateTotals { get; }
        Dictionary<ResourceType, decimal?> ResourceTypeEscalationTotals { get; }
        Dictionary<ResourceType, decimal?> ResourceTypeCostEstimateEscalationTotals { get; }
        /// <summary>
        /// Resource usage of this item; the combined forms also include descendants.
        /// </summary>
        ResourceUsageDataModel ResourceUsage { get; set; }
		/// <summary>
		/// Carbon usage keyed by carbon factor id.
		/// </summary>
		IDictionary<Guid, decimal> CarbonFactorUsage { get; set; }
		IDictionary<Guid, decimal> CombinedCarbonFactorUsage { get; set; }
        ResourceUsageDataModel CombinedResourceUsage { get; set; }
        CostEstimateSummaryModel CostEstimateSummary { get; set; }
		/// <summary>
		/// Item number ranges the formula refers to, used to find dependent items.
		/// </summary>
		IEnumerable<Range<int>> FormulaItemNumberReferences { get; set; }

        /// <summary>
        /// Key is a generated reference of resource id//metricId or resource id//metricId//uomId, value is the dictionary of define keys to define values
        /// </summary>
        Dictionary<string, IReferenceDefine> ReferencedDefines { get; set; }
		/// <summary>
		/// Formula after references are expanded; FormulaError is set when evaluation fails.
		/// </summary>
		string ExpandedFormula { get; set; }
		string FormulaError { get; set; }
    }
}
