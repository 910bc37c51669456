/*
 * Holds one summation line of the project summary report, with totals by resource type, unit and
 * carbon factor, an overall total and three percentages. Two lookup methods turn a unit or carbon
 * factor key into display text.
 */
using System;
using System.Globalization;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary
{
    public class ProjectSummarySummationLineReportModel
    {
        public int LineNumber { get; set; }

        public string ReferencedLineNumbers { get; set; }

        public string Description { get; set; }

        public ProjectSummaryReportResourceTypesModel TypeTotals { get; set; }

        public IDictionary<string, decimal> UnitTotals { get; set; }

        public IDictionary<Guid, decimal> CarbonFactorTotals { get; set; }
        
        public decimal Total { get; set; }

        public decimal PercentageDC { get; set; }

        public decimal PercentageTC { get; set; }
        
        public decimal PercentageCV { get; set; }

        /// <summary>
        /// Returns an empty string both when UnitTotals is null and when the unit is absent, so a
        /// missing total prints blank; a found value is formatted with the current culture, so
        /// 1234.5 may print as 1234,5.
        /// </summary>
        public string GetUnitTotal(string unit)
        {
            if (UnitTotals == null)
            {
                return string.Empty;
            }

            if (!UnitTotals.TryGetValue(unit, out var unitTotal))
            {
                return string.Empty;
            }
            return unitTotal.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Follows the same pattern as GetUnitTotal, keyed by carbon factor id.
        /// </summary>
        public string GetCarbonFactorTotal(Guid factorId)
        {
            if (CarbonFactorTotals == null)
            {
                return string.Empty;
            }

            if (!CarbonFactorTotals.TryGetValue(factorId, out var factorTotal))
            {
                return string.Empty;
            }
            return factorTotal.ToString(CultureInfo.CurrentCulture);
        }
    }
}
