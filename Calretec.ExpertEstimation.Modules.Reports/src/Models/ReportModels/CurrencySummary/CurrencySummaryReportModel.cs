/*
 * Currency-summary report holding the base currency code plus one row per currency; the
 * project-analysis report also embeds it.
 */
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencySummary
{
    public class CurrencySummaryReportModel : ExpertEstimationReportModel
    {
        public string BaseCurrencyCode { get; set; }

        public IEnumerable<CurrencySummaryReportItemModel> Currencies { get; set; }
    }
}
