/*
 * Drives the code set report. RefreshResults queries the report service for the selected code set
 * and pushes the result into the options view model. CreateReport turns a DTO into a printable
 * report through the injected model factory. Two client messages can trigger a refresh. An update
 * only counts when it concerns the selected code set. An add or remove always counts, and a
 * removed selection is cleared first.
 */
using System;
using System.Linq;
using Caliburn.Micro;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetValues;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CodeSet;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetValues
{
	[Report(ReportGroup.All, ReportArea.Codes, "Code Set", "Prints the values of a Code Set and the totals allocated to each code.", 0, "CSR")]
	[ViewId("5A64EE29-3969-4771-8160-5CCEF55D80E6")]
	[ReportDisplayOptionsModel(typeof(CodeSetReportDisplayOptionsModel))]
	public class CodeSetReportViewModel : CodeReportViewModelBase<CodeSetReportDto, CodeSetReportOptionsViewModel>, IHandle<CodeSetsAddedOrRemovedClientMessage>
	{
		/// <summary>
		/// Invoked once for each report creation with the DTO and the report name, and the returned
		/// factory builds the model from the current options.
		/// </summary>
		private readonly Func<CodeSetReportDto, string, ICodeSetReportModelFactory> _reportModelFactory;

		public CodeSetReportViewModel(IClientEventBroker clientEventBroker,
			CodeSetReportOptionsViewModel reportOptions,
			Func<CodeSetReportDto, string, ICodeSetReportModelFactory> reportModelFactory,
			IReportQueryService reportQueryService,
			IProjectCommandService projectCommandService,
			IProjectQueryService projectQueryService,
			IUserSettingsProvider userSettingsProvider,
			ISecurityProvider securityProvider,
			IReportConfigurationCommandService reportConfigurationCommandService,
			IModalDialogProvider modalDialogProvider,
			IReportConfigurationsProvider reportConfigurationsProvider,
			ReportConfigurationDto reportConfigurationToUse = null)
			: base(clientEventBroker,
				projectCommandService,
				projectQueryService, Resources.NameCodeSetReport,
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

		protected override CodeSetReportDto RefreshResults()
		{
			// A null selection is sent as-is when nothing is chosen or the previous choice was
			// removed.
			var options = new GetSpecificCodeSetReportRequest { CodeSetId = ReportOptions.ReportOptionsModel.SelectedItemId };
			var result = ReportQueryService.GetSpecificCodeSetReport(options).ReportDto;

			// Options are only reloaded when at least one code set comes back, so an empty result
			// leaves the existing option lists unchanged.
			if (result.CodeSets != null && result.CodeSets.Any())
			{
				ReportOptions.SetData(result);
			}

			// Clears the pending-refresh flag only after the query and options update have
			// completed, and the DTO is returned even when it holds no code sets.
			_refreshRequested = false;
			return result;
		}

		public override void Handle(CodeSetUpdatedClientMessage message)
		{
			// With code set A selected, an update for code set B returns here; with nothing
			// selected every update is ignored.
			if (!ReportOptions.ReportOptionsModel.SelectedItemId.HasValue || ReportOptions.ReportOptionsModel.SelectedItemId.Value != message.CodeSetId)
			{
				return;
			}

			NotifyOfRefreshRequired();
		}

		protected override IReport CreateReport(CodeSetReportDto reportDto)
		{
			if (reportDto == null)
			{
				return null;
			}

			// The model is built from the DTO and the current options before the report is
			// created, so option changes take effect on the next creation.
			var model = _reportModelFactory(reportDto, Resources.NameCodeSetReport).Create(ReportOptions);

			var report = new CodeSetReport(model);
			if (reportDto.CodeSets != null && reportDto.CodeSets.Any())
			{
				return report;
			}

			// With no code sets, a report is still returned, built from the empty model, with this
			// text overlaid as a watermark.
			report.Watermark.CopyFrom(ReportWatermark.Create("No Code Sets Exist", 24));
			return report;
		}

		public void Handle(CodeSetsAddedOrRemovedClientMessage clientMessage)
		{
			// If code set A is selected and A is in Removed, the selection is cleared, so the
			// following refresh queries with a null id. Additions and other removals keep the
			// selection.
			if (ReportOptions.ReportOptionsModel.SelectedItemId.HasValue && clientMessage.Removed.Contains(ReportOptions.ReportOptionsModel.SelectedItemId.Value))
			{
				ReportOptions.ReportOptionsModel.SelectedItemId = null;
			}

			// Any add or remove requests a refresh, because the list of available code sets may
			// have changed even when the selection did not.
			NotifyOfRefreshRequired();
		}
	}
}
