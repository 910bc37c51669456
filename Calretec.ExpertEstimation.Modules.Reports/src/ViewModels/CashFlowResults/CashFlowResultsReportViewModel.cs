/*
 * Runs the cash flow results report screen. LoadData fetches the report DTO from the report query
 * service, passes it to the options view model through SetData, and returns it. CreateReport then
 * builds the printable report from a DTO and the current options through the injected model
 * factory. The options are filled from the DTO inside LoadData, and CreateReport reads both the
 * DTO and those options.
 */
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.Reports.CashFlow;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CashFlowResults;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CashFlowResults;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CashFlowResults;

/// <summary>
/// Cash flow results report: the results of the active cash flow, one row per period.
/// </summary>
[Report(ReportGroup.All, ReportArea.Project, "Cash Flow Results", "Prints the results of the currently active Cash flow.", 60, "CFRR")]
[ViewId("112C4E35-F962-482E-9578-C7AB8B1BE6C6")]
[ReportDisplayOptionsModel(typeof(CashFlowResultsReportDisplayOptionsModel))]
public class CashFlowResultsReportViewModel : ReportViewModel<CashFlowResultsReportOptionsViewModel, CashFlowResultsReportDto>
{
    /// <summary>
    /// Turns a DTO and the current options into the model the report layout binds to. It is used
    /// only in CreateReport.
    /// </summary>
    private readonly ICashFlowResultsReportModelFactory _reportModelFactory;

    /// <summary>
    /// The base receives every argument except the model factory, plus the report's resource name.
    /// reportConfigurationToUse is optional and is passed on unchanged.
    /// </summary>
    public CashFlowResultsReportViewModel(IClientEventBroker clientEventBroker,
                                          ICashFlowResultsReportModelFactory reportModelFactory,
                                          CashFlowResultsReportOptionsViewModel reportOptions,
                                          ISecurityProvider securityProvider,
                                          IReportQueryService reportQueryService,
                                          IUserSettingsProvider userSettingsProvider,
                                          IReportConfigurationCommandService reportConfigurationCommandService,
                                          IModalDialogProvider modalDialogProvider,
                                          IReportConfigurationsProvider reportConfigurationsProvider,
                                          ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker,
               Resources.NameCashFlowResultsReport,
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

    /// <summary>
    /// Cash-flow-specific text that the base uses for its calculation banner.
    /// </summary>
    protected override string CalculationBannerMessage => Resources.CashFlowCalculationRequiredMessage;

    protected override CashFlowResultsReportDto LoadData()
    {
        // The request sets no fields, so nothing narrows the query. The result is the report for
        // the currently active cash flow.
        var reportDto = ReportQueryService.GetCashFlowResultsReportDto(new GetCashFlowResultsReportRequest()).ReportDto;
        // Options are filled from each fresh DTO before it is returned, so the options match the
        // data LoadData hands back.
        ReportOptions.SetData(reportDto);
        return reportDto;
    }

    /// <summary>
    /// Each call builds a new model and a new report. Nothing is cached between calls.
    /// </summary>
    protected override IReport CreateReport(CashFlowResultsReportDto reportDto) =>
        new CashFlowResultsReport(_reportModelFactory.BuildModel(reportDto, ReportOptions));
}
