/*
 * Holds one line of a cost-summary report. It carries identity and sort keys, quantities,
 * per-resource-type totals and rates, estimated and anticipated figures, and formatting flags,
 * plus lookup helpers the layout calls once per column. Four properties carry CanSortByProperty
 * with a display name, which offers them as sort choices. Each lookup returns an empty string
 * rather than throwing or returning zero when its collection is unset or lacks the key, so a blank
 * cell means "no value".
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostSummary
{
    public class CostSummaryReportItemModel : IFormatReportItems, ISupportPageBreaks
    {
        public Guid Id { get; set; }

        [CanSortByProperty(DisplayName = "Line Number")]
        public int LineNumber { get; set; }

        public string Path { get; set; }

        public string ItemNumber { get; set; }

        public string Description { get; set; }

        public string Formula { get; set; }

        public string Unit { get; set; }

        [CanSortByProperty(DisplayName = "Quantity")]
        public decimal? Quantity { get; set; }

        public decimal? LabourTotal { get; set; }

        public decimal? LabourRate { get; set; }

        public decimal? PlantTotal { get; set; }

        public decimal? PlantRate { get; set; }

        public decimal? MaterialTotal { get; set; }

        public decimal? MaterialRate { get; set; }

        public decimal? SubcontractTotal { get; set; }

        public decimal? SubcontractRate { get; set; }

        public decimal? OtherTotal { get; set; }

        public decimal? OtherRate { get; set; }

        public IDictionary<string, decimal> UnitTotals { get; set; }

        public IDictionary<Guid, decimal> CarbonFactorUsage { get; set; }

        public IEnumerable<decimal?> ResourceTypeUsageValues { get; set; }

        public IEnumerable<decimal?> ResourceTypeRateValues { get; set; }

        [CanSortByProperty(DisplayName = "Estimated Rate")]
        public decimal? EstimatedRate { get; set; }

        [CanSortByProperty(DisplayName = "Estimated Total")]
        public decimal? EstimatedTotal { get; set; }

        public string ModeItemTypeDescription { get; set; }

        public bool IsSummationLine { get; set; }

        public bool IsTextOnly { get; set; }

        public bool IsNonContributingFormula { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public System.Windows.Media.Color? Highlight { get; set; }

        public bool HasPreceedingPageBreak { get; set; }

        public decimal? AnticipatedRate { get; set; }
        
        public decimal? AnticipatedTotal { get; set; }

        /// <summary>
        /// Uses lifted nullable subtraction, so the result is null when either rate is missing, and
        /// an absent anticipated rate shows nothing rather than the full estimated rate; e.g.
        /// estimated 12.50 and anticipated 10.00 give 2.50.
        /// </summary>
        public decimal? AnticipatedRateDifference => EstimatedRate - AnticipatedRate;

        /// <summary>
        /// Follows the same null rule for totals; a negative result means the estimate is below the
        /// anticipated total.
        /// </summary>
        public decimal? AnticipatedTotalDifference => EstimatedTotal - AnticipatedTotal;

        /// <summary>
        /// Unlike the two differences above, this value is not derived here and must be set by
        /// whoever builds the item.
        /// </summary>
        public decimal? AnticipatedPercentageDifference { get; set; }

        public System.Windows.Media.Color? PositiveValueColor { get; set; }
        
        public System.Windows.Media.Color? NegativeValueColor { get; set; }

        public Dictionary<string, string> UserDefinedColumnValues { get; set; }

        /// <summary>
        /// True when any of the five resource-type rates has a value; a rate of zero still counts,
        /// and only null is treated as absent.
        /// </summary>
        public bool HasResourceRates()
        {
            return LabourRate.HasValue || MaterialRate.HasValue || PlantRate.HasValue || SubcontractRate.HasValue || OtherRate.HasValue;
        }

        /// <summary>
        /// Returns the stored text unchanged, with no number formatting, or an empty string when
        /// the collection is unset or lacks the column.
        /// </summary>
        public string GetUserDefinedColumnTotal(string userDefinedColumn)
        {
            if (UserDefinedColumnValues == null)
            {
                return string.Empty;
            }

            return UserDefinedColumnValues.TryGetValue(userDefinedColumn, out var value)
                       ? value
                       : string.Empty;
        }

        /// <summary>
        /// Formats with the invariant culture, so 1234.5 renders as "1234.5" whatever the user's
        /// locale. An unset dictionary or a missing unit yields an empty string, not "0".
        /// </summary>
        public string GetUnitTotal(string unit)
        {
            if (UnitTotals == null)
            {
                return string.Empty;
            }

            return UnitTotals.TryGetValue(unit, out var total)
                    ? total.ToString(System.Globalization.CultureInfo.InvariantCulture)
                    : string.Empty;
        }

        /// <summary>
        /// Looks up by factor id and follows the same empty-string and invariant-formatting rules
        /// as GetUnitTotal.
        /// </summary>
        public string GetCarbonFactorUsage(Guid factorId)
        {
            if (CarbonFactorUsage == null)
            {
                return string.Empty;
            }

            return CarbonFactorUsage.TryGetValue(factorId, out var total)
                       ? total.ToString(System.Globalization.CultureInfo.InvariantCulture)
                       : string.Empty;
        }
    }
}
