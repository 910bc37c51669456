/*
 * Builds the project analysis report. LoadData turns the saved display options into a request,
 * fetches the analysis from the report query service and hands the answer to the options view
 * model; CreateReport then passes that answer and the options to the model factory, whose model
 * the printed report uses. Grouping customisations are sorted into overhead and direct sets keyed
 * by customisation id.
 */
using System;
using System.Linq;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.ProjectAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectAnalysis;

/// <summary>
/// Project analysis report: the server analyses the project with the grouping customisations and
/// detail options chosen, and the model factory builds the printed model from its answer.
/// </summary>
[Report(ReportGroup.All, ReportArea.Project, "Project Analysis", "Print a detailed analysis of the costs, adjustments and margin breakdown within the project.", 15, "PA")]
[ViewId("9A4CA281-9588-47F3-A0D2-BA5CFE9F569B")]
[ReportDisplayOptionsModel(typeof(ProjectAnalysisReportDisplayOptionsModel))]
public class ProjectAnalysisReportViewModel : ReportViewModel<ProjectAnalysisReportOptionsViewModel, ProjectAnalysisReportDto>
{
    /// <summary>
    /// Used only by CreateReport, to turn the server's answer into the printed model.
    /// </summary>
    private readonly IProjectAnalysisReportModelFactory _reportModelFactory;

    public ProjectAnalysisReportViewModel(IClientEventBroker clientEventBroker,
                                          IProjectAnalysisReportModelFactory reportModelFactory,
                                          ProjectAnalysisReportOptionsViewModel reportOptions,
                                          ISecurityProvider securityProvider,
                                          IReportQueryService reportQueryService,
                                          IUserSettingsProvider userSettingsProvider,
                                          IReportConfigurationCommandService reportConfigurationCommandService,
                                          IModalDialogProvider modalDialogProvider,
                                          IReportConfigurationsProvider reportConfigurationsProvider,
                                          ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker,
               Resources.NameProjectAnalysisReport,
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

    protected override ProjectAnalysisReportDto LoadData()
    {
        // The options model is read afresh on every load, so a changed option takes effect the
        // next time data is loaded.
        var request = new GetProjectAnalysisReportRequest { ProjectAnalysisReportOptions = CreateOptionsDto(ReportOptions.ReportOptionsModel) };
        var reportDto = ReportQueryService.GetProjectAnalysisReportDto(request).ReportDto;
        // The options view model is updated from each answer before the dto goes back to the base,
        // and CreateReport later hands that same options view model to the factory.
        ReportOptions.SetData(reportDto);
        return reportDto;
    }

    /// <summary>
    /// No null check is made here, so the factory receives whatever dto the base passes in.
    /// </summary>
    protected override IReport CreateReport(ProjectAnalysisReportDto reportDto) =>
        new ProjectAnalysisReport(_reportModelFactory.BuildModel(reportDto, ReportOptions));

    /// <summary>
    /// The options the server analyses with: the detail flags, and each grouping customisation
    /// under its cost schedule, keyed by its id.
    /// </summary>
    private static ProjectAnalysisReportOptionsDto CreateOptionsDto(ProjectAnalysisReportDisplayOptionsModel options)
    {
        // Both sets start empty and are filled by the loop below; with no customisations they are
        // sent empty.
        var groupings = new ProjectAnalysisReportScheduleGroupingCustomisationDto();
        // A null Customisations list is treated as empty rather than throwing.
        foreach (var customisation in options.Customisations ?? Enumerable.Empty<ProjectAnalysisReportGroupingOptionsModel>())
        {
            // Only OverheadCostSchedule goes to the overhead set; every other schedule type lands
            // in the direct set. For example, a customisation with type OverheadCostSchedule and
            // id X is stored as groupings.Overhead[X].
            var target = customisation.ScheduleCustomisationType == CostScheduleType.OverheadCostSchedule
                ? groupings.Overhead
                : groupings.Direct;
            // The customisation itself goes to the dto constructor; GroupingId takes
            // UserDefineColumnId, and the code set, both display limits and both colours are
            // copied across.
            target[customisation.Id] = new ProjectAnalysisReportGroupingCustomisationDto(customisation.Customisation)
            {
                GroupingId = customisation.UserDefineColumnId,
                CodeSetId = customisation.CodeSetId,
                LimitDisplayedItemsCount = customisation.LimitDisplayedItemsCount,
                LimitDisplayedCategoryLevelsCount = customisation.LimitDisplayedCategoryLevelsCount,
                PrimaryColour = customisation.PrimaryColour,
                SecondaryColour = customisation.SecondaryColour
            };
        }

        // The five detail flags are copied as they stand; only the grouping customisations are
        // reshaped.
        return new ProjectAnalysisReportOptionsDto
        {
            HideZeroValueSummaryItems = options.HideZeroValueSummaryItems,
            ShowProvisionalSumDetails = options.ShowProvisionalSumDetails,
            ShowPostAdjustmentDetails = options.ShowPostAdjustmentDetails,
            ShowRiskOpportunitiesDetails = options.ShowRiskOpportunitiesDetails,
            ShowPreAdjustmentDetails = options.ShowPreAdjustmentDetails,
            ScheduleGroupingOptions = groupings
        };
    }
}
