/*
 * Provides a generic base for quotation comparison report view models, parameterised by report,
 * model, display options, DTO and options types. LoadData is a template step: a subclass supplies
 * the DTO through GetReportDto, and the options view model receives it before it is returned.
 * CreateReport gets a model factory keyed by DisplayName, builds a model from the DTO and the
 * options, and then constructs the report from that model. Fourteen quotation comparison message
 * types are handled. Each handler ignores the message and calls NotifyOfRefreshRequired, and each
 * is virtual so a subclass can replace it.
 */
using System;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Models;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisons
{
  /// <summary>
  /// The constraints link the type parameters. TReportOptions must be an options view model over
  /// the same TReportDisplayOptions and TReportDto, and TReportDisplayOptions needs a public
  /// parameterless constructor.
  /// </summary>
  public abstract class QuotationComparisonsReportViewModelBase<TReport, TReportModel, TReportDisplayOptions, TReportDto, TReportOptions>
      : ReportViewModel<TReportOptions, TReportDto>,
      IHandle<QuotationComparisonQuoterFactorChangedMessage>,
      IHandle<QuotationComparisonQuoterNameChangedMessage>,
      IHandle<QuotationComparisonQuoterNotesChangedMessage>,
      IHandle<QuotationComparisonQuotersAddedClientMessage>,
      IHandle<QuotationComparisonQuotersRemovedClientMessage>,
      IHandle<QuotationComparisonQuotersUpdatedClientMessage>,
      IHandle<QuotationComparisonQuoterCostEstimateUpdatedMessage>,
      IHandle<QuotationComparisonQuoteResultsCalculatedClientMessage>,
      IHandle<QuotationComparisonNameChangedMessage>,
      IHandle<QuotationComparisonDescriptionChangedMessage>,
      IHandle<QuotationComparisonQuoteConfirmedChangedMessage>,
      IHandle<QuotationComparisonCreatedMessage>,
      IHandle<QuotationComparisonDeletedClientMessage>,
      IHandle<QuotationComparisonValueChangedMessage>
      where TReport : ExpertEstimationReport
      where TReportModel : IExpertEstimationReportModel
      where TReportDisplayOptions : ReportDisplayOptionsModel, new()
      where TReportDto : ReportDto
      where TReportOptions : ReportOptionsViewModel<TReportDisplayOptions, TReportDto>

  {
    /// <summary>
    /// A string-keyed lookup for model factories whose model, DTO and options types match this
    /// class's type parameters.
    /// </summary>
    private readonly Func<string, IReportModelFactory<TReportModel, TReportDto, TReportOptions>> _reportModelFactory;

    /// <summary>
    /// The constructor is protected because the class is abstract. Every argument except the
    /// factory goes to the base class unchanged.
    /// </summary>
    protected QuotationComparisonsReportViewModelBase(IClientEventBroker clientEventBroker, string reportName,
        TReportOptions reportOptions,
        ISecurityProvider securityProvider,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        Func<string, IReportModelFactory<TReportModel, TReportDto, TReportOptions>> reportModelFactory,
        ReportConfigurationDto reportConfigurationToUse = null)
        : base(clientEventBroker, reportName, reportOptions, securityProvider, reportQueryService, userSettingsProvider,
            reportConfigurationCommandService, modalDialogProvider, reportConfigurationsProvider, reportConfigurationToUse)
    {
      _reportModelFactory = reportModelFactory;
    }

    protected override DevExpress.XtraReports.IReport CreateReport(TReportDto reportDto)
    {
      // The factory is chosen by DisplayName, which comes from the base class. The lookup runs
      // again on every report creation.
      var model = _reportModelFactory.Invoke(DisplayName).BuildModel(reportDto, ReportOptions);
      // Creating the report is split into its own step so that a subclass can override only the
      // construction.
      return CreateReportFromModel(model);
    }

    protected virtual TReport CreateReportFromModel(TReportModel model)
    {
      // Activator looks for a public TReport constructor that accepts the model. If no such
      // constructor exists, the call throws MissingMethodException at run time rather than failing
      // at compile time.
      return (TReport)Activator.CreateInstance(typeof(TReport), model);
    }

    protected override TReportDto LoadData()
    {
      // The DTO comes from the subclass. A subclass must implement GetReportDto to return a usable
      // TReportDto.
      var reportDto = GetReportDto();
      // This uses the one-argument SetData, and the options are filled before the DTO is handed
      // back to the caller.
      ReportOptions.SetData(reportDto);
      return reportDto;
    }
    /// <summary>
    /// This is the only member a subclass must implement: it fetches the report data, for example
    /// through ReportQueryService.
    /// </summary>
    protected abstract TReportDto GetReportDto();

    /// <summary>
    /// The creation, deletion, name, description, value and quote confirmation handlers all react
    /// the same way, ignoring the payload and calling NotifyOfRefreshRequired.
    /// </summary>
    public virtual void Handle(QuotationComparisonCreatedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonDeletedClientMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonDescriptionChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonNameChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonValueChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonQuoteConfirmedChangedMessage changedMessage)
    {
      NotifyOfRefreshRequired();
    }

    /// <summary>
    /// The per-quoter changes to factor, cost estimate, name and notes likewise only call
    /// NotifyOfRefreshRequired.
    /// </summary>
    public virtual void Handle(QuotationComparisonQuoterFactorChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonQuoterCostEstimateUpdatedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonQuoterNameChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonQuoterNotesChangedMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonQuoteResultsCalculatedClientMessage message)
    {
      // Calculated quote results lead to the same call as any edit.
      NotifyOfRefreshRequired();
    }

    /// <summary>
    /// Messages reach this method through the IHandle subscription listed for the class.
    /// </summary>
    public virtual void Handle(QuotationComparisonQuotersAddedClientMessage message)
    {
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonQuotersRemovedClientMessage message)
    {
      // Adding, removing and updating quoters are handled as three separate message types, but all
      // three call NotifyOfRefreshRequired.
      NotifyOfRefreshRequired();
    }

    public virtual void Handle(QuotationComparisonQuotersUpdatedClientMessage message)
    {
      NotifyOfRefreshRequired();
    }
  }
}
