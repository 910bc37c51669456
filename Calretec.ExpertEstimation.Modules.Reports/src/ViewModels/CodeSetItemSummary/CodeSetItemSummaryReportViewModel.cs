/*
 * Runs the code set item summary report screen. RefreshResults queries the report for the code set
 * selected in the options, optionally expanding group resources to a chosen depth. It refreshes
 * the options from the result when the result lists code sets, then clears the pending-refresh
 * flag. CreateReport turns a DTO into a report through a factory built for that DTO. Handle asks
 * for a refresh only when the updated code set is the one being reported on.
 */
using System;
using System.Linq;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Codes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CodeSetItemSummary;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CodeSetItemSummary;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetItemSummary;

/// <summary>
/// The code set item summary of the code set chosen in the options (the server picks one when none
/// is chosen), read from the report query service once code allocation results are up to date.
/// </summary>
[ViewId(ViewIdReference.CodeSetItemSummaryReportViewModelViewId)]
[ReportDisplayOptionsModel(typeof(CodeSetItemSummaryReportDisplayOptionsModel))]
[Report(ReportGroup.All, ReportArea.Codes, "Code Set Item Summary", "Prints the items and estimate lines allocated to each code of a Code Set, with their totals.", 2, "CSIS")]
public class CodeSetItemSummaryReportViewModel :
    CodeReportViewModelBase<CodeSetItemSummaryReportDto, CodeSetItemSummaryReportOptionsViewModel>
{
    /// <summary>
    /// Yields one factory per DTO. CreateReport invokes the delegate with each DTO, and the
    /// returned factory's Create then reads the options.
    /// </summary>
    private readonly Func<CodeSetItemSummaryReportDto, ICodeSetItemSummaryReportModelFactory> _reportModelFactory;

    public CodeSetItemSummaryReportViewModel(
        IClientEventBroker clientEventBroker,
        IProjectCommandService projectCommandService,
        IProjectQueryService projectQueryService,
        CodeSetItemSummaryReportOptionsViewModel reportOptions,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        Func<CodeSetItemSummaryReportDto, ICodeSetItemSummaryReportModelFactory> reportModelFactory,
        ISecurityProvider securityProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        ReportConfigurationDto reportConfigurationToUse = null) :
        base(
            clientEventBroker,
            projectCommandService,
            projectQueryService,
            Resources.NameCodeSetItemSummaryReport,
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

    protected override CodeSetItemSummaryReportDto RefreshResults()
    {
        var options = ReportOptions.ReportOptionsModel;
        // The accumulation level is the group resource depth only when exploding is on, and 0
        // otherwise. For example, ExplodeGroupResources true with GroupResourceDepth 3 sends 3,
        // and false with depth 3 sends 0.
        var reportDto = ReportQueryService.GetCodeSetItemSummaryReport(new GetCodeSetItemSummaryReportRequest
        {
            CodeSetId = options.SelectedItemId,
            MaxGroupResourceUsageAccumulationLevel = options.ExplodeGroupResources ? options.GroupResourceDepth : 0
        }).ReportDto;

        // Options are refreshed only from a result with at least one code set. A null DTO, null
        // CodeSets or an empty list leaves the previous option data in place, and the DTO is still
        // returned.
        if (reportDto?.CodeSets is not null && reportDto.CodeSets.Any())
        {
            ReportOptions.SetData(reportDto);
        }

        // Cleared after every query, whatever the query returned.
        _refreshRequested = false;
        return reportDto;
    }

    /// <summary>
    /// Updates to any other code set are ignored. Only a change to the code set chosen in the
    /// options marks the report as needing a refresh.
    /// </summary>
    public override void Handle(CodeSetUpdatedClientMessage message)
    {
        if (ReportOptions.ReportOptionsModel.SelectedItemId != message.CodeSetId)
        {
            return;
        }
        NotifyOfRefreshRequired();
    }

    protected override IReport CreateReport(CodeSetItemSummaryReportDto reportDto)
    {
        // A null DTO, which RefreshResults can return, yields a null report, and no factory is
        // invoked.
        return reportDto is null
            ? null
            : new CodeSetItemSummaryReport(_reportModelFactory.Invoke(reportDto).Create(ReportOptions));
    }
}
