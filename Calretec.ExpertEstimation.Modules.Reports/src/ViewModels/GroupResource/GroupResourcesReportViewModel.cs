/*
 * Builds the project group-resources report. LoadData fetches the report dto through the report
 * query service, sending the current formatting settings, and passes the same dto to the options
 * view model. CreateReport receives a dto of that type, turns it into a model with the injected
 * factory, and chooses one of two report layouts from the resources' cost estimate calculation
 * modes. A resource-results-calculated message only flags that a refresh is required.
 */
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.Resources;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource.QuantityModeOnly;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

using Properties = Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResource
{
	[Report(ReportGroup.All, ReportArea.Resources, "Group Resources", "Prints the Group Resource Cost Estimate details of all Group Resources in the project.", 1, "G")]
	[ViewId( "71999F4C-5620-4AFA-95FE-83921FC3EA43" )]
	[ReportDisplayOptionsModel(
		typeof( ProjectGroupResourcesReportDisplayOptionsModel ) )]
	public class GroupResourcesReportViewModel
		: ReportViewModel<
			GroupResourcesReportOptionsViewModel,
			ProjectGroupResourcesReportDto>,
			IHandle<ResourceResultsCalculatedClientMessage>,
		  ISupportFormatting
	{
		/// <summary>
		/// Turns the loaded dto plus the current report options into the model that either report
		/// layout is built from.
		/// </summary>
		private readonly IGroupResourcesReportModelFactory _reportModelFactory;
		public FormattingViewModel FormattingViewModel
		{
			get;
		}

		public GroupResourcesReportViewModel(
			IClientEventBroker clientEventBroker,
			IGroupResourcesReportModelFactory reportModelFactory,
			IReportQueryService reportQueryService,
			GroupResourcesReportOptionsViewModel reportOptions,
			ISecurityProvider securityProvider,
			IUserSettingsProvider userSettingsProvider,
			IReportConfigurationCommandService reportConfigurationCommandService,
			IModalDialogProvider modalDialogProvider,
			IReportConfigurationsProvider reportConfigurationsProvider,
			FormattingViewModel.Factory formattingViewModelFactory,
			ReportConfigurationDto reportConfigurationToUse = null )
			: base(
				clientEventBroker,
				Properties::Resources.NameGroupResourcesReport,
				reportOptions,
				securityProvider,
				reportQueryService,
				userSettingsProvider,
				reportConfigurationCommandService,
				modalDialogProvider,
				reportConfigurationsProvider,
				reportConfigurationToUse )
		{
			_reportModelFactory = reportModelFactory;
			// Created once per view model instance, so every LoadData call sends the formatting
			// settings as they stand at that moment.
			FormattingViewModel = formattingViewModelFactory();
		}

		protected override ProjectGroupResourcesReportDto LoadData()
		{
			var dto = ReportQueryService.GetProjectGroupResourcesReport(
					new GetProjectGroupResourcesReportRequest
					{
						FormattingSettings = FormattingViewModel.ToFormattingDto()
					} )
				.ReportDto;
			// The options view model is given the same dto before it is returned, so its state
			// matches the data just loaded.
			ReportOptions.SetData( dto );
			return dto;
		}

		/// <summary>
		/// Handled off the UI thread. It only flags the report as stale and does not reload data
		/// itself.
		/// </summary>
		[HandleInBackground]
		public void Handle(
			ResourceResultsCalculatedClientMessage
				message )
		{
			NotifyOfRefreshRequired();
		}

		protected override IReport CreateReport(
			ProjectGroupResourcesReportDto
				reportDto )
		{
			var model = _reportModelFactory.Create( reportDto, ReportOptions );
			// All is true for an empty collection, so a project with no group resources gets the
			// quantity-only layout. With three resources all in Quantity mode the quantity-only
			// layout is used. If even one resource uses another mode, the full
			// GroupResourcesReport is used.
			if( model.GroupResources.All(
					r
						=> r.CostEstimateCalulationMode
						   == CostEstimateCalculationMode.Quantity ) )
			{
				return new GroupResourcesQuantityModeOnlyReport( model, false );
			}

			return new GroupResourcesReport( model, false );
		}
	}
}
