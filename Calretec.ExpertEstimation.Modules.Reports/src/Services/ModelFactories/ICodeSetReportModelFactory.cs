/*
 * Creates the code set values report model, taking only the code set options view model.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetValues;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetValues;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ICodeSetReportModelFactory
    {
        CodeSetReportModel Create(CodeSetReportOptionsViewModel optionsViewModel);
    }
}
