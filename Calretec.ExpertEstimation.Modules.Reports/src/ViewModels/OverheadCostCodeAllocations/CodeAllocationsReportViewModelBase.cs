/*
 * Builds the code allocation reports. The generic base only adds a formatting view model to the
 * code report base, while the cost schedule subclass carries the flow. RefreshResults calls the
 * derived report's query with the current formatting, code set and cost estimate setting, hands
 * the answer to the options when it carries code sets, and clears the refresh request.
 * CreateReport prints only the lines whose schedule items are selected in the options' items
 * filter, and watermarks the report when the project has no code sets. A code set update message
 * triggers a refresh only for the code set being shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Formatting;
using Calretec.ExpertEstimation.Dtos.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;

/// <summary>
/// Base of the code allocation reports (direct, overhead, resource): the code report base (data
/// read after any scheduled code allocation calculation, refresh on code set changes) with the
/// formatting the derived reports send to the server.
/// </summary>
public abstract class CodeAllocationsReportViewModelBase<TReportDto, TReportOptionsViewModel>
    : CodeReportViewModelBase<TReportDto, TReportOptionsViewModel>, ISupportFormatting
    where TReportDto : CodeAllocationsReportDtoBase
    where TReportOptionsViewModel : class, IReportOptionsViewModel
{
    protected CodeAllocationsReportViewModelBase(
        IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService,
        IProjectQueryService projectQueryService,
        string reportName,
        TReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        ReportConfigurationDto reportConfigurationToUse)
        : base(clientEventBroker, projectCommandService, projectQueryService, reportName, reportOptions,
            securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService,
            modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
    {
    }

    /// <summary>
    /// The setter is protected so the cost schedule subclass can create this from its factory; the
    /// generic base constructor leaves it unset.
    /// </summary>
    public FormattingViewModel FormattingViewModel { get; protected set; }
}

/// <summary>
/// Base of the cost schedule code allocation reports (direct, overhead): only lines whose items
/// are selected in the options filter are printed. A derived report supplies its layout and its
/// query.
/// </summary>
public abstract class CostScheduleCodeAllocationsReportViewModelBase<TReportOptionsViewModel, TOptionsModel, TScheduleItem>
    : CodeAllocationsReportViewModelBase<CostScheduleCodeAllocationsReportDto, TReportOptionsViewModel>
    where TReportOptionsViewModel : CostScheduleCodeAllocationsReportOptionsViewModelBase<TOptionsModel, TScheduleItem>
    where TOptionsModel : CodeAllocationsReportOptionsBase, ICostScheduleCodeAllocationsReportOptions, new()
    where TScheduleItem : CostScheduleItemDataModel
{
    private readonly IReportInformationModelFactory _reportInfoFactory;

    protected CostScheduleCodeAllocationsReportViewModelBase(
        IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService,
        IProjectQueryService projectQueryService,
        string reportName,
        TReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        IReportInformationModelFactory reportInfoFactory,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto? reportConfigurationToUse
    )
        : base(
            clientEventBroker,
            projectCommandService,
            projectQueryService,
            reportName,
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
        // Each report gets its own formatting view model, whose settings RefreshResults sends with
        // every query.
        this.FormattingViewModel = formattingViewModelFactory();
    }

    /// <summary>
    /// The report's layout for the model.
    /// </summary>
    protected abstract CostScheduleCodeAllocationsReportBase<TOptionsModel> CreateCodeAllocationsReport(
        CostScheduleCodeAllocationsReportModel model, TOptionsModel reportOptionsModel, ReportInfoModel reportInfoModel);

    /// <summary>
    /// Asks the server for the report.
    /// </summary>
    protected abstract CostScheduleCodeAllocationsReportDto QueryReport(
        FormattingDto formattingSettings, Guid? codeSetId, bool showCostEstimateLines);

    protected override IReport? CreateReport(CostScheduleCodeAllocationsReportDto? reportDto)
    {
        // No data means no report, and the caller receives null.
        if (reportDto is null)
            return null;

        // Header information is built from the server's warning and error flags and tender number,
        // the options model, the format string and the selected code set's name, which is null
        // when none is selected.
        var reportInfoModel = this._reportInfoFactory.BuildModel(
            reportDto.HasProjectWarnings,
            reportDto.HasProjectErrors,
            reportDto.ProjectTenderNumber,
            this.ReportOptions.ReportOptionsModel,
            "{0} - {1}",
            this.ReportOptions.GetCodeSetName()
        );
        // A hash set keeps each line's membership test in GetReportModel a constant-time lookup.
        var selectedItems = this.GetSelectedScheduleItemIds();

        var report = this.CreateCodeAllocationsReport(
            this.GetReportModel(reportDto, selectedItems),
            this.ReportOptions.ReportOptionsModel,
            reportInfoModel
        );

        // When code sets exist the report is returned as built; only an empty or missing list gets
        // the watermark.
        if (!reportDto.CodeSets.IsNullOrEmpty())
            return report;

        // The watermark text "No Code Sets Exist" at size 24 is copied onto the report's own
        // watermark.
        report.Watermark.CopyFrom(
            Extensions.ReportWatermark.Create("No Code Sets Exist", 24)
        );
        return report;
    }

    protected override CostScheduleCodeAllocationsReportDto RefreshResults()
    {
        // The query receives the current formatting, the selected code set id (null when none is
        // selected) and whether cost estimate lines are shown.
        var reportDto = this.QueryReport(
            this.FormattingViewModel.ToFormattingDto(),
            this.ReportOptions.ReportOptionsModel.SelectedCodeSetId,
            this.ReportOptions.ReportOptionsModel.ShowCostEstimateLines
        );

        // An answer without code sets leaves the options as they were, including their code set
        // list and items filter.
        if (!reportDto.CodeSets.IsNullOrEmpty())
        {
            this.ReportOptions.SetData(reportDto);
        }

        // This is reached only after QueryReport returns; if the query throws, the flag stays set.
        this._refreshRequested = false;

        return reportDto;
    }

    public override void Handle(CodeSetUpdatedClientMessage message)
    {
        // Updates to other code sets are ignored, and so is any update while no code set is
        // selected.
        if (
            !this.ReportOptions.ReportOptionsModel.SelectedCodeSetId.HasValue
            || this.ReportOptions.ReportOptionsModel.SelectedCodeSetId.Value != message.CodeSetId
        )
            return;

        this.NotifyOfRefreshRequired();
    }

    private HashSet<Guid> GetSelectedScheduleItemIds() =>
        this
            .ReportOptions.ItemsFilter.Items.Where(item => item.IsSelected)
            .Select(item => item.Id)
            .ToHashSet();

    /// <summary>
    /// Lines whose Id is not selected are dropped, and the rest are converted to item models by an
    /// explicit cast, in the server's order.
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
