/*
 * Creates the subcontractor comparison subcontractor details report model from its options view
 * model and DTO; the item-grouped factory takes these same inputs but returns a different model
 * type.
 */
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ISubcontractorComparisonSubcontractorDetailsReportModelFactory
    {
        SubcontractorComparisonSubcontractorDetailsReportModel Create(SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel optionsViewModel, SubcontractorComparisonSubcontractorDetailsReportDto dto);
    }
}
