/*
 * Describes one group resource in the group-resources report: its name, rate, per-resource-type
 * totals, unit summaries and the cost-estimate lines that make it up. Unit quantities and
 * carbon-factor usage are stored unscaled. They are multiplied on lookup, by BaseQuantity and
 * UseInProject respectively, before being formatted with the invariant culture. Each lookup
 * returns an empty string when its dictionary is unset, the key is missing or the scaling factor
 * is null or zero.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostEstimate;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource
{
    public sealed class GroupResourceReportModel : IFormatReportItems
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public string Unit { get; set; }

        public decimal? UseInProject { get; set; }

        public bool IsExcluded { get; set; }

        public bool IsBold { get; set; }

        public bool IsItalics { get; set; }

        public bool IsUnderlined { get; set; }

        public System.Windows.Media.Color? Highlight { get; set; }

        public decimal? Rate { get; set; }

        public decimal? LabourTotal { get; set; }

        public decimal? MaterialTotal { get; set; }

        public decimal? PlantTotal { get; set; }

        public decimal? SubcontractTotal { get; set; }

        public decimal? OtherTotal { get; set; }

        public decimal? Total { get; set; }

        public decimal? BaseQuantity { get; set; }

        public IList<UnitSummaryReportModel> UnitSummaries { get; set; }

        public IReadOnlyCollection<CostEstimateLineReportModel> CostEstimateLines { get; set; }

        public CostEstimateCalculationMode CostEstimateCalulationMode { get; set; }

        public IReadOnlyDictionary<string, string> UserDefinedColumnValues { get; set; }

        public IReadOnlyDictionary<string, decimal> UnitQuantities { get; set; }

        public string CodeAllocation { get; set; }

        public IDictionary<Guid, decimal> CarbonFactorUsage { get; set; }

        /// <summary>
        /// Returns the stored text unchanged, or an empty string when the dictionary is unset or
        /// lacks the column.
        /// </summary>
        public string GetUserDefinedColumn(string userDefinedColumn)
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
        /// Multiplies the stored quantity for the unit by BaseQuantity; e.g. 2.5 with a
        /// BaseQuantity of 4 gives "10.0". An unset dictionary, a missing unit, or a BaseQuantity
        /// that IsNullOrZero reports as null or zero all give an empty string, so a zero base shows
        /// blank rather than "0".
        /// </summary>
        public string GetUnitTotal(string unit)
        {
            if (UnitQuantities == null)
            {
                return string.Empty;
            }

            return UnitQuantities.TryGetValue(unit, out var quantity) && !BaseQuantity.IsNullOrZero()
                       ? (quantity * BaseQuantity.Value).ToString(System.Globalization.CultureInfo.InvariantCulture)
                       : string.Empty;
        }

        /// <summary>
        /// Works like GetUnitTotal but scales the stored usage by UseInProject instead of
        /// BaseQuantity; e.g. 0.3 with UseInProject 10 gives "3.0".
        /// </summary>
        public string GetCarbonFactorUsage(Guid factorId)
        {
            if (CarbonFactorUsage == null)
            {
                return string.Empty;
            }

            return CarbonFactorUsage.TryGetValue(factorId, out var total) && !UseInProject.IsNullOrZero()
                       ? (total * UseInProject.Value).ToString(System.Globalization.CultureInfo.InvariantCulture)
                       : string.Empty;
        }
    }
}
