/*
 * Overhead cost code allocations report: the base fetches data through QueryReport, which calls
 * the server's overhead code allocations query, then keeps only lines whose items are selected in
 * the options and lays them out through CreateCodeAllocationsReport. The view id equals the one on
 * this report's refresh and save ribbon actions, which ties those buttons to this view.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;

/// <summary>
/// Report view for overhead cost code allocations; only lines whose items are selected in the options
/// filter are printed.
/// </summary>
[Report(ReportGroup.All, ReportArea.CostSchedule, "Overhead Cost Code Allocations", "Prints Code Allocations for Overhead Cost Schedule Items and Cost Estimates.", 5, "OCCAR")]
[ViewId("b730cf58-b2ee-4602-b705-c53ff7ba1e9c")]
[ReportDisplayOptionsModel(typeof(OverheadCostScheduleCodeAllocationsReportOptions))]
public sealed class OverheadCostCodeAllocationsReportViewModel
    : CostScheduleCodeAllocationsReportViewModelBase<
        OverheadCostCodeAllocationsReportOptionsViewModel,
        OverheadCostScheduleCodeAllocationsReportOptions,
        OverheadCostScheduleItemDataModel
    >
{
    /// <summary>
    /// The report name comes from resources and the options view model arrives already built;
    /// reportConfigurationToUse defaults to null, which the base accepts as nullable.
    /// </summary>
    public OverheadCostCodeAllocationsReportViewModel(
        IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService,
        IProjectQueryService projectQueryService,
        OverheadCostCodeAllocationsReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        IReportInformationModelFactory reportInfoFactory,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto? reportConfigurationToUse = null
    )
        : base(
            clientEventBroker,
            projectCommandService,
            projectQueryService,
            Resources.NameOverheadCostCodeAllocationsReport,
            reportOptions,
            securityProvider,
            reportQueryService,
            userSettingsProvider,
            reportConfigurationCommandService,
            modalDialogProvider,
            reportConfigurationsProvider,
            reportInfoFactory,
            formattingViewModelFactory,
            reportConfigurationToUse
        )
    {
    }

    /// <summary>
    /// The base's CreateReport calls this with lines already filtered to the selected items, and
    /// afterwards adds a "No Code Sets Exist" watermark to the returned report when the server sent
    /// no code sets.
    /// </summary>
    protected override CostScheduleCodeAllocationsReportBase<OverheadCostScheduleCodeAllocationsReportOptions> CreateCodeAllocationsReport(
        CostScheduleCodeAllocationsReportModel model,
        OverheadCostScheduleCodeAllocationsReportOptions reportOptionsModel,
        ReportInfoModel reportInfoModel
    ) => new OverheadCostCodeAllocationsReport(model, reportOptionsModel, reportInfoModel);

    /// <summary>
    /// The base's RefreshResults calls this with the current formatting, the selected code set id
    /// (null when none is chosen) and the ShowCostEstimateLines option. Only the Report part of the
    /// response is returned, and the base passes it on to the options only when it holds code sets.
    /// </summary>
    protected override CostScheduleCodeAllocationsReportDto QueryReport(
        FormattingDto formattingSettings,
        Guid? codeSetId,
        bool showCostEstimateLines
    ) =>
        this
            .ReportQueryService.GetOverheadCodeAllocationsReport(
                new GetOverheadCodeAllocationsReportRequest
                {
                    FormattingSettings = formattingSettings,
                    CodeSetId = codeSetId,
                    ShowCostEstimateLines = showCostEstimateLines,
                }
            )
            .Report;
}
