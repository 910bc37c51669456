/*
 * Builds the printed Overhead Cost Summary report from data fetched through the report query
 * service. LoadData sends the current formatting settings and passes the returned DTO to the
 * options screen, so its lookup lists match the data. CreateReport then builds a report model from
 * that DTO and the user's option choices, and picks one of two layouts. The options view model is
 * shared state: LoadData fills it and CreateReport reads its selections. Project and user column
 * messages only mark the report as needing a refresh; neither handler rebuilds it.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.OverheadCostSummary
{
    using System;
    using System.Linq;

    using Caliburn.Micro;

    using ClientInfrastructure;
    using ClientInfrastructure.Attributes;
    using ClientInfrastructure.Dialogs;
    using ClientInfrastructure.Events.Messages.CostSchedule;
    using ClientInfrastructure.Events.Messages.Projects;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.ViewModels;

    using DevExpress.XtraReports;
    using DevExpress.XtraReports.UI;

    using Attributes;

    using Dtos.Reports;
    using Dtos.Reports.Query;

    using Extensions;

    using ExpertEstimation.Extensions;

    using Models.ReportModels.CostSummary;

    using Properties;

    using Extensions;
    using Reports.CostSummary;

    using Security;

    using Services.ModelFactories;

    using WebServices.Contracts;
    using WebServices.ReportConfiguration;

    [ReportDisplayOptionsModel(typeof(Models.OptionModels.CostSummary.OverheadCostSummaryReportDisplayOptionsModel))]
    [Report(ReportGroup.All, ReportArea.CostSchedule, "Overhead Cost Summary", "Prints the items included in the Overhead Cost Summary window.", 1, "OCS")]
    [ViewId("A0304F66-5654-4D24-9DCA-857D8D9D69E3")]
    public class OverheadCostSummaryReportViewModel
        : ReportViewModel<OverheadCostSummaryReportOptionsViewModel, CostSummaryReportDto>,
            IHandle<ProjectUpdatedClientMessage>,
            ISupportFormatting,
            IHandle<OverheadCostScheduleItemUserColumnValuesChangedClientMessage>
    {
        /// <summary>
        /// Takes the DTO and the report title and returns a model factory, so a new factory is made
        /// for each CreateReport call rather than reused across loads.
        /// </summary>
        private readonly System.Func<CostSummaryReportDto, string, ICostSummaryReportModelFactory> _reportModelFactory;

        public OverheadCostSummaryReportViewModel(

            IClientEventBroker clientEventBroker,
            OverheadCostSummaryReportOptionsViewModel reportOptions,
            System.Func<CostSummaryReportDto, string, ICostSummaryReportModelFactory> reportModelFactory,
            IReportQueryService reportQueryService,
            IUserSettingsProvider userSettingsProvider,
            ISecurityProvider securityProvider,
            IReportConfigurationCommandService reportConfigurationCommandService,
            IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider,
            FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null)
            : base(
                clientEventBroker,
                Resources.NameOverheadCostSummaryReport,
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

            // Created once per report view model, so formatting choices last across reloads of
            // this instance; LoadData reads them again for every request.
            FormattingViewModel = formattingViewModelFactory();
        }

        public FormattingViewModel FormattingViewModel { get; }

        protected override CostSummaryReportDto LoadData()
        {
            // Only the formatting settings are set here; option selections such as units or
            // factors are applied later, when CreateReport builds the model.
            var request = new GetOverheadCostSummaryReportRequest
            {
                FormattingSettings = FormattingViewModel.ToFormattingDto()
            };

            // SetData runs here during loading, so the options screen holds current lookups before
            // CreateReport reads ReportOptions.
            var dto = ReportQueryService.GetOverheadCostSummaryReport(request).ReportDto;
            ReportOptions.SetData(dto);

            return dto;
        }

        protected override IReport CreateReport(CostSummaryReportDto reportDto)
        {
            // Create reads ReportOptions at build time, so the selections in place when the report
            // is created decide its content.
            var reportModel = _reportModelFactory(reportDto, Resources.NameOverheadCostSummaryReport)
                .Create(ReportOptions);

            // Typed as the shared base so that either layout can go through the same watermark
            // step below.
            XtraReport report;

            // Two layouts: with resource type totals, or without resource columns at all.
            if (ReportOptions.ReportOptionsModel.ShowResourceTypeTotals)
            {
                report = new CostSummaryReport(reportModel);
            }
            else
            {
                report = new CostSummaryNoResourcesReport(reportModel);
            }

            // Projects with errors get a watermark at size 24 so the printed report shows the
            // results may be unreliable.
            if (reportModel.ReportInformation.HasProjectErrors)
                report.Watermark.CopyFrom(
                    ReportWatermark.Create(
                        Resources.HasProjectMessage,
                        24));

            return report;
        }

        /// <summary>
        /// Any project update marks the report stale without reloading immediately.
        /// </summary>
        public void Handle(ProjectUpdatedClientMessage message)
        {
            NotifyOfRefreshRequired();
        }

        public void Handle(OverheadCostScheduleItemUserColumnValuesChangedClientMessage message)
        {
            // With no user defined columns loaded, no column change can affect the report.
            if (ReportOptions.UserDefinedColumns.Items.IsNullOrEmpty())
            {
                return;
            }

            // Refresh only when a changed column is one the user selected; edits to unselected
            // columns leave the report unchanged.
            if (ReportOptions.UserDefinedColumns.SelectedItemIds.Any(id =>
                    message.UpdatedColumnIds.Contains(id)))
            {
                // For example, with selected column ids {3, 7}, a message updating {7} triggers a
                // refresh, while one updating only {5} does nothing.
                NotifyOfRefreshRequired();
            }
        }
    }
}
