using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Views;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Enums;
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
[ViewId("b730cf58-b2ee-4602-b705-c53ff7ba1e9c")]
[ReportDisplayOptionsModel(typeof(OverheadCostScheduleCodeAllocationsReportOptions))]
public sealed class OverheadCostCodeAllocationsReportViewModel
    : CodeAllocationsReportViewModelBase<
        CostScheduleCodeAllocationsReportDto,
        OverheadCostCodeAllocationsReportOptionsViewModel
    >
{
    private readonly IReportInformationModelFactory _reportInfoFactory;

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
            reportConfigurationToUse
        )
    {
        this._reportInfoFactory = reportInfoFactory;
        this.FormattingViewModel = formattingViewModelFactory();
    }

    /// <summary>
    /// Returns null when no results have been fetched yet.
    /// </summary>
    protected override IReport? CreateReport(CostScheduleCodeAllocationsReportDto? reportDto)
    {
        if (reportDto is null)
            return null;

        // The "{0} - {1}" format string combines the report information with the name of the
        // selected code set.
        var reportInfoModel = this._reportInfoFactory.BuildModel(
            reportDto.HasProjectWarnings,
            reportDto.HasProjectErrors,
            reportDto.ProjectTenderNumber,
            this.ReportOptions.ReportOptionsModel,
            "{0} - {1}",
            this.ReportOptions.GetCodeSetName()
        );
        // The selection is read when the report is built, so changing the filter only needs a new
        // report, not a new server query.
        var selectedItems = this.GetSelectedScheduleItemIds();

        var report = new OverheadCostCodeAllocationsReport(
            this.GetReportModel(reportDto, selectedItems),
            this.ReportOptions.ReportOptionsModel,
            reportInfoModel
        );

        // Without code sets the report is still returned, with a watermark.
        if (!reportDto.CodeSets.IsNullOrEmpty())
            return report;

        report.Watermark.CopyFrom(
            Extensions.ReportWatermark.Create("No Code Sets Exist", additionalTextSize: 24)
        );
        return report;
    }

    /// <summary>
    /// The ShowCostEstimateLines option is sent to the server, so changing it needs a new query.
    /// </summary>
    protected override CostScheduleCodeAllocationsReportDto RefreshResults()
    {
        var reportDto = this
            .ReportQueryService.GetOverheadCodeAllocationsReport(
                new GetOverheadCodeAllocationsReportRequest
                {
                    FormattingSettings = this.FormattingViewModel.ToFormattingDto(),
                    CodeSetId = this.ReportOptions.ReportOptionsModel.SelectedCodeSetId,
                    ShowCostEstimateLines =
                        this.ReportOptions.ReportOptionsModel.ShowCostEstimateLines,
                }
            )
            .Report;

        // The options keep their previous items when no code sets come back.
        if (!reportDto.CodeSets.IsNullOrEmpty())
        {
            this.ReportOptions.SetData(reportDto);
        }

        this._refreshRequested = false;

        return reportDto;
    }

    public override void Handle(CodeSetUpdatedClientMessage message)
    {
        // With no code set selected, code set updates are ignored.
        if (
            !this.ReportOptions.ReportOptionsModel.SelectedCodeSetId.HasValue
            || this.ReportOptions.ReportOptionsModel.SelectedCodeSetId.Value != message.CodeSetId
        )
            return;

        this.NotifyOfRefreshRequired();
    }

    /// <summary>
    /// Uses a HashSet so each line's membership check in GetReportModel is constant-time.
    /// </summary>
    private HashSet<Guid> GetSelectedScheduleItemIds() =>
        this
            .ReportOptions.ItemsFilter.Items.Where(item => item.IsSelected)
            .Select(item => item.Id)
            .ToHashSet();

    /// <summary>
    /// Lines are filtered by item id; for example, with items A and B selected and lines A, B and C
    /// returned, only A and B are printed.
    /// </summary>
    private CostScheduleCodeAllocationsReportModel GetReportModel(
        CostScheduleCodeAllocationsReportDto reportDto,
        HashSet<Guid> selectedScheduleItemIds
    ) =>
        new(
            reportDto
                .Lines.Where(line => selectedScheduleItemIds.Contains(line.Id))
                .Select(line => (CostScheduleCodeAllocationsReportItemModel)line)
        );
}
