using Calretec.ExpertEstimation.Dtos.Reports.ProjectNotes;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectNotes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectNotes;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories
{
    public interface IProjectNotesReportModelFactory
    {
        /// <summary>
        /// Builds the project notes model from the server's answer and the options.
        /// </summary>
        ProjectNotesReportModel BuildModel(ProjectNotesReportDto reportDto, ProjectNotesReportOptionsViewModel optionsViewModel);
    }
}
