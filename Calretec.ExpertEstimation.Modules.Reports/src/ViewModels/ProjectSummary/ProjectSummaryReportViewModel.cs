/*
 * Builds the Project Summary report: a main model, plus an optional currency summary and an
 * optional metric summary attached to it as sub-report models. LoadData fetches the summary DTO
 * and seeds the options view model. CreateReport then builds the main model and, depending on the
 * ShowCurrencySummary flag and which metrics are ticked in the options, makes further
 * query-service calls to fetch and attach the extra sections. Each sub-report uses its own
 * injected options view model, and margin update messages only flag that a refresh is needed.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectSummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencySummary;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricSummary;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectSummary;

[Report(ReportGroup.All, ReportArea.Project, "Project Summary", "Prints an overview of the estimated costs and margin included in the project.", 0, "PS")]
[ViewId("84D4992F-CD40-4015-B76F-ED13CA56E22B")]
[ReportDisplayOptionsModel(typeof(ProjectSummaryReportDisplayOptionsModel))]
public class ProjectSummaryReportViewModel : ReportViewModel<ProjectSummaryReportOptionsViewModel, ProjectSummaryReportDto>,
                                             IHandle<ProjectMarginsUpdatedClientMessage>
{
    /// <summary>
    /// Options for the currency and metric sub-reports are held apart from ReportOptions and are
    /// passed only to their own sub-report factories.
    /// </summary>
    private readonly CurrencySummaryReportOptionsViewModel _currencyReportOptions;
    private readonly MetricSummaryReportOptionsViewModel _metricReportOptions;
    /// <summary>
    /// Each delegate takes a DTO plus a report name and yields a factory whose Create takes
    /// options; the two sub-report delegates are always given an empty name.
    /// </summary>
    private readonly Func<ProjectSummaryReportDto, string, IProjectSummaryReportModelFactory> _reportModelFactory;
    private readonly Func<CurrencySummaryReportDto, string, ICurrencySummaryReportModelFactory> _currencyReportModelFactory;
    private readonly Func<MetricSummaryReportDto, string, IMetricSummaryReportModelFactory> _metricReportModelFactory;

    public ProjectSummaryReportViewModel(IClientEventBroker clientEventBroker,
                                         ProjectSummaryReportOptionsViewModel reportOptions,
                                         CurrencySummaryReportOptionsViewModel currencyReportOptions, 
                                         Func<ProjectSummaryReportDto, string, IProjectSummaryReportModelFactory> reportModelFactory,
                                         Func<CurrencySummaryReportDto, string, ICurrencySummaryReportModelFactory> currencyReportModelFactory,
                                         IReportQueryService reportQueryService,
                                         ISecurityProvider securityProvider,
                                         IUserSettingsProvider userSettingsProvider,
                                         IReportConfigurationCommandService reportConfigurationCommandService,
                                         IModalDialogProvider modalDialogProvider,
                                         IReportConfigurationsProvider reportConfigurationsProvider,
                                         Func<MetricSummaryReportDto, string, IMetricSummaryReportModelFactory> metricReportModelFactory,
                                         MetricSummaryReportOptionsViewModel metricReportOptions,
                                         ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker,
               Resources.NameProjectSummaryReport,
               reportOptions,
               securityProvider,
               reportQueryService,
               userSettingsProvider,
               reportConfigurationCommandService,
               modalDialogProvider,
               reportConfigurationsProvider,
               reportConfigurationToUse)
    {
        _currencyReportOptions = currencyReportOptions;
        _reportModelFactory = reportModelFactory;
        _currencyReportModelFactory = currencyReportModelFactory;
        _metricReportModelFactory = metricReportModelFactory;
        _metricReportOptions = metricReportOptions;
    }

    /// <summary>
    /// Margin updates do not rebuild anything here; the inherited NotifyOfRefreshRequired only
    /// flags that the data is stale.
    /// </summary>
    public void Handle(ProjectMarginsUpdatedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    protected override ProjectSummaryReportDto LoadData()
    {
        // Only the summary DTO is fetched here. Currency and metric data are queried inside
        // CreateReport, so they are fetched each time the report is created rather than once per
        // load.
        var reportDto = ReportQueryService.GetProjectSummaryReport(new GetProjectSummaryReportRequest()).ReportDto;
        ReportOptions.SetData(reportDto);
        return reportDto;
    }

    protected override IReport CreateReport(ProjectSummaryReportDto reportDto)
    {
        // The main model must exist first, because both sub-report models are assigned onto its
        // properties before the report object is constructed.
        var reportModel = _reportModelFactory(reportDto, Resources.NameProjectSummaryReport).Create(ReportOptions);

        // When ShowCurrencySummary is false, CurrencyReport is left unassigned and no currency
        // query is made.
        if (ReportOptions.ReportOptionsModel.ShowCurrencySummary)
        {
            var currencyReportDto = ReportOptions.ReportOptionsModel.ShowCurrencySummary
                ? ReportQueryService.GetCurrencySummaryReport(new GetCurrencySummaryReportRequest()).ReportDto
                : null;

            // The currency model is built with the currency options, not with the main
            // ReportOptions.
            var currencyReportModel = _currencyReportModelFactory(currencyReportDto, string.Empty).Create(_currencyReportOptions);
            reportModel.CurrencyReport = currencyReportModel;
        }

        // Metrics are handled independently of the currency flag; the helper may leave
        // MetricReport unassigned.
        CreateMetricsSubReportModel(reportModel);
        return new ProjectSummaryReport(reportModel);
    }


    /// <summary>
    /// Attaches a metric summary built only from the metrics ticked in the options. If none are
    /// ticked it returns before querying, so no service call is made and MetricReport stays
    /// unassigned.
    /// </summary>
    private void CreateMetricsSubReportModel(ProjectSummaryReportModel reportModel)
    {
        var currentlySelectedMetricsAsListOfItemSelectionModel = ReportOptions.Metrics.Where(metric => metric.IsSelected).ToList();
        if (!currentlySelectedMetricsAsListOfItemSelectionModel.Any())
            return;

        // Only the Ids are kept; they are matched against MetricId in the fetched DTO, so metrics
        // the service returns but the user did not select are dropped.
        var currentlySelectedMetrics = currentlySelectedMetricsAsListOfItemSelectionModel.Select(m=> m.Id).ToArray();

        // For example, with selected Ids 3 and 7 and a DTO holding 3 "Labor", 5 "Cost" and 7
        // "Area", the step below keeps 7 and 3, giving Area before Labor. A selected Id absent
        // from the DTO simply yields no entry. The DTO's Metrics array is replaced on the object
        // itself, so the factory only sees the trimmed, ordered list.
        var metricReportDto = ReportQueryService.GetMetricSummaryReport(new GetMetricSummaryReportRequest()).ReportDto;
       
        // Filter metrics based on selected IDs and order them alphabetically by MetricName
        metricReportDto.Metrics = metricReportDto.Metrics
                                            .Where(metric => currentlySelectedMetrics.Contains(metric.MetricId))
                                            .OrderBy(metric => metric.MetricName)
                                            .ToArray();
        
        // The factory receives the trimmed DTO and the metric options. If none of the selected Ids
        // appear in the DTO, it still gets a DTO whose Metrics array is empty.
        var metricSummaryReportModel = 
            _metricReportModelFactory(metricReportDto, string.Empty).Create(_metricReportOptions);

        reportModel.MetricReport = metricSummaryReportModel;

    }   
}
