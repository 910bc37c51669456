/*
 * Builds the direct cost code allocations report view by specializing the shared cost schedule
 * code allocations report view model with the direct cost options view model, option model and
 * item model. The class adds only two overrides for the steps specific to direct costs.
 * QueryReport fetches the report data through the report query service.
 * CreateCodeAllocationsReport turns a prepared model into the printable
 * DirectCostCodeAllocationsReport. The attributes register the view as report "DCCAR" in the cost
 * schedule area and tie its display options to DirectCostScheduleCodeAllocationsReportOptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Views;
using Calretec.ExpertEstimation.Dtos.Formatting;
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Reports.CodeAllocations;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.DirectCostCodeAllocations;

/// <summary>
/// Report view for direct cost code allocations; only lines whose items are selected in the options
/// filter are printed.
/// </summary>
[Report(ReportGroup.All, ReportArea.CostSchedule, "Direct Cost Code Allocations", "Prints Code Allocations for Direct Cost Schedule Items and Cost Estimates.", 4, "DCCAR")]
[ViewId("c97bd4fb-b596-4b3e-90da-59ec5133c996")]
[ReportDisplayOptionsModel(typeof(DirectCostScheduleCodeAllocationsReportOptions))]
public sealed class DirectCostCodeAllocationsReportViewModel
    : CostScheduleCodeAllocationsReportViewModelBase<
        DirectCostCodeAllocationsReportOptionsViewModel,
        DirectCostScheduleCodeAllocationsReportOptions,
        DirectCostScheduleItemDataModel
    >
{
    /// <summary>
    /// All dependencies go straight to the base constructor. The only values this class supplies
    /// itself are the report name, read from Resources.NameDirectCostCodeAllocationsReport, and the
    /// optional reportConfigurationToUse. That value is null unless a caller passes a saved
    /// configuration.
    /// </summary>
    public DirectCostCodeAllocationsReportViewModel(
        IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService,
        IProjectQueryService projectQueryService,
        DirectCostCodeAllocationsReportOptionsViewModel reportOptions,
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
            Resources.NameDirectCostCodeAllocationsReport,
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
    /// Creates a new DirectCostCodeAllocationsReport on each call from the already built model, the
    /// option model and the report information. The declared return type is the shared base report
    /// type, so callers deal only with that base type.
    /// </summary>
    protected override CostScheduleCodeAllocationsReportBase<DirectCostScheduleCodeAllocationsReportOptions> CreateCodeAllocationsReport(
        CostScheduleCodeAllocationsReportModel model,
        DirectCostScheduleCodeAllocationsReportOptions reportOptionsModel,
        ReportInfoModel reportInfoModel
    ) => new DirectCostCodeAllocationsReport(model, reportOptionsModel, reportInfoModel);

    /// <summary>
    /// Copies the three arguments one to one into a GetDirectCodeAllocationsReportRequest and
    /// returns only the Report property of the response. The caller receives the result directly
    /// when the call returns. A null codeSetId is passed on as is, and showCostEstimateLines is
    /// forwarded as ShowCostEstimateLines without any change.
    /// </summary>
    protected override CostScheduleCodeAllocationsReportDto QueryReport(
        FormattingDto formattingSettings,
        Guid? codeSetId,
        bool showCostEstimateLines
    ) =>
        this
            .ReportQueryService.GetDirectCodeAllocationsReport(
                new GetDirectCodeAllocationsReportRequest
                {
                    FormattingSettings = formattingSettings,
                    CodeSetId = codeSetId,
                    ShowCostEstimateLines = showCostEstimateLines,
                }
            )
            .Report;
}
