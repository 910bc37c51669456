/*
 * Creates the item resource unit analysis report model from its options view model plus an
 * isSpreadOutOfDate flag supplied by the caller.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ItemResourceUnitAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ItemResourceUnitAnalysis;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IResourceUnitAnalysisReportModelFactory
    {
        ItemResourceUnitAnalysisReportModel Create(ItemResourceUnitAnalysisReportOptionsViewModel optionsViewModel, bool isSpreadOutOfDate);
    }
}
