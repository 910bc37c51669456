/*
 * Builds the margin section of the project summary report from calculated project margin results.
 * Most fields are copied straight from the results object; MarginResults is the one value computed
 * during the call, by CalculateTotalMargins on those results. No value is checked or rounded here,
 * and a null results argument fails on the first property read.
 */
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Calculations.CalculatedEntities;
using Calretec.ExpertEstimation.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Dtos
{
    public class MarginResultsDtoDomainService : DomainService, IMarginResultsDtoDomainService
    {
        public ProjectSummaryReportMarginResultsDto ToProjectSummaryReportDto(IProjectMarginResults results)
        {
            return new ProjectSummaryReportMarginResultsDto
                   {
                       ProjectTotal = results.ProjectTotal,
                       MarginResults = results.CalculateTotalMargins(),
                       DirectMarginFromResourcesWithoutSellRates = results.DirectMarginFromResourcesWithoutSellRates,
                       OverheadMarginFromResourcesWithoutSellRates = results.OverheadMarginFromResourcesWithoutSellRates,
                       MarginTotalFromResourcesWithSellRates = results.MarginTotalFromResourcesWithSellRates,
                       MarginTotal = results.MarginTotal,
                       PostmarginAdjustment = results.PostmarginAdjustment,
                       PremarginAdjustmentsMargin = results.PremarginAdjustmentsMargin,
                       ProvisionalSumsMargin = results.ProvisionalSumsMargin,
                       RiskAndOpportunitiesMargin = results.RiskAndOpportunitiesMargin
                   };
        }
    }
}
