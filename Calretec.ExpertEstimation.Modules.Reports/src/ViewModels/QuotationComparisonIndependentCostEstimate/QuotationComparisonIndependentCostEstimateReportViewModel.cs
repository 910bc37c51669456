/*
 * Provides the independent cost estimate report for quotation comparisons by supplying one step to
 * a shared comparison-report base: fetching the report DTO. The request combines the comparison id
 * chosen in the options model with formatting settings taken from a formatting view model created
 * once in the constructor. Building the report model is left to the base, which receives the model
 * factory.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Models.ReportModels.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonIndependentCostEstimate;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;
using DevExpress.XtraReports;
using FormattingViewModel = Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.FormattingViewModel;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonIndependentCostEstimate;

/// <summary>
/// The five type arguments fix the report, report model, display options model, DTO and options
/// view model used by the shared base. GetReportDto is the only member overridden here.
/// </summary>
[ViewId("e80f78e2-3b2b-4a8d-8c5b-7e1cbfcf46f5")]
[ReportDisplayOptionsModel(typeof(QuotationComparisonIndependentCostEstimateReportDisplayOptionsModel))]
public class QuotationComparisonIndependentCostEstimateReportViewModel :
    QuotationComparisonsReportViewModelBase<QuotationComparisonIndependentCostEstimateReport,
        QuotationComparisonIndependentCostEstimateReportModel, QuotationComparisonIndependentCostEstimateReportDisplayOptionsModel,
        QuotationComparisonsIndependentCostEstimateReportDto, QuotationComparisonIndependentCostEstimateReportOptionsViewModel>
{
    /// <summary>
    /// Held as a private get-only property, so it can be assigned only in the constructor, and the
    /// same instance serves every request.
    /// </summary>
    private FormattingViewModel _formattingViewModel { get; }

    public QuotationComparisonIndependentCostEstimateReportViewModel(
        IClientEventBroker clientEventBroker,
        QuotationComparisonIndependentCostEstimateReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        Func<string, IQuotationComparisonIndependentCostEstimateReportModelFactory> reportModelFactory,
        FormattingViewModel.Factory formattingViewModelFactory,
        ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker,
            Resources.NameQuotationComparisonIndependentCostEstimateReport,
            reportOptions,
            securityProvider,
            reportQueryService,
            userSettingsProvider,
            reportConfigurationCommandService,
            modalDialogProvider,
            reportConfigurationsProvider,
            reportModelFactory,
            reportConfigurationToUse)
    {
        // The factory is called once per view model rather than once per request, so each load
        // converts this same instance.
        _formattingViewModel = formattingViewModelFactory();
    }

    protected override QuotationComparisonsIndependentCostEstimateReportDto GetReportDto()
    {
        // The SelectedComparisonId from the options model is passed through unchanged. The
        // formatting instance is converted to a DTO afresh on each call, so the request carries
        // its settings as they stand at that moment.
        return ReportQueryService.GetQuotationComparisonIndependentCostEstimateReport(
            new GetQuotationComparisonIndependentCostEstimateReportRequest
            {
                SelectedComparisonId = ReportOptions.ReportOptionsModel.SelectedComparisonId,
                FormattingSettings = _formattingViewModel.ToFormattingDto()
            })
            .ReportDto;
    }
}
