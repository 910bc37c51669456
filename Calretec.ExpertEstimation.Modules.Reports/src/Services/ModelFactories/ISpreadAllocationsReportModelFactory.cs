/*
 * Creates the spread allocations report model from its options view model and a caller-supplied
 * isSpreadOutOfDate flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SpreadAllocations;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadAllocation;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ISpreadAllocationsReportModelFactory
    {
        SpreadAllocationsReportModel Create(SpreadAllocationsReportOptionsViewModel optionsViewModel, bool isSpreadOutOfDate);

    }
}
