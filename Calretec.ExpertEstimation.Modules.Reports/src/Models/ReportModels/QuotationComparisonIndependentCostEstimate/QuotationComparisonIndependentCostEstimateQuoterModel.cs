/*
 * Carries one quoter's row for the independent cost estimate comparison report, with totals and
 * status as formatted text. Beneath the row sit the estimate lines, the resource list and the
 * per-unit summaries. All three collections default to empty arrays. PopulateUnitSummaries derives
 * the unit summaries from a resource usage and a unit selection, and replaces whatever summaries
 * were there before.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate
{
    public class QuotationComparisonIndependentCostEstimateQuoterModel
    {
        public bool IsSelected { get; set; }
        public int Rank { get; set; }
        public string QuoterName { get; set; }
        public string Notes { get; set; }
        public string CalculatedTotal { get; set; }
        public string IndependentCostEstimateTotal { get; set; }
        public string QuoteTotal { get; set; }
        public string PercentDifference { get; set; }
        public string Status { get; set; }

        /// <summary>
        /// UnitSummaries keeps its empty default until this is called, and each call overwrites the
        /// previous summaries rather than adding to them.
        /// </summary>
        public void PopulateUnitSummaries(ResourceUsageDto resourceUsage, IReadOnlyCollection<string> selectedUnits)
        {
            UnitSummaries = GetUnitSummaries(resourceUsage, selectedUnits);
        }
        
        private static IReadOnlyCollection<UnitSummaryModel> GetUnitSummaries(ResourceUsageDto resourceUsage, IReadOnlyCollection<string> selectedUnits)
        {
            // A null or empty selection returns an empty array before resourceUsage is read, so
            // resourceUsage may be null in that case.
            if (selectedUnits.IsNullOrEmpty())
            {
                return System.Array.Empty<UnitSummaryModel>();
            }

            // Keeps only the usage entries whose unit key is in the selection, in the order
            // UnitQuantities yields them, so a selected unit with no usage entry gets no row.
            // Example: UnitQuantities {kg: 12, m3: 3} with the selection {kg} gives a single
            // summary, kg with a total of 12.
            return resourceUsage.UnitQuantities
                .Where(uq => selectedUnits.Contains(uq.Key))
                .Select(uq =>
                    new UnitSummaryModel
                    {
                        Unit = uq.Key,
                        TotalQuantity = uq.Value
                    })
                .ToArray();
        }

        public IReadOnlyCollection<CostEstimateLineReportModel> IndependentCostEstimateItems { get; set; } = System.Array.Empty<CostEstimateLineReportModel>();
        public IReadOnlyCollection<QuotationComparisonQuoterResourceReportDto> ResourceList { get; set; } = System.Array.Empty<QuotationComparisonQuoterResourceReportDto>();
        public IReadOnlyCollection<UnitSummaryModel> UnitSummaries { get; set; } = System.Array.Empty<UnitSummaryModel>();
    }

    public class UnitSummaryModel
    {
        public string Unit { get; set; }
        public decimal TotalQuantity { get; set; }
    }
}
