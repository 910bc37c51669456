/*
 * Creates the code set resources report model; the options view model is its only input, with no
 * DTO.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeSetResource;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetResource;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ICodeSetResourcesReportModelFactory
    {
        CodeSetResourcesReportModel Create(CodeSetResourcesReportOptionsViewModel optionsViewModel);
    }
}
