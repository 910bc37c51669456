/*
 * Drives the metric details report: it loads metric data using the formatting settings from its
 * own FormattingViewModel, keeps only the metrics selected in the options and builds the
 * DevExpress report from a model. _usingReportConfiguration is true only when a saved report
 * configuration was passed in. The first LoadData passes it to the options' SetData and then
 * clears it, so every later load passes false. CreateReport filters and sorts the DTO in place,
 * adds a watermark when the project has errors, and then calls LoadData again. Four metric change
 * messages each mark the report as needing a refresh.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics.MetricDetails;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.MetricDetails;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricDetails;

[ReportDisplayOptionsModel(typeof(MetricDetailsReportDisplayOptionsModel))]
[ViewId("E2078F90-A744-4034-9825-3084644491A9")]
public class MetricDetailsReportViewModel :
    ReportViewModel<MetricDetailsReportOptionsViewModel, MetricDetailsReportDto>,
    IHandle<MetricMinimumChangedClientMessage>,
    IHandle<MetricMaximumChangedClientMessage>,
    IHandle<MetricNameChangedClientMessage>,
    IHandle<MetricDescriptionChangedClientMessage>
{
    /// <summary>
    /// Takes the report DTO and the report name and returns a model factory for them.
    /// </summary>
    private readonly Func<MetricDetailsReportDto, string, IMetricDetailsReportModelFactory> _reportModelFactory;
    private bool _usingReportConfiguration;

    public MetricDetailsReportViewModel(
        IClientEventBroker clientEventBroker,
        IReportQueryService reportQueryService,
        Func<MetricDetailsReportDto, string, IMetricDetailsReportModelFactory> reportModelFactory,
        MetricDetailsReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto? reportConfigurationToUse = null)
        : base(clientEventBroker,
            Resources.NameMetricDetailsReport,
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
        // Stays true only until the first LoadData consumes it.
        _usingReportConfiguration = reportConfigurationToUse is not null;
        // One formatting view model is created per report view model; its settings go into every
        // data request.
        FormattingViewModel = formattingViewModelFactory();
    }

    public FormattingViewModel FormattingViewModel { get; }

    protected override MetricDetailsReportDto LoadData()
    {
        MetricDetailsReportDto report = ReportQueryService.GetMetricDetailsReport(
            new GetMetricDetailsReportRequest
            {
                FormattingSettings = FormattingViewModel.ToFormattingDto(),
            }).ReportDto;
        // This flag reaches SetData as true only on the first load after construction with a
        // configuration.
        ReportOptions.SetData(report, _usingReportConfiguration);
        _usingReportConfiguration = false;
        return report;
    }

    protected override IReport CreateReport(MetricDetailsReportDto detailsReportDto)
    {
        // Holds the Ids of the metric options marked IsSelected; the lambda named mId receives a
        // whole metric option.
        Guid[] currentlySelectedMetrics = ReportOptions.Metrics.Where(selMetric => selMetric.IsSelected).Select(mId => mId.Id).ToArray();
        // This overwrites the DTO's own Metrics array: with metrics id1 "Zeta", id2 "Alpha" and
        // id3, and only id1 and id2 selected, it becomes [Alpha, Zeta].
        detailsReportDto.Metrics = detailsReportDto.Metrics
            .Where(metric => currentlySelectedMetrics.Contains(metric.MetricId))
            .OrderBy(metric => metric.MetricName).ToArray();

        var model = _reportModelFactory(detailsReportDto, Resources.NameMetricDetailsReport).Create(ReportOptions);

        var report = new MetricDetailsReport(model);

        // Only a model that reports project errors gets the HasProjectMessage watermark.
        if (model.ReportInformation.HasProjectErrors)
        {
            report.Watermark.CopyFrom(Extensions.ReportWatermark.Create(Resources.HasProjectMessage, 24));
        }

        // This queries the service again and passes the new DTO to the options' SetData. Its
        // return value is discarded, so the returned report is still built from the filtered DTO.
        LoadData();
        return report;
    }

    /// <summary>
    /// Each of the four handlers ignores the message contents and only calls
    /// NotifyOfRefreshRequired.
    /// </summary>
    public void Handle(MetricDescriptionChangedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(MetricNameChangedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(MetricMaximumChangedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(MetricMinimumChangedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }
}
