/*
 * Top-level project-analysis report holding the chosen units and carbon factors, the item tree, an
 * optional currency-summary report and optional signatures.
 */
using System.Collections.Generic;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CurrencySummary;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectAnalysis
{
    public class ProjectAnalysisReportModel : ExpertEstimationReportModel
    {
        public IReadOnlyCollection<string> SelectedUnits { get; set; }
        public IReadOnlyCollection<ItemSelectionModel> SelectedFactors { get; set; }

        public IList<ProjectAnalysisItemModel> Items { get; set; }

        public CurrencySummaryReportModel CurrencyReport { get; set; }

        /// <summary>
        /// Derived rather than stored: the currency section shows exactly when a currency report
        /// has been attached.
        /// </summary>
        public bool ShowCurrencyReport => CurrencyReport != null;

        public bool ShowSignatures { get; set; }

        public IList<ProjectSummaryReportSignatureModel> Signatures { get; set; }
    }
}
