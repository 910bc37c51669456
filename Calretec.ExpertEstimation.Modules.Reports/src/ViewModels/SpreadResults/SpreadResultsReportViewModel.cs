/*
 * Shows the spread results report. It fetches the report data with the current formatting
 * settings, passes that data to its options view model, and builds the printable report from the
 * data and the options. It subscribes to spread change messages and flags that a refresh is needed
 * once a spread has been performed. The view id and the display options model type are given by
 * attributes on the class.
 */
using Caliburn.Micro;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.SpreadResults;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.SpreadResults;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadResults
{
	[ViewId("26B082A5-08B0-4663-8ADE-E895329FFA44")]
	[ReportDisplayOptionsModel(typeof(SpreadResultsDisplayOptionsModel))]
	public class SpreadResultsReportViewModel
		: ReportViewModel<SpreadResultsReportOptionsViewModel, SpreadResultsReportDto>,
			IHandle<SpreadChangedClientMessage>, ISupportFormatting
	{
		/// <summary>
		/// Called with the report DTO and the report name, and returns the factory that builds the
		/// report model.
		/// </summary>
		private readonly Func<SpreadResultsReportDto, string, ISpreadResultsReportModelFactory> _reportModelFactory;

		public SpreadResultsReportViewModel(
			IClientEventBroker clientEventBroker,
			IReportQueryService reportQueryService,
			Func<SpreadResultsReportDto, string, ISpreadResultsReportModelFactory> reportModelFactory,
			SpreadResultsReportOptionsViewModel reportOptions,
			ISecurityProvider securityProvider,
			IUserSettingsProvider userSettingsProvider,
			IReportConfigurationCommandService reportConfigurationCommandService,
			IModalDialogProvider modalDialogProvider,
			IReportConfigurationsProvider reportConfigurationsProvider,
			FormattingViewModel.Factory formattingViewModelFactory,
			ReportConfigurationDto reportConfigurationToUse = null)
			: base(clientEventBroker, Resources.NameSpreadResultsReport, reportOptions, securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
		{
			this._reportModelFactory = reportModelFactory;
			// Each report gets its own formatting instance, and its settings go with every data
			// request.
			this.FormattingViewModel = formattingViewModelFactory();
		}

		public FormattingViewModel FormattingViewModel { get; }
		protected override SpreadResultsReportDto LoadData()
		{
			var requestDto = new GetSpreadResultsReportRequest { FormattingSettings = this.FormattingViewModel.ToFormattingDto() };

			var dto = this.ReportQueryService.GetSpreadResultsReport(requestDto).ReportDto;

			// Options are loaded before the DTO is returned, so the item, unit and factor lists
			// match the data being reported.
			this.ReportOptions.SetData(dto);
			return dto;
		}

		protected override IReport CreateReport(SpreadResultsReportDto reportDto)
		{
			var reportFactory = this._reportModelFactory(reportDto, Resources.NameSpreadResultsReport);
			// RefreshRequired is passed in with the current options when the report model is
			// built.
			return new SpreadResultsReport(reportFactory.Create(this.ReportOptions, this.RefreshRequired));
		}

		public void Handle(SpreadChangedClientMessage message)
		{
			// Messages where no spread has been performed are ignored.
			if (message.HasSpreadBeenPerformed)
			{
				this.NotifyOfRefreshRequired();
			}
		}
	}
}
