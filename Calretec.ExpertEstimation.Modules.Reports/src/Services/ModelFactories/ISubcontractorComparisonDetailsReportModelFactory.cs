/*
 * Creates the subcontractor comparison details report model. Here the options view model comes
 * before the DTO, the reverse of the group resources and resource usage factories.
 */
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ISubcontractorComparisonDetailsReportModelFactory
    {
        SubcontractorComparisonDetailsReportModel Create(SubcontractorComparisonDetailsReportOptionsViewModel optionsViewModel, SubcontractorComparisonDetailsReportDto dto);
    }
}
