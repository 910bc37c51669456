/*
 * Holds one code in the code set values report, with its figures and any nested child codes. Two
 * lookups turn the per-unit and per-carbon-factor totals into display strings. Each lookup returns
 * an empty string when its dictionary is unset or lacks the key, so a column with no value prints
 * blank.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetValues
{
    using System.Collections.Generic;
    using System.Globalization;
    using System;

    using Calretec.ExpertEstimation.Interfaces;

    public class CodeSetReportItemModel
    {
        public string Name { get; set; }
        public string CodeSetPath { get; set; }
        public string Description { get; set; }
        public string Unit { get; set; }
        public decimal? Quantity { get; set; }
        public bool IsLevel { get; set; }
        public decimal? Rate { get; set; }
        public decimal? Total { get; set; }
        public decimal? SellRate { get; set; }
        public decimal? SellTotal { get; set; }
        public decimal? LabourTotal { get; set; }
        public decimal? MaterialTotal { get; set; }
        public decimal? PlantTotal { get; set; }
        public decimal? SubcontractTotal { get; set; }
        public decimal? OtherTotal { get; set; }
        /// <summary>
        /// Codes nests child items of this same type, forming a tree of codes.
        /// </summary>
        public IReadOnlyCollection<CodeSetReportItemModel> Codes { get; set; }
        public Dictionary<string, decimal> UnitTotals { get; set; }
        public Dictionary<Guid, decimal> CarbonFactorTotals { get; set; }

        public string GetUnitTotal(string unit)
        {
            if (UnitTotals == null)
            {
                return String.Empty;
            }

            // Dictionary TryGetValue throws ArgumentNullException on a null key, so callers must
            // pass a unit name.
            if (!UnitTotals.TryGetValue(unit, out var value))
            {
                return String.Empty;
            }

            // Invariant culture keeps the decimal point a dot in every locale; for example, 1234.5
            // always prints as 1234.5.
            return value.ToString(CultureInfo.InvariantCulture);
        }

        public string GetFactorTotal(Guid factorId)
        {
            if (this.CarbonFactorTotals == null)
            {
                return String.Empty;
            }

            // Guid keys are compared by value, so the id from a displayed carbon factor column
            // matches this entry.
            if (!this.CarbonFactorTotals.TryGetValue(factorId, out var value))
            {
                return String.Empty;
            }

            return value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
