/*
 * Backs the Resources report. LoadData queries the project resources report with the current
 * formatting settings and passes the result to the options view model. CreateReport builds the
 * printable report through a model factory made for that DTO, using the options that LoadData
 * filled. A message about recalculated resource results only flags that a refresh is needed, and
 * reloading is left to the caller.
 */
using System;
using System.Runtime.CompilerServices;

using Caliburn.Micro;

using DevExpress.XtraReports;

using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Resource;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Resource;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;

///<inheritdoc cref="ReportViewModel{TOptionsViewModel,TDtoClass}"/>
/// <summary>
/// ViewModel for the Project Resources report
/// </summary>
[Report(ReportGroup.All, ReportArea.Resources, "Resources", "Prints the Resource details of all Resources in the project.", 0, "R1")]
[ViewId("30A208C5-019C-4F34-A2A6-03C00FFD677C")]
[ReportDisplayOptionsModel(typeof(ResourcesReportDisplayOptionsModel))]
public class ResourcesReportViewModel
    : ReportViewModel<ResourcesReportOptionsViewModel, ProjectResourcesReportDto>,
        IHandle<ResourceResultsCalculatedClientMessage>,
        ISupportFormatting
{
    /// <summary>
    /// Takes a report DTO and returns a model factory bound to it; CreateReport asks for a new
    /// factory every time it builds a report.
    /// </summary>
    private readonly Func<ProjectResourcesReportDto, IProjectResourcesReportModelFactory> _reportModelFactory;

    public ResourcesReportViewModel(IClientEventBroker clientEventBroker,
        Func<ProjectResourcesReportDto, IProjectResourcesReportModelFactory> reportModelFactory,
        ResourcesReportOptionsViewModel reportOptions,
        IReportQueryService reportQueryService,
        ISecurityProvider securityProvider,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto? reportConfigurationToUse = null)
        : base(clientEventBroker,
            Resources.NameResourcesReport,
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
        // Created once for this view model; LoadData reads its settings on each load, so a
        // formatting change shows only after the next load.
        FormattingViewModel = formattingViewModelFactory.Invoke();
    }

    public FormattingViewModel FormattingViewModel { get; }

    [HandleInBackground]
    public void Handle(ResourceResultsCalculatedClientMessage message)
    {
        // Recalculated resource results make the loaded DTO stale; this only marks the report for
        // refresh and does no query here.
        NotifyOfRefreshRequired();
    }

    protected override ProjectResourcesReportDto LoadData()
    {
        // The formatting is read at request time, so the query uses whatever the formatting view
        // model holds at that moment.
        var request = new GetProjectResourcesReportRequest { FormattingSettings = FormattingViewModel.ToFormattingDto() };
        var resourcesReport = ReportQueryService.GetProjectResourcesReport(request).ReportDto;
        // The options view model gets the same DTO that is returned, which keeps option choices
        // such as resource selection in step with the data being reported.
        ReportOptions.SetData(resourcesReport);

        return resourcesReport;
    }

    protected override IReport CreateReport(ProjectResourcesReportDto reportDto)
    {
        // The report model is built from the current ReportOptions, so option changes made after
        // LoadData still affect the printed report.
        return new ResourcesReport(_reportModelFactory(reportDto).Create(ReportOptions));
    }
}
