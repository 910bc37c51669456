/*
 * Produces the currency analysis report. LoadData fetches the report data from the query service
 * using the current formatting settings. It then pushes that data into the options view model, so
 * its currency list matches the codes in the data. CreateReport turns the data and those options
 * into a printable report through a model factory. The formatting view model is created once per
 * instance and read on every load, so formatting changes take effect on the next load.
 */
using System;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Reports.Currency;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.CurrencyAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.CurrencyAnalysis;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencyAnalysis;

/// <summary>
///     Class CurrencyAnalysisReportViewModel.
/// </summary>
/// <seealso cref="ReportViewModel&lt;CurrencyAnalysisReportOptionsViewModel, CurrencyAnalysisReportDto&gt;" />
[Report(ReportGroup.All, ReportArea.Project, "Currency Analysis", "Prints the breakdown of value used throughout the project for each currency.", 50, "CAR")]
[ViewId("D57D6C3E-32E6-4804-BC2B-C689385D17AC")]
[ReportDisplayOptionsModel(typeof(CurrencyAnalysisReportDisplayOptionsModel))]
public class CurrencyAnalysisReportViewModel :
    ReportViewModel<CurrencyAnalysisReportOptionsViewModel, CurrencyAnalysisReportDto>,
    ISupportFormatting
{
    /// <summary>
    /// Delegate that yields a model factory for a given report name; it is called again in each
    /// CreateReport, with the localized report name as the argument.
    /// </summary>
    private readonly Func<string, ICurrencyAnalysisReportModelFactory> _reportModelFactory;

    /// <summary>
    ///     Initializes a new instance of the CurrencyAnalysisReportViewModel class.
    /// </summary>
    /// <param name="clientEventBroker"></param>
    /// <param name="reportModelFactory"></param>
    /// <param name="reportQueryService"></param>
    /// <param name="reportOptions"></param>
    /// <param name="securityProvider"></param>
    /// <param name="userSettingsProvider"></param>
    /// <param name="reportConfigurationCommandService"></param>
    /// <param name="modalDialogProvider"></param>
    /// <param name="reportConfigurationsProvider"></param>
    /// <param name="formattingViewModelFactory"></param>
    /// <param name="reportConfigurationToUse"></param>
    public CurrencyAnalysisReportViewModel(IClientEventBroker clientEventBroker,
        Func<string, ICurrencyAnalysisReportModelFactory> reportModelFactory, IReportQueryService reportQueryService,
        CurrencyAnalysisReportOptionsViewModel reportOptions, ISecurityProvider securityProvider,
        IUserSettingsProvider userSettingsProvider, IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider, IReportConfigurationsProvider reportConfigurationsProvider,
        FormattingViewModel.Factory formattingViewModelFactory, ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker, Resources.NameCurrencyAnalysisReport, reportOptions,
            securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService,
            modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
    {
        _reportModelFactory = reportModelFactory;

        // Created once here and kept for the life of the view model; LoadData reads its settings
        // on every call, so it must exist before any load.
        FormattingViewModel = formattingViewModelFactory();
    }

    /// <summary>
    ///     Gets the formatting view model.
    /// </summary>
    /// <value>The formatting view model.</value>
    public FormattingViewModel FormattingViewModel { get; }

    /// <summary>
    ///     Loads the data.
    /// </summary>
    /// <returns></returns>
    protected override CurrencyAnalysisReportDto LoadData()
    {
        // The request carries only the formatting settings, and only the ReportDto is kept from
        // the response.
        var dto = ReportQueryService.GetCurrencyAnalysisReport(new GetCurrencyAnalysisReportRequest
            {FormattingSettings = FormattingViewModel.ToFormattingDto()}).ReportDto;

        // SetData adds items for currency codes that are new in the dto and drops items whose
        // codes are no longer present, leaving existing items and their selection as they were; a
        // new base-currency item is added selected and disabled. For example, with items USD and
        // EUR and a dto listing EUR and GBP, USD is removed, EUR keeps its state, and GBP is added
        // unselected unless it is the base currency.
        ReportOptions.SetData(dto);
        // The dto is returned unchanged after the options have been synced with it.
        return dto;
    }

    /// <summary>
    ///     Creates the report.
    /// </summary>
    /// <param name="reportDto"></param>
    /// <returns></returns>
    protected override IReport CreateReport(CurrencyAnalysisReportDto reportDto)
    {
        // The model is built from both the dto and the options view model, so the options'
        // currency selection can shape the report alongside the raw data.
        var report = new CurrencyAnalysisReport(
            _reportModelFactory(Resources.NameCurrencyAnalysisReport)
                .BuildModel(reportDto, ReportOptions));

        return report;
    }
}
