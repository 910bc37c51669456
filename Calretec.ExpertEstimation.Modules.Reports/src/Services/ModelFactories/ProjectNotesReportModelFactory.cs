/*
 * Builds the project notes report model: the header information is always filled in from the DTO
 * and the options, and the notes are copied across only when the DTO reports no failure.
 */
using Calretec.ExpertEstimation.Dtos.Reports.ProjectNotes;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectNotes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectNotes;

namespace Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;

public class ProjectNotesReportModelFactory : IProjectNotesReportModelFactory
{
    private readonly IReportInformationModelFactory _reportInformationModelFactory;

    public ProjectNotesReportModelFactory(IReportInformationModelFactory reportInformationModelFactory)
    {
        _reportInformationModelFactory = reportInformationModelFactory;
    }

    public ProjectNotesReportModel BuildModel(ProjectNotesReportDto reportDto, ProjectNotesReportOptionsViewModel optionsViewModel)
    {
        var model = new ProjectNotesReportModel
        {
            ReportInformation =
                _reportInformationModelFactory.BuildModel(reportDto.HasProjectWarnings, reportDto.HasProjectErrors, reportDto.ProjectTenderNumber,
                                                          optionsViewModel.ReportOptionsModel)
        };

        // A non-blank failure message returns the model with only ReportInformation set, leaving
        // ProjectNotes at its default.
        if (!string.IsNullOrWhiteSpace(reportDto.ReportFailedMessage))
        {
            return model;
        }

        model.ProjectNotes = reportDto.ProjectNotes;

        return model;
    }
}
