/*
 * Abstract base for a report screen that asks a subclass for the report data, builds a report from
 * it and renders the document. It also keeps the banner messages for failed, out-of-date or
 * uncalculated reports. RefreshReport is the central path: it stops page building, calls LoadData,
 * stores the DTO, rebuilds the banners, then calls CreateReport and renders the result on the UI
 * thread. The current options model is obtained by publishing
 * GetCurrentReportOptionsModelClientRequest with LockScope and reading it back from the request;
 * close validation and saving a named configuration both use it. Export settings come from user
 * settings in Initialize, and later ExportPath changes are written back through the class's own
 * PropertyChanged handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using Caliburn.Micro;
using DevExpress.XtraPrinting.Caching;
using DevExpress.XtraReports;
using DevExpress.XtraReports.UI;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Reports;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Infrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Results;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.Modals;
using Calretec.ExpertEstimation.Dtos.Reports;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Modules.Reports.Messages.Messages;
using Calretec.ExpertEstimation.Modules.Reports.Properties;
using Calretec.ExpertEstimation.Modules.Reports.Reports.Base;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.ReportConfiguration;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels;

/// <summary>
/// Receives broker messages for refresh requests, changes to the options' dirty state,
/// save-configuration commands and global options updates.
/// </summary>
public abstract class ReportViewModel<TReportOptionsViewModel, TReportDto> : ReportViewModel,
    IHandle<RefreshClientRequest>,
    IHandle<ReportOptionsIsDirtyChangedClientMessage>,
    IHandle<SaveConfigurationClientMessage>,
    IHandle<OptionsUpdatedClientMessage>
    where TReportOptionsViewModel : class, IReportOptionsViewModel
    where TReportDto : ReportDto
{
    private readonly IModalDialogProvider _modalDialogProvider;
    private readonly IReportConfigurationsProvider _reportConfigurationsProvider;
    protected readonly IReportQueryService ReportQueryService;
    protected readonly IUserSettingsProvider UserSettingsProvider;
    protected readonly IReportConfigurationCommandService ReportConfigurationCommandService;
    private string _exportPath;
    private bool _exportHeadersToExcel;
    private TReportOptionsViewModel _reportOptions;
    /// <summary>
    /// Set by NotifyOfRefreshRequired or by a failed report in GetNewBannerMessages, and cleared at
    /// the start of RefreshReport.
    /// </summary>
    private bool _refreshRequired;
    /// <summary>
    /// Changed only through NotifyOfCalculationRequired and RemoveCalculationRequired;
    /// RefreshReport leaves it alone.
    /// </summary>
    private bool _calculationRequired;
    private TReportDto _reportDto;
    private ExpertEstimationReport _report;

    protected ReportViewModel(IClientEventBroker clientEventBroker,
        string reportName,
        TReportOptionsViewModel reportOptions,
        ISecurityProvider securityProvider,
        IReportQueryService reportQueryService,
        IUserSettingsProvider userSettingsProvider,
        IReportConfigurationCommandService reportConfigurationCommandService,
        IModalDialogProvider modalDialogProvider,
        IReportConfigurationsProvider reportConfigurationsProvider,
        ReportConfigurationDto reportConfigurationToUse) : base(clientEventBroker, securityProvider)
    {
        ReportQueryService = reportQueryService;
        UserSettingsProvider = userSettingsProvider;
        ReportConfigurationCommandService = reportConfigurationCommandService;
        _modalDialogProvider = modalDialogProvider;
        _reportConfigurationsProvider = reportConfigurationsProvider;
        // The property is assigned before the two calls below, which act on it, giving the options
        // this view model's LockScope and the starting configuration.
        ReportOptions = reportOptions;
        ReportOptions.SetLockScope(LockScope);
        ReportOptions.ConfigureOptionsModel(reportConfigurationToUse);
        DisplayName = reportName + " Report";
        // Every ExportPath change raises PropertyChanged and is persisted, including the
        // assignment made from settings in Initialize.
        PropertyChanged += PropertyUpdated;
    }

    public string ExportPath
    {
        get => _exportPath;
        set
        {
            // Ordinal comparison is case-sensitive, so "C:\Out" and "c:\out" count as different
            // values and raise a notification.
            if (string.Equals(_exportPath, value, StringComparison.Ordinal)) return;

            _exportPath = value;
            NotifyOfPropertyChange(() => ExportPath);
        }
    }

    public bool ExportHeadersToExcel
    {
        get => _exportHeadersToExcel;
        set
        {
            if (Equals(_exportHeadersToExcel, value)) return;

            _exportHeadersToExcel = value;
            NotifyOfPropertyChange(() => ExportHeadersToExcel);
        }
    }

    public TReportOptionsViewModel ReportOptions
    {
        get => _reportOptions;
        set
        {
            if (Equals(_reportOptions, value)) return;

            _reportOptions = value;
            NotifyOfPropertyChange(() => ReportOptions);
        }
    }

    public bool RefreshRequired => _refreshRequired;

    public bool CalculationRequired => _calculationRequired;

    protected TReportDto ReportDto
    {
        get => _reportDto;
        private set
        {
            if (Equals(_reportDto, value)) return;

            _reportDto = value;
            NotifyOfPropertyChange(() => ReportDto);
        }
    }
    
    public ExpertEstimationReport Report
    {
        get => _report;
        set
        {
            if (_report == value) return;

            _report = value;
            NotifyOfPropertyChange(() => Report);
        }
    }

    protected abstract TReportDto LoadData();

    protected abstract IReport CreateReport(TReportDto reportDto);

    /// <summary>
    /// When true, RefreshReport stops after loading data and updating the banners, so no report is
    /// created or rendered.
    /// </summary>
    public virtual bool EnableExperimentReportExportForThisReport => false;

    /// <summary>
    /// Because this is an iterator, nothing here runs until the caller enumerates it. The report is
    /// loaded before IsReady is set.
    /// </summary>
    public override IEnumerable<IResult> Initialize()
    {
        var optionsModel = UserSettingsProvider.GetSetting<OptionsModel>(m => m.Options);

        ExportPath = optionsModel.ReportOptions.ReportExportPath;
        ExportHeadersToExcel = optionsModel.ReportOptions.ExportHeadersToExcel;

        RefreshReport();

        IsReady = true;

        yield break;
    }

    /// <summary>
    /// If the current options model validates, the sequence ends empty and closing goes on.
    /// Otherwise a warning is shown and Stop.Now() is yielded.
    /// </summary>
    public override IEnumerable<IResult> GetCloseRoutine()
    {
        var request = new GetCurrentReportOptionsModelClientRequest(LockScope);
        ClientEventBroker.PublishClientRequest(request, true);

        if (request.OptionsModel.Validate()) yield break;

        Alert.OfWarning("Invalid Information", "The Report Options contain invalid information that must be resolved before the window can be closed.");
        yield return Stop.Now();
    }

    public bool CanCloseOptions
    {
        get
        {
            // While the screen is closing, validation is skipped and the options can always close.
            if (IsClosing) return true;

            var request = new GetCurrentReportOptionsModelClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, true);

            return request.OptionsModel.Validate();
        }
    }

    public void OptionsShown()
    {
        StopPageBuilding();
    }

    /// <summary>
    /// Clean options leave the report untouched. Dirty options are saved first, so the refresh uses
    /// the saved values.
    /// </summary>
    public virtual IEnumerable<IResult> OptionsHidden()
    {
        if (!ReportOptions.IsDirty) yield break;

        ReportOptions.Save();
        RefreshReport();
    }

    protected virtual string CalculationBannerMessage => Resources.CalculationRequiredMessage;

    /// <summary>
    /// Banners are added in the order error, calculation, out-of-date. A failure message also sets
    /// _refreshRequired, so one call with a failed report and a pending calculation returns three
    /// messages: the error and both warnings.
    /// </summary>
    protected override List<StaticClientMessage> GetNewBannerMessages()
    {
        var messages = new List<StaticClientMessage>();

        // The null-conditional yields null when no DTO is loaded yet, and "is true" treats that as
        // no failure.
        if (ReportDto?.ReportFailedMessage.IsNotNullOrWhiteSpace() is true)
        {
            var message = string.Format(Resources.ReportErrorFormattedString, ReportDto.ReportFailedMessage);
            messages.Add(new StaticClientMessage(message, AlertSeverity.Error));
            _refreshRequired = true;
        }

        if (_calculationRequired)
        {
            messages.Add(new StaticClientMessage(CalculationBannerMessage, AlertSeverity.Warning));
        }
        
        if (RefreshRequired)
        {
            messages.Add(new StaticClientMessage(Resources.OutOfDateMessage, AlertSeverity.Warning));
        }

        return messages;
    }

    public void NotifyOfRefreshRequired()
    {
        _refreshRequired = true;
        UpdateMessages();
    }

    public void NotifyOfCalculationRequired()
    {
        _calculationRequired = true;
        UpdateMessages();
    }

    public void RemoveCalculationRequired()
    {
        _calculationRequired = false;
        UpdateMessages();
    }

    public void Handle(RefreshClientRequest message)
    {
        // The request is marked handled before the refresh runs.
        message.IsHandled = true;
        RefreshReport();
    }
    
    protected void RefreshReport()
    {
        // The flag is cleared first, so the UpdateMessages call below drops the out-of-date banner
        // unless the new DTO reports a failure.
        _refreshRequired = false;
        StopPageBuilding();

        var reportDto = LoadData();
        // A null DTO returns here with the flag already cleared and page building already stopped,
        // but the previous ReportDto, banners and ReportModel are kept.
        if (reportDto is null)
            return;
        
        ReportDto = reportDto;

        UpdateMessages();
        
        if (EnableExperimentReportExportForThisReport)
            return;
        
        IReport report = CreateReport(reportDto);
        // A null report keeps the previous ReportModel, and the options stay dirty.
        if (report is null) 
            return;
        
        ReportModel = report;

        // Document creation runs on the UI thread. A CachedReportSource builds its document
        // asynchronously, and any other model uses the synchronous CreateDocument. The options are
        // marked clean inside this same callback.
        Execute.OnUIThread(() =>
        {
            switch (ReportModel)
            {
                case CachedReportSource cache:
                    cache.CreateDocumentAsync();
                    break;
                default:
                    ReportModel.CreateDocument();
                    break;
            }

            ReportOptions.IsDirty = false;
        });

        ReportOptions.OnReportCreated();
    }

    private void PropertyUpdated(object sender, PropertyChangedEventArgs e)
    {
        // Only the exact property name "ExportPath" triggers a save. Other properties are ignored.
        if (string.Equals(e.PropertyName, "ExportPath", StringComparison.Ordinal)) SaveReportExportPath();
    }

    /// <summary>
    /// Reads the whole OptionsModel, changes only the export path and stores it again, so the other
    /// stored options are kept.
    /// </summary>
    private void SaveReportExportPath()
    {
        var optionsModel = UserSettingsProvider.GetSetting<OptionsModel>(m => m.Options);
        optionsModel.ReportOptions.ReportExportPath = ExportPath;
        UserSettingsProvider.StoreSetting(m => m.Options, optionsModel);
    }

    private void StopPageBuilding()
    {
        ReportModel?.StopPageBuilding();
    }
    
    [HandleOnMainThread]
    public void Handle(SaveConfigurationClientMessage message)
    {
        // The names of existing configurations are handed to the dialog along with the new-name
        // prompt.
        string[] existingConfigNames = _reportConfigurationsProvider.Configurations.Select(static config => config.Name).ToArray();
        var saveConfigurationViewModel = new SaveConfigurationViewModel(ClientEventBroker, SecurityProvider, "Report Configuration", existingConfigNames);
        saveConfigurationViewModel.SetDisplayName("New Report Configuration Name");

        bool? result = _modalDialogProvider.ShowModal(saveConfigurationViewModel);
        // Only an explicit false cancels. A null dialog result goes on and saves the
        // configuration.
        if (result == false)
            return;

        string newName = saveConfigurationViewModel.NewName;

        var request = new GetCurrentReportOptionsModelClientRequest(LockScope);
        ClientEventBroker.PublishClientRequest(request, true);

        // The stored configuration records the full type name of the concrete subclass and of the
        // options model, together with the options model serialized to XML.
        ReportConfigurationCommandService.CreateReportConfiguration(new CreateReportConfigurationRequest
                                                                    {
                                                                        NewReportConfiguration = new ReportConfigurationDto
                                                                                                 {
                                                                                                     Name = newName,
                                                                                                     ReportViewModelType = GetType().FullName,
                                                                                                     ModelType = request.OptionsModel.GetType().FullName,
                                                                                                     SerializedModel = request.OptionsModel.XmlSerializeObject()
                                                                                                 }
                                                                    });
    }

    public void Handle(ReportOptionsIsDirtyChangedClientMessage message)
    {
        // Tells bindings to read CanCloseOptions again, which validates the current options model
        // anew.
        NotifyOfPropertyChange(() => CanCloseOptions);
    }

    public void Handle(OptionsUpdatedClientMessage message)
    {
        var optionsModel = UserSettingsProvider.GetSetting<OptionsModel>(m => m.Options);

        ExportHeadersToExcel = optionsModel.ReportOptions.ExportHeadersToExcel;
        // This raises the notification a second time, even when the value did not change.
        NotifyOfPropertyChange(() => ExportHeadersToExcel);
    }
}
