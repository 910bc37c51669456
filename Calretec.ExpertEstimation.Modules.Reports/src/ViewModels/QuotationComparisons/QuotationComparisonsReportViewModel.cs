/*
 * Backs the quotation comparisons report. LoadData fetches one report DTO from the report query
 * service and hands it to the options view model. CreateReport builds a model from that DTO and
 * the current options, using a factory looked up by the report's resource name, and wraps the
 * model in a QuotationComparisonsReport. Nine quotation comparison message types are handled, and
 * each handler ignores the message content and calls NotifyOfRefreshRequired. The class keeps one
 * piece of its own state: a flag, set in the constructor, that tells the options whether a saved
 * report configuration was supplied.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisons;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons
{
  /// <summary>
  /// The attributes give this view model a fixed view id and name
  /// QuotationComparisonsReportDisplayOptionsModel as its display options model type.
  /// </summary>
  [ViewId("89678F57-0509-4976-83C1-9E51EAD60E83")]
  [ReportDisplayOptionsModel(typeof(QuotationComparisonsReportDisplayOptionsModel))]
  public class QuotationComparisonsReportViewModel : ReportViewModel<QuotationComparisonsReportOptionsViewModel, QuotationComparisonsReportDto>,
      IHandle<QuotationComparisonNameUpdatedClientMessage>,
      IHandle<QuotationComparisonDescriptionChangedMessage>,
      IHandle<QuotationComparisonQuoteConfirmedChangedMessage>,
      IHandle<QuotationComparisonQuoterFactorChangedMessage>,
      IHandle<QuotationComparisonQuotersUpdatedClientMessage>,
      IHandle<QuotationComparisonCreatedMessage>,
      IHandle<QuotationComparisonDeletedClientMessage>,
      IHandle<QuotationComparisonValueChangedMessage>,
      IHandle<QuotationComparisonQuoteResultsCalculatedClientMessage>
  {
    /// <summary>
    /// A factory lookup keyed by a string. CreateReport always passes the report's resource name,
    /// so only that one key is ever requested here.
    /// </summary>
    private readonly Func<string, IQuotationComparisonsReportModelFactory> _reportModelFactory;
    /// <summary>
    /// True when the constructor received a non-null reportConfigurationToUse. It is not reassigned
    /// anywhere in this class, so every load passes the same value to ReportOptions.SetData.
    /// </summary>
    private bool _usingReportConfiguration;


    /// <summary>
    /// Every service goes straight to the base class, and the report name is fixed to
    /// Resources.NameQuotationComparisonsReport. Only the model factory and the configuration flag
    /// are kept here.
    /// </summary>
    public QuotationComparisonsReportViewModel(
        IClientEventBroker clientEventBroker,
        Func<string, IQuotationComparisonsReportModelFactory> reportModelFactory,
        IReportQueryService reportQueryService,
        QuotationComparisonsReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker, Resources.NameQuotationComparisonsReport, reportOptions, securityProvider, reportQueryService, userSettingsProvider, reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
    {
      _reportModelFactory = reportModelFactory;
      _usingReportConfiguration = reportConfigurationToUse != null;
    }

    protected override QuotationComparisonsReportDto LoadData()
    {
      // The request is sent with no properties set, and the ReportDto from the response is used as
      // is.
      var result = ReportQueryService.GetQuotationComparisonsReport(new GetQuotationComparisonsReportRequest()).ReportDto;

      // The options receive the fresh DTO and the flag before the DTO is returned. For example, a
      // view model built with a configuration passes true on every reload.
      ReportOptions.SetData(result, _usingReportConfiguration);

      return result;
    }
    protected override DevExpress.XtraReports.IReport CreateReport(QuotationComparisonsReportDto reportDto)
    {
      // The factory Func is invoked again on each call. Its model is built from the given DTO and
      // the ReportOptions as they stand at that moment.
      return new QuotationComparisonsReport(_reportModelFactory.Invoke(Resources.NameQuotationComparisonsReport).BuildModel(reportDto, ReportOptions));
    }

    /// <summary>
    /// Every handler in this class ignores its message and only calls NotifyOfRefreshRequired. The
    /// handlers differ only in which message type triggers the call.
    /// </summary>
    public void Handle(QuotationComparisonNameUpdatedClientMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonDescriptionChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuoteConfirmedChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuoterFactorChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuotersUpdatedClientMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonCreatedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonDeletedClientMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonValueChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuoteResultsCalculatedClientMessage message)
    {

      // Calculated quote results are treated the same way as any edit.
      NotifyOfRefreshRequired();
    }
  }
}
