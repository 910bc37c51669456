/*
 * Creates the code set item summary report model from its options view model alone, without any
 * DTO parameter.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetItemSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetItemSummary;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ICodeSetItemSummaryReportModelFactory
    {
        CodeSetItemSummaryReportModel Create(CodeSetItemSummaryReportOptionsViewModel optionsViewModel);
    }
}
