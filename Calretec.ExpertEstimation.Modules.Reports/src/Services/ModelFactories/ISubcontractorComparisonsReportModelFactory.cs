/*
 * Creates the subcontractor comparisons report model from its options view model and the
 * subcontractor comparisons DTO, with the options passed first.
 */
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisons;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ISubcontractorComparisonsReportModelFactory
    {
        SubcontractorComparisonsReportModel Create(SubcontractorComparisonsReportOptionsViewModel optionsViewModel, SubcontractorComparisonsReportDto dto);
    }
}
