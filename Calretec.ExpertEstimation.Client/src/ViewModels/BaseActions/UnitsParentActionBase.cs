/*
 * Keeps a ribbon dropdown of check items, one per resource unit known to the units provider, and
 * reports which units are checked. The items are rebuilt through a throttle whenever the sorted
 * unit list differs from the one last built. The first load comes from a layout restore request. A
 * provider-loaded message only loads after a restore has finished, and a local-units update only
 * reloads once loaded. Restore and store requests copy checked units between the items and the
 * view's layout model. IsRate decides whether the unit part or the unit-rate part of that model is
 * used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Caliburn.Micro;
using FluentValidation;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Helpers;
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Commands;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.LifetimeTracking;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.UserSettings;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.RibbonModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Services;
using Calretec.ExpertEstimation.ClientInfrastructure.Validation;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Utils;
using Calretec.InterApp.UsageReporting;
using Serilog;

namespace Calretec.ExpertEstimation.Client.ViewModels.BaseActions
{
    [MinimumProductEdition(Editions.PremiumEdition)]
    public abstract class UnitsParentActionBase : ScopedActionBase,
        IHandle<
            LocalResourceUnitsUpdatedClientMessage>,
        IHandle<UnitsProviderLoadedClientMessage>,
        IHandle<RestoreDynamicColumnsClientRequest>,
        IHandle<StoreDynamicColumnsClientRequest>,
        IDropdownButtonAction
    {
        /// <summary>
        /// One check item per unit, in sorted unit order. It is replaced as a whole on each
        /// rebuild.
        /// </summary>
        public BindableCollectionEx<RibbonItem> DynamicChildItems { get; } = new BindableCollectionEx<RibbonItem>(true);
        /// <summary>
        /// Every load request goes through this throttle rather than rebuilding directly.
        /// </summary>
        private readonly Throttle _trottle = new Throttle(0, 1500);

        private readonly IClientEventBroker _clientEventBroker;
        private readonly UnitsAction.Factory _unitsActionFactory;
        private readonly ILifetimeReference _lifetimeReference;
        private readonly ILifetimeTracker _lifetimeTracker;
        private readonly IUnitsProvider _unitsProvider;
        private readonly IUsageLog _usageLog;

        /// <summary>
        /// Filled on first use by GetViewModel and reused afterwards, so the view model is
        /// requested only until a non-null one comes back.
        /// </summary>
        private ViewModel _viewModel;
        /// <summary>
        /// False while a restore request is being handled. It blocks provider-loaded messages from
        /// starting a load until a restore has completed.
        /// </summary>
        private bool _layoutRestored;
        /// <summary>
        /// Set once a load finds nothing new or finishes a rebuild. It stays false if the provider
        /// is not loaded, no view model is found or the lifetime reference has ended.
        /// </summary>
        private bool _isLoaded;
        private bool _isRate;
        /// <summary>
        /// Sorted unit names the current items were built from. While it is empty, a provider with
        /// no units counts as unchanged, so nothing is built.
        /// </summary>
        private IReadOnlyCollection<string> _orderedCurrentUnits = Array.Empty<string>();


        protected UnitsParentActionBase(IClientEventBroker clientEventBroker, IUnitsProvider unitsProvider,
            IUsageLog usageLog, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            UnitsAction.Factory unitsActionFactory, ILifetimeReference lifetimeReference, ILifetimeTracker lifetimeTracker) : base(
            securityProvider,
            productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
            _unitsProvider = unitsProvider;
            _usageLog = usageLog;
            _unitsActionFactory = unitsActionFactory;
            _lifetimeReference = lifetimeReference;
            _lifetimeTracker = lifetimeTracker;
        }

        /// <summary>
        /// Unit names of checked UnitsAction items. Any other actions are skipped by
        /// FilterUnitsColumn.
        /// </summary>
        private ISet<string> CurrentSelection => DynamicChildItems.Where(FilterUnitsColumn).Select(d => ((UnitsAction)d.Action).Unit).ToHashSet();
        public string[] SelectedChildUnits => CurrentSelection.ToArray();

        /// <summary>
        /// Notifies only on a real change. It is false by default; the rate subclass sets it to
        /// true in its constructor.
        /// </summary>
        public bool IsRate
        {
            get => _isRate;
            protected set
            {
                if (_isRate == value) return;
                _isRate = value;
                NotifyOfPropertyChange(nameof(IsRate));
            }
        }

        public void Handle(LocalResourceUnitsUpdatedClientMessage message)
        {
            if (_isLoaded && UnitsHaveChanged(out _)) Load();
        }

        /// <summary>
        /// The flag is cleared for the duration of the restore, so a provider-loaded message
        /// arriving meanwhile does not start a second load. The layout can only be applied to the
        /// items that exist when RestoreColumns runs.
        /// </summary>
        public void Handle(RestoreDynamicColumnsClientRequest message)
        {
            _layoutRestored = false;
            if (!_isLoaded) Load();
            RestoreColumnLayout(message.LayoutModel);
            message.IsHandled = true;
            _layoutRestored = true;
        }

        private void RestoreColumnLayout(IViewLayoutModel layoutModel)
        {
            // The two checks exclude each other through IsRate, so at most one selection list is
            // applied.
            if (IsUnitLayoutModel(IsRate,layoutModel, out var unitLayoutModel)) RestoreColumns(unitLayoutModel.UnitSelection);
            if (IsRateLayoutModel(IsRate, layoutModel, out var unitRatesLayoutModel)) RestoreColumns(unitRatesLayoutModel.UnitRateSelection);
        }

        public override IEnumerable<string> CanExecuteFailedReasons
        {
            get
            {
                foreach (var reason in base.CanExecuteFailedReasons) yield return reason;
                // An empty dropdown, for example a project with no units, becomes a reason the
                // action cannot run.
                if (DynamicChildItems.Count == 0) yield return ClientInfrastructure.Properties.Resources.NoUnitsInProject;
            }
        }

        public void Handle(UnitsProviderLoadedClientMessage clientMessage)
        {
            if (!_isLoaded && _layoutRestored) Load();
        }

        private void StoreDynamicColumnLayout(IViewLayoutModel layoutModel)
        {
            // Writes a fresh list of the checked units into whichever of the two model shapes
            // matches IsRate. If the model has neither shape, it is left untouched.
            if (IsUnitLayoutModel(IsRate, layoutModel, out var unitLayoutModel))
                unitLayoutModel.UnitSelection = CurrentSelection.ToList();
            if (IsRateLayoutModel(IsRate, layoutModel, out var unitRatesLayoutModel))
                unitRatesLayoutModel.UnitRateSelection = CurrentSelection.ToList();
        }

        private static bool IsUnitLayoutModel(bool isRate, IViewLayoutModel layoutModel,
            out IHaveUnitColumnsLayoutModel unitLayoutModel)
        {
            unitLayoutModel = null;

            // A rate action never treats the model as a plain unit layout, even when the model
            // implements both interfaces.
            if (isRate) return false;
            unitLayoutModel = layoutModel as IHaveUnitColumnsLayoutModel;

            return unitLayoutModel != null;
        }
        
        private static bool IsRateLayoutModel(bool isRate, IViewLayoutModel layoutModel,
            out IHaveUnitRateColumnsLayoutModel unitRatesLayoutModel)
        {
            unitRatesLayoutModel = null;

            if (!isRate) return false;
            unitRatesLayoutModel = layoutModel as IHaveUnitRateColumnsLayoutModel;

            return unitRatesLayoutModel != null;
        }

        private bool FilterUnitsColumn(RibbonItem ribbonItem)
        {
            if (ribbonItem.Action is not UnitsAction action || !action.IsChecked) return false;
            return true;
        }

        /// <summary>
        /// Asks the event broker for the view model of this action's lock scope. A null answer is
        /// not cached, so the next call asks again.
        /// </summary>
        private ViewModel GetViewModel()
        {
            if (_viewModel == null)
            {
                var request = new GetViewModelClientRequest(LockScope);
                _clientEventBroker.PublishClientRequest(request);
                _viewModel = request.ViewModel;
            }

            return _viewModel;
        }

        private void Load()
        {
            // Nothing happens before the provider is loaded, and _isLoaded stays false, so a later
            // restore or provider-loaded message can retry.
            if (!_unitsProvider.IsLoaded) return;

            try
            {
                // Errors from the throttled rebuild are logged here instead of reaching the
                // message handler.
                _trottle.Limit(LoadThrottled);
            }
            catch (Exception e)
            {
                Log.Error(e, "Error loading units action");
            }
        }

        private void LoadThrottled()
        {
            // If the sorted units still match, only the loaded flag is set and the existing items
            // are kept.
            if (!UnitsHaveChanged(out var orderedKnownUnits))
            {
                _isLoaded = true;
                return;
            }
            
            var viewModel = GetViewModel();
            // Without a view model no item command can be built, and a dead lifetime reference
            // means the owner is gone, so the load is skipped and stays pending.
            if (viewModel == null || !_lifetimeTracker.Exists(_lifetimeReference)) return;
            
            var newUnitRibbonItems = orderedKnownUnits
                .Take(250) // A very high number, because UX would never allow such a high amount of units
                .Select(unit =>
                {
                    // Checked again for each unit, because the owner can end while items are being
                    // built. Null results are removed after the loop.
                    if (!_lifetimeTracker.Exists(_lifetimeReference)) return null;
                    
                    // Each action gets the same rate mode, ribbon state context and lock scope as
                    // this parent.
                    var action = _unitsActionFactory(unit, IsRate);
                    action.SetRibbonActionStateContext(RibbonActionStateContext);
                    action.SetLockScope(LockScope);
                    
                    var x = new CheckItem(new GenericRibbonElementContext(IconSize.Small)
                    {
                        Caption = unit,
                        RibbonAction = action,
                        Order = 0,
                        KeyTip = string.Empty,
                        Shortcut = string.Empty
                    })
                    {
                        Command = new ActionDelegateCommand(viewModel, action, _usageLog, string.Empty)
                    };

                    return x;
                })
                .WithoutNullElements()
                .ToArray();
            
            // If the lifetime ended during the loop, the collection is left as it was and no state
            // is updated.
            if (!_lifetimeTracker.Exists(_lifetimeReference)) return;

            // For example, if the old list is [kg, m3] and the new one is [kg], then m3 is
            // unchecked on its old item before that item is dropped by the replacement below.
            var unitsToRemove =  _orderedCurrentUnits.Where(unit => !orderedKnownUnits.Contains(unit)).ToArray();
            DynamicChildItems
                .Where(ribbonItem => ribbonItem.Action is UnitsAction action && action.IsChecked &&
                                     unitsToRemove.Contains(action.Unit))
                .ToArray()
                .ForEach(ribbonItem => { ((UnitsAction)ribbonItem.Action).IsChecked = false; });
            
            // New items start from a fresh action state, so earlier checks on surviving units are
            // not carried over by this step.
            DynamicChildItems.UpdateThenRefresh(c => c.ReplaceWith(newUnitRibbonItems));
            _orderedCurrentUnits = orderedKnownUnits;
            _isLoaded = true;
        }

        private bool UnitsHaveChanged(out string[] sortedKnownUnits)
        {
            // Sorting makes the comparison ignore provider order. [m3, kg] sorts to [kg, m3] and
            // matches a current list of [kg, m3], so nothing changes.
            sortedKnownUnits = _unitsProvider.AllResourceUnits.OrderBy(unit => unit).ToArray();
            return !sortedKnownUnits.SequenceEqual(_orderedCurrentUnits);
        }

        /// <summary>
        /// Every item's action is cast to UnitsAction and unchecked.
        /// </summary>
        public void ClearColumns() => DynamicChildItems.ForEach(ribbonItem => { ((UnitsAction)ribbonItem.Action).IsChecked = false; });

        public void RestoreColumns(IList<string> unitsToRestore)
        {
            // A null or empty list leaves every current check as it is instead of clearing them.
            if (unitsToRestore.IsNullOrEmpty()) return;
            // Only items that are checked or named in the list are touched, and each ends up
            // checked only if its unit is listed. With {kg} checked, restoring [m3] unchecks kg
            // and checks m3.
            DynamicChildItems
                .Where(d => ((ICheckButtonAction)d.Action).IsChecked || (d.Action as UnitsAction)?.Unit is {} unit && unitsToRestore.Contains(unit))
                .ToArray()
                .Select(u => (UnitsAction)u.Action)
                .ForEach<UnitsAction>(s => { s.IsChecked = unitsToRestore.Contains(s.Unit); });
        }
        
        /// <summary>
        /// Fills the layout model given by the caller with the current checked units.
        /// </summary>
        public void Handle(StoreDynamicColumnsClientRequest message) => StoreDynamicColumnLayout(message.LayoutModel);
    }
}
