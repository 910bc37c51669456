/*
 * Fills a ribbon dropdown with one button per saved layout configuration, sorted by name. The
 * dropdown is rebuilt whenever a RestoreDynamicColumnsClientRequest or
 * ConfigurationChangedClientMessage arrives. Each reload passes through a shared Throttle and then
 * reads every saved configuration from the repository. For each configuration, a load action built
 * by the subclass receives this action's lock scope and ribbon state context. It is then wrapped
 * in a ButtonWithDescriptionItem whose command runs it against the view model, which is fetched
 * once over the client event broker and cached for later reloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Repositories;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Utils;
using Calretec.InterApp.UsageReporting;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions.Layout;

[RibbonCaption("Layout")]
[RibbonToolTip("Layout options.")]
[RibbonGlyph("report_add", IconSize.Small | IconSize.Medium | IconSize.Large)]
[RibbonKeyTip("OL")]
public abstract class LayoutActionBase<TViewModel, TConfigurationStorageModel> :
    ScopedActionBase,
    IDropdownButtonAction,
    IHandle<RestoreDynamicColumnsClientRequest>,
    IHandle<ConfigurationChangedClientMessage>
    where TViewModel : ViewModel
    where TConfigurationStorageModel : ConfigurationStorageModelBase
{
    /// <summary>
    /// Shared by every call to Load, so reloads triggered by either handler go through the same
    /// limiter.
    /// </summary>
    private readonly Throttle _throttle = new(0, 1500);
    private readonly IUsageLog _usageLog;
    private TViewModel _viewModel;

    protected LayoutActionBase(
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider,
        IClientEventBroker clientEventBroker,
        ISavedConfigurationRepository<TConfigurationStorageModel> savedConfigurationRepository,
        IUsageLog usageLog)
        : base(securityProvider, productEditionProvider)
    {
        ClientEventBroker = clientEventBroker;
        SavedConfigurationRepository = savedConfigurationRepository;
        _usageLog = usageLog;
    }

    protected IClientEventBroker ClientEventBroker { get; }
    protected ISavedConfigurationRepository<TConfigurationStorageModel> SavedConfigurationRepository { get; }
    /// <summary>
    /// Rebuilt in full on each reload; its items are the dropdown buttons, one per saved
    /// configuration.
    /// </summary>
    public BindableCollectionEx<RibbonItem> DynamicChildItems { get; } = new(true);
    /// <summary>
    /// Called once per saved configuration on every reload, so a new load action is built each time
    /// the list is refreshed.
    /// </summary>
    protected abstract LoadLayoutActionBase<TConfigurationStorageModel> CreateLoadLayoutAction(Guid id, string name);
    protected abstract string NameOfConfiguration { get; }

    /// <summary>
    /// Catches only Throttle.ThrottleException and logs it with NameOfConfiguration; no other
    /// exception type is handled here.
    /// </summary>
    protected void Load()
    {
        try
        {
            _throttle.Limit(LoadThrottled);
        }
        catch (Throttle.ThrottleException e)
        {
            Log.Error(e, $"Error loading {NameOfConfiguration}");
        }
    }

    private void LoadThrottled()
    {
        // Resolved before any item is built so that every button's command shares one view model;
        // this throws if the view model cannot be obtained.
        TViewModel viewModel = GetViewModel();
        var configResults = SavedConfigurationRepository.GetAll();

        // The index is the position after sorting by Name, so configurations "B" and "A" get
        // indices 1 and 0. The query is deferred: load actions are created when the sequence is
        // enumerated, not at this assignment.
        IEnumerable<ButtonWithDescriptionItem> ribbonItems =
            configResults
                .OrderBy(item => item.Name)
                .Select((configuration, index) =>
                    CreateSavedConfigurationRibbonAction(index, configuration, viewModel));

        // Replaces the whole item set rather than merging, so deleted configurations drop out and
        // renamed ones take their new sorted place.
        DynamicChildItems.UpdateThenRefresh(collection => collection.ReplaceWith(ribbonItems));
    }

    private ButtonWithDescriptionItem CreateSavedConfigurationRibbonAction(
        int index,
        TConfigurationStorageModel configuration,
        TViewModel viewModel)
    {
        LoadLayoutActionBase<TConfigurationStorageModel> action =
            CreateLoadLayoutAction(configuration.Id, configuration.Name);

        // The child action gets this action's lock scope and state context; LoadLayoutActionBase
        // later publishes its load message with that scope.
        action.SetLockScope(LockScope);
        action.SetRibbonActionStateContext(RibbonActionStateContext);

        var component = new RibbonActionContextElement(
            index,
            action,
            configuration.Name,
            "SavedReportConfig",
            imageSize: IconSize.Small | IconSize.Medium | IconSize.Large);

        // The configuration Id is attached to the item alongside its display element.
        var buttonWithDescriptionItem = new ButtonWithDescriptionItem(component, configuration.Id)
        {
            Command = new ActionDelegateCommand(viewModel, action, _usageLog),
        };

        return buttonWithDescriptionItem;
    }

    /// <summary>
    /// Cached after the first success. A failed lookup throws and leaves the field null, so the
    /// next reload sends the request again. The request carries both the lock scope and the wanted
    /// type, and its result must cast to TViewModel.
    /// </summary>
    private TViewModel GetViewModel()
    {
        if (_viewModel is null)
        {
            var request = new GetViewModelClientRequest(LockScope, typeof(TViewModel));
            ClientEventBroker.PublishClientRequest(request);

            _viewModel = request.ViewModel as TViewModel;

            if (_viewModel is null)
            {
                throw new ExpertEstimationException(
                    $"{nameof(GetViewModelClientRequest)} failed to obtain View model of type {typeof(TViewModel)}.");
            }
        }

        return _viewModel;
    }

    /// <summary>
    /// Both handlers ignore the message contents and simply reload the list.
    /// </summary>
    public void Handle(RestoreDynamicColumnsClientRequest message)
    {
        Load();
    }

    public void Handle(ConfigurationChangedClientMessage message)
    {
        Load();
    }
}
