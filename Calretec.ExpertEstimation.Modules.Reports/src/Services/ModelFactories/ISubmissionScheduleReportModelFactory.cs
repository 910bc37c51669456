/*
 * Creates the submission schedule report model from its options view model and a caller-supplied
 * isSpreadOutOfDate flag.
 */
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.SubmissionSchedule;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubmissionSchedule;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface ISubmissionScheduleReportModelFactory
    {
        SubmissionScheduleReportModel Create(SubmissionScheduleReportOptionsViewModel optionsViewModel, bool isSpreadOutOfDate);
    }
}
