using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ItemSelectionModels;

namespace Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations
{
    /// <summary>
    /// Code allocation options of a cost schedule (direct or overhead): which schedule items are
    /// included.
    /// </summary>
    public interface ICostScheduleCodeAllocationsReportOptions
    {
        CostScheduleItemSelectionFilterModel ItemSelectionFilter { get; set; }
    }
}
