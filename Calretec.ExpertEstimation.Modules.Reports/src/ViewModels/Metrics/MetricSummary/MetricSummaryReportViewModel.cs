/*
 * Drives the metric summary report. LoadData queries the report service and hands the DTO to the
 * options, which rebuild the metric selection. CreateReport narrows the DTO to the selected
 * metrics, sorted by name. It then builds the report model through the injected factory and wraps
 * it in a report, adding a watermark when the model reports project errors. Handlers for metric
 * name, description, maximum and minimum change messages each request a refresh, so the report is
 * rebuilt with current data.
 */
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Metrics;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.Metrics.MetricSummary;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.MetricSummary;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.MetricSummary;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using DevExpress.XtraReports;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Metrics.MetricSummary
{
    [ReportDisplayOptionsModel(typeof(MetricSummaryReportDisplayOptionsModel))]
    [ViewId("885D7987-5EDF-4FD2-90B9-088366211D8F")]
    public class MetricSummaryReportViewModel : ReportViewModel<MetricSummaryReportOptionsViewModel, MetricSummaryReportDto>,
        Caliburn.Micro.IHandle<MetricNameChangedClientMessage>,
        Caliburn.Micro.IHandle<MetricDescriptionChangedClientMessage>,
        Caliburn.Micro.IHandle<MetricMaximumChangedClientMessage>,
        Caliburn.Micro.IHandle<MetricMinimumChangedClientMessage>
    {
        /// <summary>
        /// Takes the DTO and report name and returns a model factory whose Create reads the current
        /// options.
        /// </summary>
        readonly Func<MetricSummaryReportDto, string, IMetricSummaryReportModelFactory> _reportModelFactory;
        /// <summary>
        /// True only when a report configuration was passed in, and cleared after the first load.
        /// </summary>
        bool _usingReportConfiguration;

        public MetricSummaryReportViewModel(
            IClientEventBroker clientEventBroker,
            IReportQueryService reportQueryService,
            Func<MetricSummaryReportDto, string, IMetricSummaryReportModelFactory> reportModelFactory,
            MetricSummaryReportOptionsViewModel reportOptions,
            ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            ReportConfigurationDto reportConfigurationToUse = null) : base(
            clientEventBroker,
            Resources.NameMetricSummaryReport,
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
            _usingReportConfiguration = reportConfigurationToUse is not null;
        }

        /// <summary>
        /// Runs the query and then SetData, so the options list always reflects the latest DTO
        /// before a report is created.
        /// </summary>
        protected override MetricSummaryReportDto LoadData()
        {
            var dto = ReportQueryService.GetMetricSummaryReport(new GetMetricSummaryReportRequest()).ReportDto;
            ReportOptions.SetData(dto, _usingReportConfiguration);
            // Later reloads pass false, so the configuration only affects the first load.
            _usingReportConfiguration = false;
            return dto;
        }

        /// <summary>
        /// Changes the given DTO in place by replacing its Metrics array with the filtered, sorted
        /// one.
        /// </summary>
        protected override IReport CreateReport(MetricSummaryReportDto summaryReportDto)
        {
            // Ids are copied to an array so the filter checks a fixed set of selected ids.
            var currentlySelectedMetrics = ReportOptions.Metrics
                .Where(selMetric => selMetric.IsSelected)
                .Select(mId => mId.Id)
                .ToArray();

            // Unselected metrics are dropped and the rest sorted by name. For example, Cost
            // (selected), Alpha (not selected) and Beta (selected) become Beta, Cost.
            summaryReportDto.Metrics = summaryReportDto.Metrics
                .Where(metric => currentlySelectedMetrics.Contains(metric.MetricId))
                .OrderBy(metric => metric.MetricName)
                .ToArray();

            var reportModel = _reportModelFactory(summaryReportDto, Resources.NameMetricSummaryReport)
                .Create(ReportOptions);

            var report = new MetricSummaryReport(reportModel);

            // The watermark comes from the resource message and appears only when the model flags
            // project errors.
            if (reportModel.ReportInformation.HasProjectErrors)
                report.Watermark.CopyFrom(
                    ReportWatermark.Create(Resources.HasProjectMessage, 24));
            
            return report;
        }
        
        /// <summary>
        /// Each metric change message only marks the report as needing a refresh and does not
        /// reload it directly.
        /// </summary>
        public void Handle(MetricNameChangedClientMessage message) => NotifyOfRefreshRequired();
        public void Handle(MetricDescriptionChangedClientMessage message) => NotifyOfRefreshRequired();
        public void Handle(MetricMaximumChangedClientMessage message) => NotifyOfRefreshRequired();
        public void Handle(MetricMinimumChangedClientMessage message) => NotifyOfRefreshRequired();
    }
}
