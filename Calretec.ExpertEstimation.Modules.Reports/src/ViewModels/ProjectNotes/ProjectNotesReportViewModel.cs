/*
 * Supplies the Project Notes report by fetching the notes DTO from the report query service,
 * pushing it into the options view model, and turning it into a printable report through a model
 * factory resolved by name. The base ReportViewModel decides when LoadData and then CreateReport
 * run; this class only supplies those two steps. It also listens for note content changes so it
 * can ask for a refresh.
 */
using System;
using Caliburn.Micro;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports.ProjectNotes;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectNotes;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectNotes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectNotes;

[Report(ReportGroup.All, ReportArea.Project, "Project Notes", "Prints the Project Notes that have been added to the project.", 10, "PNR")]
[ViewId("D8F3BFD2-B02F-401A-917E-FC5557CE988C")]
[ReportDisplayOptionsModel(typeof(ProjectNotesReportDisplayOptionsModel))]
public class ProjectNotesReportViewModel : ReportViewModel<ProjectNotesReportOptionsViewModel, ProjectNotesReportDto>,
                                                         IHandle<ProjectNoteContentChangedClientMessage>
{
    /// <summary>
    /// Factory delegate that takes a report name and returns a model factory; it is invoked on
    /// every CreateReport, so each render resolves a factory for that name.
    /// </summary>
    private readonly Func<string, IProjectNotesReportModelFactory> _reportModelFactory;

    public ProjectNotesReportViewModel(IClientEventBroker clientEventBroker,
                                       Func<string, IProjectNotesReportModelFactory> reportModelFactory,
                                       ProjectNotesReportOptionsViewModel reportOptions,
                                       ISecurityProvider securityProvider,
                                       IReportQueryService reportQueryService,
                                       IUserSettingsProvider userSettingsProvider,
                                       IReportConfigurationCommandService reportConfigurationCommandService,
                                       IModalDialogProvider modalDialogProvider,
                                       IReportConfigurationsProvider reportConfigurationsProvider,
                                       ReportConfigurationDto reportConfigurationToUse = null
    )
        : base(clientEventBroker,
               Resources.NameProjectNotesReport,
               reportOptions,
               securityProvider,
               reportQueryService,
               userSettingsProvider,
               reportConfigurationCommandService,
               modalDialogProvider,
               reportConfigurationsProvider,
               reportConfigurationToUse)
    {
        _reportModelFactory = reportModelFactory;
    }

    /// <summary>
    /// Note content changes arrive through the client event broker. The report is not rebuilt here;
    /// the inherited NotifyOfRefreshRequired only flags that a reload is needed.
    /// </summary>
    public void Handle(ProjectNoteContentChangedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    protected override ProjectNotesReportDto LoadData()
    {
        // The request carries no parameters, so the service, not this view model, decides which
        // notes come back.
        var reportDto = ReportQueryService.GetProjectNotesReportDto(new GetProjectNotesReportRequest()).ReportDto;
        // Options must receive the DTO before CreateReport runs, because the model factory reads
        // ReportOptions alongside the DTO when it builds the model.
        ReportOptions.SetData(reportDto);
        return reportDto;
    }

    protected override IReport CreateReport(ProjectNotesReportDto reportDto)
    {
        // Resolves the factory with the report's resource name, then builds the model from the
        // loaded DTO plus the current options. The resulting model is the only input passed to the
        // ProjectNotesReport layout.
        var reportModel = _reportModelFactory.Invoke(Resources.NameProjectNotesReport).BuildModel(reportDto, ReportOptions);
        return new ProjectNotesReport(reportModel);
    }
}
