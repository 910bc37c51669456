/*
 * Builds and maintains a ribbon dropdown of checkable items: one per carbon profile factor, one
 * per factor grouping total and a final Carbon Total, and keeps their checked state in step with
 * saved view layouts. Broker messages drive everything. Restore requests load the items if needed
 * and then check them from the layout's stored factor names. Store requests write the checked
 * names back, and factor update messages either rebuild the list or just refresh captions. Loading
 * waits until the carbon profiles provider is loaded, goes through a throttle, and uses a view
 * model that is fetched once through a client request and then cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CarbonFactors;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CarbonProfiles;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Constants;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Utils;
using Calretec.InterApp.UsageReporting;
using Serilog;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    public abstract class CarbonFactorParentActionBase : ScopedActionBase,
        IHandle<CarbonFactorsUpdatedClientMessage>,
        IHandle<CarbonProfilesProviderLoadingStatusChangedClientMessage>,
        IHandle<RestoreDynamicColumnsClientRequest>,
        IHandle<StoreDynamicColumnsClientRequest>,
        IDropdownButtonAction
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly FactorAction.Factory _factorActionFactory;
        private readonly ILifetimeReference _lifetimeReference;
        private readonly ILifetimeTracker _lifetimeTracker;
        private readonly ICarbonProfilesProvider _carbonProfilesProvider;
        private readonly IUsageLog _usageLog;
        private readonly Throttle _throttle = new Throttle(0, 1500);

        public BindableCollectionEx<RibbonItem> DynamicChildItems { get; } = new BindableCollectionEx<RibbonItem>(true);
        /// <summary>
        /// Snapshot array of the checked factor actions, in dropdown order, taken when the property
        /// is read.
        /// </summary>
        public IReadOnlyCollection<IHaveIdAndName> SelectedFactors => this.GetCurrentSelection().ToArray();
        /// <summary>
        /// Factor ids from the last completed load (totals excluded); the next load compares
        /// against them to find factors that have disappeared.
        /// </summary>
        private IReadOnlyCollection<Guid> _currentFactors = Array.Empty<Guid>();
        private ViewModel? _viewModel;
        /// <summary>
        /// True only after a restore request has finished; the provider-loaded handler loads only
        /// once this is set, so the first load normally comes from a restore.
        /// </summary>
        private bool _layoutRestored;
        private bool _isLoaded;

        protected CarbonFactorParentActionBase(IClientEventBroker clientEventBroker, ICarbonProfilesProvider carbonProfilesProvider, IUsageLog usageLog, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider, FactorAction.Factory factorActionFactory, ILifetimeReference lifetimeReference, ILifetimeTracker lifetimeTracker) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
            _carbonProfilesProvider = carbonProfilesProvider;
            _usageLog = usageLog;
            _factorActionFactory = factorActionFactory;
            _lifetimeReference = lifetimeReference;
            _lifetimeTracker = lifetimeTracker;
        }

        public void Handle(RestoreDynamicColumnsClientRequest message)
        {
            // Cleared for the duration of the restore and set again at the end, so the
            // provider-status handler sees a completed restore only after the checks below have
            // been applied.
            _layoutRestored = false;
            if (!_isLoaded)
            {
                // Load can return without building anything, for example when the provider is not
                // loaded yet; RestoreColumnLayout then works on whatever items already exist,
                // possibly none.
                Load();
            }

            RestoreColumnLayout(message.LayoutModel, message.RestoreLayout);
            message.IsHandled = true;
            _layoutRestored = true;
        }

        private void RestoreColumnLayout(IViewLayoutModel layoutModel, bool restoreLayout)
        {
            if (layoutModel is not IHaveFactorColumnsLayoutModel haveFactorColumnsLayoutModel)
            {
                throw new InvalidOperationException($"{layoutModel.GetType()} must implement {nameof(IHaveFactorColumnsLayoutModel)} to restore factor columns.");
            }

            // When restoreLayout is true, an empty list is passed and RestoreColumns unchecks
            // every item. When it is false, the layout's saved factor names are checked.
            var factorsToRestore = restoreLayout ? new List<string>() : haveFactorColumnsLayoutModel.FactorSelection;
            RestoreColumns(factorsToRestore);
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons)
                {
                    yield return reason;
                }

                // Once LoadThrottled has run, the collection always holds at least the Carbon
                // Total item, so a count of zero means no load has completed.
                if (DynamicChildItems.Count == 0)
                {
                    yield return "No Carbon Profile Factors exist in the current project.";
                }
            }
        }

        public void Handle(CarbonProfilesProviderLoadingStatusChangedClientMessage message)
        {
            if (message.Status != ProviderLoadedStatus.Loaded)
            {
                return;
            }

            // Before any restore has happened, this message does not load; the restore request
            // performs the first load instead.
            if (!_isLoaded && _layoutRestored)
            {
                this.Load();
            }
        }

        private void StoreDynamicColumnLayout(IViewLayoutModel layoutModel)
        {
            if (layoutModel is IHaveFactorColumnsLayoutModel haveFactorColumns)
            {
                // Names are stored, not ids, and RestoreColumns matches on Name, so renaming a
                // factor drops it from saved layouts.
                haveFactorColumns.FactorSelection = this.GetCurrentSelection().Select(item => item.Name).ToList();
            }
        }

        private IEnumerable<IHaveIdAndName> GetCurrentSelection()
        {
            foreach (var ribbonItem in DynamicChildItems)
            {
                if (ribbonItem.Action is FactorAction factorAction && factorAction.IsChecked)
                {
                    yield return factorAction;
                }
            }
        }

        private ViewModel? GetViewModel()
        {
            if (_viewModel is null)
            {
                // The result is cached only when it is non-null; a null view model leaves
                // _viewModel empty, so the request is sent again on the next load.
                var request = new GetViewModelClientRequest(this.LockScope);
                _clientEventBroker.PublishClientRequest(request, true);
                _viewModel = request.ViewModel;
            }

            return _viewModel;
        }

        private void Load()
        {
            // When the provider is not loaded, nothing happens here; a later Loaded status message
            // retries, but only after a layout restore.
            if (!_carbonProfilesProvider.IsLoaded)
            {
                return;
            }

            try
            {
                _throttle.Limit(LoadThrottled);
            }
            catch (Exception ex)
            {
                // Exceptions from the throttled load are logged and swallowed, so callers such as
                // the message handlers carry on with the old items.
                Log.Error(ex, "Error loading Factor action");
            }
        }

        private void LoadThrottled()
        {
            var viewModel = this.GetViewModel();

            // The lifetime reference is checked here, inside the per-factor projection and again
            // before mutating the collection, so a build stops as soon as the tracked reference is
            // gone.
            if (viewModel is null || !_lifetimeTracker.Exists(_lifetimeReference))
            {
                return;
            }

            // Sorted by Grouping, then Name, so factors of the same grouping sit together in the
            // dropdown.
            var allFactors = _carbonProfilesProvider.GetAllFactors()
                .OrderBy(item => item.Grouping)
                .ThenBy(item => item.Name)
                .ToArray();

            var newUnitRibbonItems = allFactors
                .Select(factor =>
                {
                    if (!_lifetimeTracker.Exists(_lifetimeReference))
                    {
                        // Nulls returned here are dropped by WithoutNullElements; the check after
                        // the projection then abandons the whole load.
                        return null;
                    }

                    var id = factor.Id;
                    var actionName = factor.Name;
                    var header = factor.GetHeader();
                    return this.CreateRibbonItem(id, actionName, header, false, viewModel);
                })
                .WithoutNullElements()
                .ToArray();

            if (!_lifetimeTracker.Exists(_lifetimeReference))
            {
                return;
            }

            var factorIds = allFactors.Select(item => item.Id).ToArray();
            // Example: the previous factors were {A, B, C} and the provider now returns {A, C}, so
            // removedFactorIds is {B}. B's item is unchecked before the collection is replaced.
            var removedFactorIds = _currentFactors.Where(unit => !factorIds.Contains(unit)).ToArray();

            if (removedFactorIds.Length > 0)
            {
                foreach (var ribbonItem in DynamicChildItems)
                {
                    this.UncheckRemovedFactors(ribbonItem, removedFactorIds);
                }
            }

            // Final order is sorted factor items, then one item per grouping in dictionary
            // enumeration order, then Carbon Total last.
            this.DynamicChildItems.UpdateThenRefresh(collection =>
            {
                collection.ReplaceWith(newUnitRibbonItems);

                var factorIdByGrouping = _carbonProfilesProvider.FactorIdByGrouping;

                if (factorIdByGrouping is not null)
                {
                    AddGroupTotalItems(factorIdByGrouping, collection, viewModel);
                }

                collection.Add(CreateRibbonItem(CarbonConstants.CarbonFactorTotalId, "Carbon Total", "Carbon Total", true, viewModel));
            });

            // Updated only after the collection is rebuilt; _isLoaded set here stops restore
            // requests from loading again.
            _currentFactors = factorIds;
            _isLoaded = true;
        }

        private void AddGroupTotalItems(IDictionary<string, Guid> factorIdByGrouping, BindableCollectionEx<RibbonItem> collection, ViewModel viewModel)
        {
            foreach (var keyValue in factorIdByGrouping)
            {
                // The same text serves as the action name and the caption, so saved layouts
                // restore group totals by this heading.
                var caption = FactorAction.GetCarbonFactorGroupTotalHeading(keyValue.Key);

                collection.Add(this.CreateRibbonItem(keyValue.Value, caption, caption, true, viewModel));
            }
        }

        private CheckItem CreateRibbonItem(Guid factorId, string factorName, string caption, bool calculatedTotalColumn, ViewModel viewModel)
        {
            // calculatedTotalColumn is false for individual factors and true for group totals and
            // Carbon Total.
            var factorAction = _factorActionFactory.Invoke(factorId, factorName, calculatedTotalColumn);
            factorAction.SetRibbonActionStateContext(this.RibbonActionStateContext);
            factorAction.SetLockScope(this.LockScope);

            // The factor id is passed as the item's id, which the update handler uses to find
            // items by factor Id.
            var ribbonItem = new CheckItem(new Client.Infrastructure.Actions.GenericRibbonElementContext(ExpertEstimation.ClientInfrastructure.Content.IconSize.Small)
            {
                Caption = caption,
                RibbonAction = factorAction,
                Order = 0,
                KeyTip = string.Empty,
                Shortcut = string.Empty
            }, factorId)
            {
                Command = new ActionDelegateCommand(viewModel, factorAction, _usageLog)
            };

            return ribbonItem;
        }

        private void UncheckRemovedFactors(RibbonItem ribbonItem, Guid[] factorsToRemove)
        {
            if (ribbonItem.Action is FactorAction factorAction && factorAction.IsChecked && factorsToRemove.Contains(factorAction.Id))
            {
                factorAction.IsChecked = false;
            }
        }

        public void ClearColumns()
        {
            // Casts each item's Action to FactorAction directly, so an item holding any other
            // action type throws InvalidCastException.
            foreach (var ribbonItem in this.DynamicChildItems)
            {
                ((FactorAction)ribbonItem.Action).IsChecked = false;
            }
        }

        public void RestoreColumns(IList<string> factorsToRestore)
        {
            // A null or empty list unchecks every item rather than leaving the current checks.
            if (factorsToRestore.IsNullOrEmpty())
            {
                ClearColumns();
                return;
            }

            foreach (var ribbonItem in this.DynamicChildItems)
            {
                var factorAction = (FactorAction)ribbonItem.Action;
                // Every item is set explicitly. Example: with ["Steel", "Carbon Total"], those two
                // are checked and all others unchecked, whatever their previous state.
                factorAction.IsChecked = factorsToRestore.Contains(factorAction.Name);
            }
        }

        public void Handle(StoreDynamicColumnsClientRequest message)
        {
            this.StoreDynamicColumnLayout(message.LayoutModel);
        }

        public void Handle(CarbonFactorsUpdatedClientMessage message)
        {
            // Added, removed or regrouped factors change the item set, so the whole list is
            // rebuilt. Plain updates only rewrite the captions of items already present.
            if (message.Added.Count > 0 || message.Removed.Count > 0 || message.FactorGroupingsChanged)
            {
                this.Load();
            }
            else
            {
                foreach (var factor in message.Updated)
                {
                    // Factors with no matching item are skipped.
                    var ribbonItem = DynamicChildItems.FirstOrDefault(item => item.Id == factor.Id);

                    if (ribbonItem != null)
                    {
                        ribbonItem.Caption = factor.GetHeader();
                    }
                }
            }
        }
    }
}
