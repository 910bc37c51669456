/*
 * Drives the direct cost summary report: it fetches the report data, hands it to the options view
 * model and builds the printable report. LoadData queries the report service using the current
 * formatting settings. It then feeds the returned dto into ReportOptions via SetData before
 * handing it back. CreateReport turns that dto and the current options into a report model and
 * picks one of two report layouts. Project updates and changes to user column values can flag the
 * report as needing a refresh.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Projects;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CostSummary;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CostSummary;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CostSummary;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CostSummary.DirectCostSummary
{

	/// <summary>
	/// Registers the report under the cost schedule area with its display name, description and
	/// short code. It also ties the report to a fixed view id and names the display options model
	/// type.
	/// </summary>
	[Report(ReportGroup.All, ReportArea.CostSchedule, "Direct Cost Summary", "Prints the items included in the Direct Cost Summary window.", 0, "DCS")]
	[ViewId("C0DF4166-E493-4E39-811F-36484A8E1094")]
	[ReportDisplayOptionsModel(typeof(DirectCostSummaryReportDisplayOptionsModel))]
	public class DirectCostSummaryReportViewModel : ReportViewModel<DirectCostSummaryReportOptionsViewModel, CostSummaryReportDto>, IHandle<ProjectUpdatedClientMessage>, IHandle<DirectCostScheduleItemUserColumnValuesChangedClientMessage>, ISupportFormatting
	{

		/// <summary>
		/// Called with the report dto and the report name; the factory it returns builds the report
		/// model from ReportOptions in CreateReport.
		/// </summary>
		private readonly Func<CostSummaryReportDto, string, ICostSummaryReportModelFactory> _reportModelFactory;

		public DirectCostSummaryReportViewModel(IClientEventBroker clientEventBroker, DirectCostSummaryReportOptionsViewModel reportOptions, Func<CostSummaryReportDto, string, ICostSummaryReportModelFactory> reportModelFactory, 
            IReportQueryService reportQueryService, IUserSettingsProvider userSettingsProvider, 
            ISecurityProvider securityProvider, IReportConfigurationCommandService reportConfigurationCommandService, IModalDialogProvider modalDialogProvider,
            IReportConfigurationsProvider reportConfigurationsProvider, FormattingViewModel.Factory formattingViewModelFactory,
            ReportConfigurationDto reportConfigurationToUse = null) 
            : base(clientEventBroker, Resources.NameDirectCostSummaryReport, reportOptions, securityProvider, reportQueryService, userSettingsProvider,
				reportConfigurationCommandService,modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
		{
			_reportModelFactory = reportModelFactory;
			// One formatting view model is kept per report view model, and its settings are sent
			// with every data query in LoadData.
			FormattingViewModel = formattingViewModelFactory();
		}

        public FormattingViewModel FormattingViewModel { get; }

		public void Handle(ProjectUpdatedClientMessage message)
		{
			// Any project update requests a refresh, without checking what changed.
			NotifyOfRefreshRequired();
		}

		protected override CostSummaryReportDto LoadData()
		{
			var result = ReportQueryService.GetDirectCostSummaryReport(new() { FormattingSettings = FormattingViewModel.ToFormattingDto() });

			var reportDto = result.ReportDto;
			// The options receive the fresh dto before it is returned, so the item filter and
			// lookup lists reflect the same data the report is built from.
			ReportOptions.SetData(reportDto);
			return reportDto;
		}

		protected override IReport CreateReport(CostSummaryReportDto reportDto)
		{
			// The report model combines this dto with the current option selections.
			var reportModel = _reportModelFactory(reportDto, Resources.NameDirectCostSummaryReport).Create(ReportOptions);
			XtraReport report;

			// With resource type totals on, the full CostSummaryReport layout is used; otherwise
			// CostSummaryNoResourcesReport is used. Both are built from the same report model.
			if (ReportOptions.ReportOptionsModel.ShowResourceTypeTotals)
			{
				report = new CostSummaryReport(reportModel);
			}
			else
			{
				report = new CostSummaryNoResourcesReport(reportModel);
			}

			// Set watermark if the report has flas about the project errors.
			if (reportModel.ReportInformation.HasProjectErrors)
			{
				report.Watermark.CopyFrom(ReportWatermark.Create(Resources.HasProjectMessage, 24));
			}

			return report;
		}

		public void Handle(DirectCostScheduleItemUserColumnValuesChangedClientMessage message)
		{
			// With no user-defined columns, a change to column values cannot affect this report,
			// so no refresh is requested.
			if(ReportOptions.UserDefinedColumns.Items.IsNullOrEmpty())
				return;

			// Refreshes only when an updated column is one of the selected ones. For example,
			// selected {A,B} with updated {B,C} refreshes, but updated {C} alone does not.
			if (ReportOptions.UserDefinedColumns.SelectedItemIds.Any(id => message.UpdatedColumnIds.Contains(id)))
				NotifyOfRefreshRequired();
		}
	}
}
