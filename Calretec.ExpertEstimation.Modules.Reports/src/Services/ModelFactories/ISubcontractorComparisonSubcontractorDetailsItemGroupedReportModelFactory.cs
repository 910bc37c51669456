/*
 * Creates an item-grouped subcontractor comparison subcontractor details model. It takes the same
 * options view model and DTO types as the ungrouped factory, so one pair of inputs can feed either
 * model.
 */
using Calretec.ExpertEstimation.Dtos.Reports.SubcontractorComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubcontractorComparisonSubcontractorDetails;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ISubcontractorComparisonSubcontractorDetailsItemGroupedReportModelFactory
    {
        SubcontractorComparisonSubcontractorDetailsItemGroupedReportModel Create(SubcontractorComparisonSubcontractorDetailsReportOptionsViewModel optionsViewModel, SubcontractorComparisonSubcontractorDetailsReportDto dto);
    }
}
