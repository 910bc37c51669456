/*
 * Drives the group resource code allocations report. RefreshResults asks the report query service
 * for the DTO, sending the current formatting settings and the selected code set. When the DTO
 * carries code sets, RefreshResults also hands it to the options view model. CreateReport turns
 * the DTO into a DevExpress layout through the model factory. Updates to the selected code set and
 * resource recalculations do not reload anything themselves; they only flag that a refresh is
 * required.
 */
using System.Linq;
using Autofac;
using Caliburn.Micro;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Views;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource;
using Calretec.ExpertEstimation.Modules.Reports.Reports.GroupResource.QuantityModeOnly;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.GroupResourceCodeAllocations;

/// <summary>
/// Registers the report under all groups in the cost schedule area with its title, description and
/// short code; the display options model type is declared separately below.
/// </summary>
[Report(ReportGroup.All, ReportArea.CostSchedule, "Group Resource Code Allocations", "Prints Code Allocations for Group Resources.", 7, "GRCAR")]
[ViewId("0468417B-EB02-4EF2-AF19-E48CCF7BEBBD")]
[ReportDisplayOptionsModel(typeof(GroupResourceCodeAllocationsReportOptions))]
public sealed class GroupResourceCodeAllocationsReportViewModel
    : CodeReportViewModelBase<
        GroupResourceCodeAllocationsReportDto,
        GroupResourceCodeAllocationsReportOptionsViewModel
    >,
        IHandle<CodeSetUpdatedClientMessage>,
        IHandle<ResourceResultsCalculatedClientMessage>,
        ISupportFormatting
{
    /// <summary>
    /// Builds the printable report model from a DTO together with the current options; CreateReport
    /// is its only user here.
    /// </summary>
    private readonly IGroupResourcesReportModelFactory _reportModelFactory;

    /// <summary>
    /// The display name comes from the module resources, and reportConfigurationToUse defaults to
    /// null and is passed unchanged to the base.
    /// </summary>
    public GroupResourceCodeAllocationsReportViewModel(
        IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService,
        IProjectQueryService projectQueryService,
        IGroupResourcesReportModelFactory reportModelFactory,
        IReportQueryService reportQueryService,
        GroupResourceCodeAllocationsReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto? reportConfigurationToUse = null
    )
        : base(
            clientEventBroker,
            projectCommandService,
            projectQueryService,
            Resources.NameGroupResourceCodeAllocationsReport,
            reportOptions,
            securityProvider,
            reportQueryService,
            userSettingsProvider,
            reportConfigurationCommandService,
            modalDialogProvider,
            reportConfigurationsProvider,
            reportConfigurationToUse
        )
    {
        this._reportModelFactory = reportModelFactory;
        // The formatting view model is created once per report view model, and its settings go out
        // with every refresh request.
        this.FormattingViewModel = formattingViewModelFactory();
    }

    public FormattingViewModel FormattingViewModel { get; }

    /// <summary>
    /// Returns null for a null DTO, so no layout is built when there are no results.
    /// </summary>
    protected override IReport? CreateReport(GroupResourceCodeAllocationsReportDto? reportDto)
    {
        if (reportDto is null)
            return null;

        // The factory receives the live options view model, so the model reflects whatever options
        // are set when the report is created.
        var reportModel = this._reportModelFactory.Create(reportDto, this.ReportOptions);
        // When every group resource uses CostEstimateCalculationMode.Quantity, the quantity-only
        // layout is used; an empty resource list also satisfies All and picks that layout.
        XtraReport report =
            reportModel.GroupResources.All(resource =>
                resource.CostEstimateCalulationMode == CostEstimateCalculationMode.Quantity
            )
                ? new GroupResourcesQuantityModeOnlyReport(reportModel, true)
                : new GroupResourcesReport(reportModel);

        // With code sets present the report is returned unchanged; without any, the layout is
        // still produced but stamped with a "No Code Sets Exist" watermark.
        if (!reportDto.CodeSets.IsNullOrEmpty())
            return report;

        report.Watermark.CopyFrom(
            Extensions.ReportWatermark.Create("No Code Sets Exist", 24)
        );
        return report;
    }

    /// <summary>
    /// The request is built from the options model's selected code set id, so that selection is
    /// read at the moment of refresh.
    /// </summary>
    protected override GroupResourceCodeAllocationsReportDto RefreshResults()
    {
        var response = this.ReportQueryService.GetGroupResourceCodeAllocationsReport(
            new GetGroupResourceCodeAllocationReportRequest
            {
                FormattingSettings = this.FormattingViewModel.ToFormattingDto(),
                CodeSetId = this.ReportOptions.ReportOptionsModel.SelectedCodeSetId,
            }
        );
        var reportDto = response.ReportDto;

        // Options are updated only when code sets come back, so an empty result leaves the options
        // view model as it was.
        if (!reportDto.CodeSets.IsNullOrEmpty())
        {
            this.ReportOptions.SetData(reportDto);
        }

        return reportDto;
    }

    public override void Handle(CodeSetUpdatedClientMessage message)
    {
        // Only refresh the results if the updated code set is the one we are currently viewing
        if (this.ReportOptions.ReportOptionsModel.SelectedCodeSetId != message.CodeSetId)
            return;
        // Only flags the report as needing a refresh; no query is issued from this handler.
        this.NotifyOfRefreshRequired();
    }

    /// <summary>
    /// Marked to be handled in the background, and unlike the code set handler it flags a refresh
    /// for every recalculation, whatever code set is selected.
    /// </summary>
    [HandleInBackground]
    public void Handle(ResourceResultsCalculatedClientMessage message) =>
        this.NotifyOfRefreshRequired();
}
