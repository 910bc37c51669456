/*
 * One cost-estimate line shown under a group resource. It carries quantity and production figures,
 * the resource used, per-resource-type totals and formatting flags, and links back to its owning
 * GroupResourceReportModel and to a MatrixItemReportModel. Unit totals and carbon-factor usage are
 * read-only dictionaries read through the two helpers. Each helper gives an empty string for an
 * unset dictionary or a missing key.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource
{
    public class CostEstimateLineReportModel : IFormatReportItems
    {
        public int LineNumber { get; set; }

        public string Name { get; set; }

        public string Formula { get; set; }

        public decimal? Quantity { get; set; }

        public decimal? Production { get; set; }

        public decimal? Number { get; set; }

        public string ResourceName { get; set; }

        public string ResourceDescription { get; set; }

        public string ResourceUnit { get; set; }

        public decimal? ResourceRate { get; set; }

        public decimal? Total { get; set; }

        public decimal? LabourTotal { get; set; }

        public decimal? MaterialTotal { get; set; }

        public decimal? PlantTotal { get; set; }

        public decimal? SubcontractTotal { get; set; }

        public decimal? OtherTotal { get; set; }

        /// <summary>
        /// Stored as text here, while GroupResourceReportModel holds the same mode as the
        /// CostEstimateCalculationMode enum.
        /// </summary>
        public string CostEstimateCalulationMode { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsSummaryLine { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public GroupResourceReportModel GroupResource { get; set; }

        public MatrixItemReportModel MatrixItem { get; set; }

        public System.Windows.Media.Color? Highlight { get; set; }

        public string CodeAllocation { get; set; }

        public IReadOnlyDictionary<string, decimal> UnitTotals { get; set; }

        public IReadOnlyDictionary<Guid, decimal> CarbonFactorUsage { get; set; }

        /// <summary>
        /// Formats with the current culture, so the decimal separator follows the user's locale;
        /// 1234.5 shows as "1234,5" under a culture that uses a comma. GroupResourceReportModel
        /// uses invariant formatting instead.
        /// </summary>
        public string GetUnitTotal(string unit)
        {
            if (UnitTotals == null)
            {
                return string.Empty;
            }

            return UnitTotals.TryGetValue(unit, out var total)
                       ? total.ToString(System.Globalization.CultureInfo.CurrentCulture)
                       : string.Empty;
        }

        /// <summary>
        /// Looks up by factor id and follows the same current-culture formatting and empty-string
        /// rules as GetUnitTotal.
        /// </summary>
        public string GetCarbonFactorUsage(Guid factorId)
        {
            if (CarbonFactorUsage == null)
            {
                return string.Empty;
            }

            return CarbonFactorUsage.TryGetValue(factorId, out var total)
                       ? total.ToString(System.Globalization.CultureInfo.CurrentCulture)
                       : string.Empty;
        }
    }
}
