/*
 * Drives the quotation comparison details report. LoadData refreshes the options' selected
 * comparison, asks the report query service for the details DTO for that comparison (or for none),
 * and hands the DTO back to the options before returning it. CreateReport turns a DTO into a
 * printable report through a model factory looked up by the report's name. The class also
 * subscribes to thirteen comparison and quoter message types, and every handler reacts the same
 * way, by flagging that a refresh is required.
 */
using Caliburn.Micro;
using DevExpress.XtraReports;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Quotation;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.Dtos.Reports.Query;
using Calretec.ExpertEstimation.Dtos.Reports.QuotationComparison;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Models.OptionModels.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.QuotationComparisonDetails;
using Calretec.ExpertEstimation.Modules.Reports.Services.ModelFactories;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons;
using Calretec.ExpertEstimation.WebServices.Messages.QuotationComparisons.Quoter;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;
using System;
using _ProviderReportConfigurations = Calretec.ExpertEstimation.ClientInfrastructure.Providers.IReportConfigurationsProvider;
using _ProviderUserSettings = Calretec.ExpertEstimation.ClientInfrastructure.Providers.IUserSettingsProvider;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonDetails;

/// <summary>
/// Pairs a comparison's Guid with its name. Both are plain settable properties with no checks, so
/// Name may be null and Id may be Guid.Empty.
/// </summary>
public sealed class ComparisonViewModel
{
    public Guid Id { get; set; }

    public string Name { get; set; }
}

/// <summary>
/// The two attributes tie this view model to a fixed view id and to its display options model type.
/// The generic base is given the options view model and the DTO type that LoadData returns and
/// CreateReport consumes.
/// </summary>
[ViewId("D1241909-A9F6-46F2-9290-FB1982D8B9B2")]
[ReportDisplayOptionsModel(typeof(QuotationComparisonDetailsReportDisplayOptionsModel))]
public class QuotationComparisonDetailsReportViewModel :
    ReportViewModel<QuotationComparisonDetailsReportOptionsViewModel, QuotationComparisonsDetailsReportDto>,
    IHandle<QuotationComparisonQuoterFactorChangedMessage>,
    IHandle<QuotationComparisonQuoterNameChangedMessage>,
    IHandle<QuotationComparisonQuoterNotesChangedMessage>,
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
{
    /// <summary>
    /// Takes a string key and returns a model factory. CreateReport always passes the same key, the
    /// report's name resource.
    /// </summary>
    private readonly Func<string, IQuotationComparisonDetailsReportModelFactory> _reportModelFactory;

    /// <summary>
    /// Forwards every service to the base along with the report's name resource.
    /// reportConfigurationToUse defaults to null and is passed on unchanged.
    /// </summary>
    public QuotationComparisonDetailsReportViewModel(
        IClientEventBroker clientEventBroker,
        Func<string, IQuotationComparisonDetailsReportModelFactory> reportModelFactory,
        IReportQueryService reportQueryService,
        QuotationComparisonDetailsReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        _ProviderUserSettings userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        _ProviderReportConfigurations reportConfigurationsProvider,
        ReportConfigurationDto reportConfigurationToUse = null) : base(
        clientEventBroker,
        Resources.NameQuotationComparisonDetailsReport,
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

    protected override QuotationComparisonsDetailsReportDto LoadData()
    {
        // The selection is refreshed first so that the request below uses the current comparison
        // rather than one left from an earlier load.
        ReportOptions.SelectedComparison = ReportOptions.GetComparison();

        // A missing selection and a selection whose Id is Guid.Empty are treated alike, and both
        // send a null QuotationComparisonId. A selection with any other Id sends that Id.
        bool hasSelectedComparison = ReportOptions.SelectedComparison != null && ReportOptions.SelectedComparison.Id != Guid.Empty;
        var result = ReportQueryService.GetQuotationComparisonDetailsReport(
            new GetQuotationComparisonDetailsReportRequest
            {
                QuotationComparisonId = hasSelectedComparison
                    ? ReportOptions.SelectedComparison.Id
                    : default(Guid?)
            })
            .ReportDto;
        // The options receive the result before it is returned, so they hold the same DTO that the
        // report is later built from.
        ReportOptions.SetData(result);
        return result;
    }

    protected override IReport CreateReport(QuotationComparisonsDetailsReportDto reportDto)
    {
        // The factory builds the report model from both the DTO and the current options, so the
        // options at report-creation time, not only at load time, shape the report.
        return new QuotationComparisonDetailsReport(
            _reportModelFactory(Resources.NameQuotationComparisonDetailsReport).BuildModel(reportDto, ReportOptions));
    }
    
    /// <summary>
    /// Every handler below ignores its message and only calls NotifyOfRefreshRequired. Any change
    /// to a comparison or its quoters, and creating or deleting a comparison, therefore marks this
    /// report as needing a refresh.
    /// </summary>
    public void Handle(QuotationComparisonQuoterFactorChangedMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuoterNameChangedMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuoterNotesChangedMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuotersRemovedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuotersUpdatedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuoterCostEstimateUpdatedMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuoteResultsCalculatedClientMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonNameChangedMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonDescriptionChangedMessage message)
    {
        NotifyOfRefreshRequired();
    }

    public void Handle(QuotationComparisonQuoteConfirmedChangedMessage changedMessage)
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
}
