/*
 * Maintains the grouping customisation chains for the direct and overhead cost schedules, kept in
 * one flat list where a child's Id is its parent's Id plus one. When an item's CustomisedGrouping
 * changes, the item-changed handler runs an ordered list of modification strategies. These fill in
 * a default code set or user column, trim the chain below an item set to None, or add an empty
 * child under a grouped last item. Double-clicking the grid edits the selected item through an
 * options popup, and LoadConfig validates and replaces the whole list. Removed user columns reset
 * and prune the chains that used them, and every published message carries LockScope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Caliburn.Micro;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Annotations;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectAnalysis;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectProperties;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ViewSpecific;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Analysis.Project;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.CodeSetLookup;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ProjectAnalysis.Options;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ProjectAnalysis.Options.Factories;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.UserColumnLookup;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using SelectionMode=System.Windows.Controls.SelectionMode;

namespace Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.ProjectAnalysis;

/// <summary>
/// Handles UserColumnsChangedClientMessage so that removing a user column resets the items using it
/// and prunes the items below them.
/// </summary>
public class ProjectAnalysisGroupingCustomisationViewModel
        : PropertyChangedBaseEx, IHaveLockScope,
        IHaveLockScopeBase, IHandle<UserColumnsChangedClientMessage>
{
    /// <summary>
    /// Options popup factories, picked in GridDoubleClick by matching ViewModelForGroupingType to
    /// the selected item's grouping.
    /// </summary>
    private readonly IEnumerable<IAnalysisGroupingOptionsViewModelFactory> _viewModelFactories;

    private readonly IClientEventBroker _clientEventBroker;

    private readonly IModalDialogProvider _modalDialogProvider;

    private Guid _lockScope;

    private GroupingCustomisationModel? _selectedItem;

    /// <summary>
    /// Holds both schedules' chains and the heading models; items are told apart by
    /// ScheduleCustomisationType and ordered within a schedule by Id.
    /// </summary>
    private readonly BindableCollectionEx<GroupingCustomisationModel> _items = new(true);

    /// <summary>
    /// Executed in list order on every CustomisedGrouping change, so the defaulting strategies can
    /// set an item back to None ahead of the trimming and child-adding strategies.
    /// </summary>
    private readonly List<ModificationStrategy> _modificationStrategies = [];

    public ProjectAnalysisGroupingCustomisationViewModel(
        Guid lockScope,
        IClientEventBroker clientEventBroker,
        IModalDialogProvider modalDialogProvider,
        IEnumerable<IAnalysisGroupingOptionsViewModelFactory> viewModelFactories,
        CodeSetLookupViewModel.Factory codeSetsLookupViewModelFactory,
        UserColumnLookupViewModel.Factory userColumnLookupViewModelFactory)
    {
        _clientEventBroker = clientEventBroker;
        _modalDialogProvider = modalDialogProvider;
        _viewModelFactories = viewModelFactories;

        // Set before anything can publish, since every message built here is scoped by LockScope.
        SetLockScope(lockScope);
        InitialiseModificationStrategies();

        // Defaults are added before subscribing to ItemChanged, so seeding the list neither runs
        // the strategies nor publishes a dirty message.
        _items.AddRange(GetDefaultCustomisation());
        _items.ItemChanged += ItemsItemChanged;

        CodeSetLookup = codeSetsLookupViewModelFactory();
        // Restricted to schedule user columns; its items supply the default column and the
        // validity check used by LoadConfig.
        UserColumnLookup = userColumnLookupViewModelFactory(UserColumnType.Schedule);
    }

    public Guid LockScope
    {
        get => _lockScope;
        private set
        {
            if (Equals(_lockScope, value))
            {
                return;
            }

            _lockScope = value;
            NotifyOfPropertyChange(nameof(LockScope));
        }
    }
    
    public CodeSetLookupViewModel CodeSetLookup
    {
        get;
    }

    public UserColumnLookupViewModel UserColumnLookup
    {
        get;
    }

    public void SetLockScope(Guid lockScope)
    {
        LockScope = lockScope;
    }

    public BindableCollectionEx<GroupingCustomisationModel> Items
    {
        get => _items;
    }
    
    public GroupingCustomisationModel? SelectedItem
    {
        get => _selectedItem;
        set
        {
            // Compared by reference, so assigning an equal but distinct model still raises the
            // notification.
            if (ReferenceEquals(_selectedItem, value))
            {
                return;
            }

            _selectedItem = value;
            NotifyOfPropertyChange(nameof(SelectedItem));
        }
    }


    /// <summary>
    /// Builds new instances on each call: two heading models and one empty root per schedule, Id 1
    /// with ParentId 0 for direct costs and Id 1001 with ParentId 1000 for overhead costs.
    /// </summary>
    private IEnumerable<GroupingCustomisationModel> GetDefaultCustomisation()
    {
        GroupingCustomisationModel[] defaultCustomisations =
        [
            new DirectCostHeadingModel(),
            new OverheadCostHeadingModel(),
            new GroupingCustomisationModel
            {
                Id = 1,
                ParentId = 0,
                ScheduleCustomisationType = CostScheduleType.DirectCostSchedule,
                CustomisedGrouping = CustomisedGroupingEnum.None
            },
            new GroupingCustomisationModel
            {
                Id = 1001,
                ParentId = 1000,
                ScheduleCustomisationType = CostScheduleType.OverheadCostSchedule,
                CustomisedGrouping = CustomisedGroupingEnum.None
            }
        ];

        return defaultCustomisations;
    }

    private void InitialiseModificationStrategies()
    {
        // Example in a direct chain of items 1 and 2: setting item 2 to UserDefines with columns
        // present fills its column id, and item 2 is then a grouped leaf, so item 3 is added.
        // Setting item 1 back to None removes items 2 and 3.
        _modificationStrategies.AddRange(
        [
            new ModificationStrategy
            {
                // Code-set items get a default code set, or are reset with a warning when none
                // exist or their schedule already has one.
                ExecutionCondition = (item, _) => item.CustomisedGrouping == CustomisedGroupingEnum.CodeSet,
                DoWork = SetCodeSetsColumnToDefaultIfNullOrInvalid
            },
            
            new ModificationStrategy
            {
                ExecutionCondition = (item, _) => item.CustomisedGrouping == CustomisedGroupingEnum.UserDefines,
                DoWork = SetUserDefinedColumnToDefaultIfNull
            },
            
            new ModificationStrategy
            {
                ExecutionCondition = (item, _) => !CanHaveChildCustomisation(item.CustomisedGrouping),
                DoWork = RemoveAllChildCustomisations
            },
            
            new ModificationStrategy
            {
                ExecutionCondition = (item, items) => IsLeafNode(item, items) && CanHaveChildCustomisation(item.CustomisedGrouping),
                DoWork = AddNewChildCustomisation
            }
        ]);
    }

    /// <summary>
    /// The child is numbered from its parent: item 1 yields child 2 with ParentId 1, and overhead
    /// item 1001 yields 1002. No grouping is assigned, so the child is the open slot for the next
    /// level.
    /// </summary>
    private void AddNewChildCustomisation(GroupingCustomisationModel item, BindableCollectionEx<GroupingCustomisationModel> items)
    {
        GroupingCustomisationModel newItem = new()
        {
            Id = item.Id + 1,
            ParentId = item.Id,
            ScheduleCustomisationType = item.ScheduleCustomisationType
        };
        items.Add(newItem);

        // Carries the parent item so that listeners in the same lock scope can react to the new
        // level.
        NewChildCustomisationAddedScopedClientMessage message = new(LockScope, item);
        _clientEventBroker.PublishClientMessage(message);
    }

    private void SetCodeSetColumnToNone(GroupingCustomisationModel currentGroupingItem)
    {
        currentGroupingItem.CodeSetId = null;
        currentGroupingItem.CustomisedGrouping = CustomisedGroupingEnum.None;
    }

    /// <summary>
    /// Removes every later item in the same schedule, that is, all descendants in the chain: for
    /// item 2 in a chain 1 to 4, items 3 and 4 go. Candidates are read from _items and removed from
    /// the passed list, which ExecuteModifications makes the same collection.
    /// </summary>
    private void RemoveAllChildCustomisations(GroupingCustomisationModel item, BindableCollectionEx<GroupingCustomisationModel> items)
    {
        GroupingCustomisationModel[] itemsToRemove = _items
            .Where(i => i.ScheduleCustomisationType == item.ScheduleCustomisationType && i.Id > item.Id).ToArray();

        // Skipping the empty case avoids a needless refresh of the bound collection.
        if (itemsToRemove.Any())
        {
            items.UpdateThenRefresh(i => i.RemoveRange(itemsToRemove));
        }
    }

    private void SetCodeSetsColumnToDefaultIfNullOrInvalid(GroupingCustomisationModel currentGroupingItem,
        IEnumerable<GroupingCustomisationModel> existingGroupingItems)
    {
        // With no code sets available, the item cannot keep its CodeSet grouping, so it is reset
        // and the user is warned.
        if (CodeSetLookup.Items.None())
        {
            SetCodeSetColumnToNone(currentGroupingItem);
            Alert.OfWarning(Properties.Resources.Analysis, Properties.Resources.ThereAreNoCodeSetsAvailableMessage);
            return;
        }

        // The count includes the current item, which already has CodeSet. Example: item 1 is
        // CodeSet and item 2 is changed to CodeSet, so the count is 2 and item 2 is reset.
        if(existingGroupingItems
            .Count(customisationModel => customisationModel is { CustomisedGrouping: CustomisedGroupingEnum.CodeSet, ScheduleCustomisationType: var customisationType } && customisationType == currentGroupingItem.ScheduleCustomisationType) > 1)
        {
            SetCodeSetColumnToNone(currentGroupingItem);
            Alert.OfWarning(Properties.Resources.Analysis, Properties.Resources.OnlyOneCodeSetCanBeSelectedPerScheduleMessage);
            return;
        }

        // An existing choice is kept; only a missing id falls back to the first available code
        // set.
        if (currentGroupingItem.CodeSetId is null)
        {
            currentGroupingItem.CodeSetId = CodeSetLookup.Items.First().Id;
        }
    }
    
    private void SetUserDefinedColumnToDefaultIfNull(GroupingCustomisationModel item,
        IEnumerable<GroupingCustomisationModel> items)
    {
        // Follows the same fallback as the code-set strategy, without the one-per-schedule limit.
        if (UserColumnLookup.Items.None())
        {
            SetUserDefinedColumnToNone(item);
            Alert.OfWarning(Properties.Resources.Analysis, Properties.Resources.ThereAreNoUserDefineColumnsInThisProjectMessage);
            return;
        }
        
        if(item.UserDefineColumnId is null)
        {
            item.UserDefineColumnId = UserColumnLookup.Items.First().Id;
        }
    }

    private void SetUserDefinedColumnToNone(GroupingCustomisationModel item)
    {
        item.UserDefineColumnId = null;
        item.CustomisedGrouping = CustomisedGroupingEnum.None;
    }

    /// <summary>
    /// Grid.DoubleClick event handler.
    /// </summary>
    ///
    /// <remarks>
    /// This handler method is called from Xaml.
    /// </remarks>
    [UsedImplicitly]
    public IEnumerable<IResult> GridDoubleClick()
    {
        // This is an iterator, so nothing in the body runs until the caller enumerates it; an
        // empty selection or an item with no grouping has nothing to edit.
        if (SelectedItem is null || SelectedItem.CustomisedGrouping == CustomisedGroupingEnum.None)
        {
            yield break;
        }
        
        // Falls back to the factory registered for None when no factory matches the selected
        // grouping.
        IAnalysisGroupingOptionsViewModelFactory? viewModelFactory = _viewModelFactories
            .FirstOrDefault(f => f.ViewModelForGroupingType == SelectedItem.CustomisedGrouping)
                                      ?? _viewModelFactories.FirstOrDefault(f =>
                                          f.ViewModelForGroupingType == CustomisedGroupingEnum.None);

        IAnalysisGroupingOptionsViewModel? newViewModel = viewModelFactory?.Build(SelectedItem);

        // Only popup view models can be shown modally; a missing factory or a non-popup result
        // ends here.
        if ((newViewModel is not PopupViewModel viewModel))
        {
            yield break;
        }

        // Changes apply only when the dialog returns true and the view model also reports success.
        if (_modalDialogProvider.ShowModal(viewModel) != true || !viewModel.CompletedSuccessfully)
        {
            yield break;
        }
        
        GroupingCustomisationModel newOptionsModel = newViewModel.BuildNewOptionsModel();

        // Dirty is flagged only when UpdateModel reports that the item actually changed.
        if (SelectedItem.UpdateModel(newOptionsModel))
        {
            _clientEventBroker.PublishClientMessage(new IsDirtyChangedClientMessage(LockScope, true));
        }
    }

    /// <summary>
    /// Any property change on any item marks the document dirty, but only a CustomisedGrouping
    /// change reshapes the chain.
    /// </summary>
    private void ItemsItemChanged(object? sender, NotifyCollectionItemChangeEventArgs<GroupingCustomisationModel> e)
    {
        if (e.PropertyName == nameof(GroupingCustomisationModel.CustomisedGrouping))
        {
            ExecuteModifications(e.Item);
        }

        _clientEventBroker.PublishClientMessage(new IsDirtyChangedClientMessage(LockScope, true));
    }

    private void ExecuteModifications(GroupingCustomisationModel item)
    {
        // Passes the live _items list, so strategies add and remove directly on the bound
        // collection.
        _modificationStrategies.ForEach(i => i.Execute(item, _items));
    }
    
    public void CleanUp()
    {
        // Notifications are switched off and the handler is detached before Clear, so emptying the
        // list runs no strategies and publishes no dirty message.
        _items.IsNotifying = false;
        _items.ItemChanged -= ItemsItemChanged;
        _items.Clear();
    }

    public void Handle(UserColumnsChangedClientMessage message)
    {
        // All resets and removals happen inside one update, so the bound view refreshes once.
        _items.UpdateThenRefresh(items =>
        {
            // Only items that carry a user column id can be affected by removed columns.
            GroupingCustomisationModel[] userColumnCustomisations =
                items.Where(i => i.UserDefineColumnId != null).ToArray();
            
            if (userColumnCustomisations.None())
            {
                return;
            }

            var userColumnIdsRemoved = message.Removed.Select(i => i.Id).ToHashSet();

            // The null-forgiving access holds because the earlier filter keeps only items with a
            // column id.
            List<GroupingCustomisationModel> customisationsReset = userColumnCustomisations
                .Where(i => userColumnIdsRemoved.Contains(i.UserDefineColumnId!.Value)).ToList();

            // Reset items stay in the list with no grouping and become the new ends of their
            // chains once the later items are pruned.
            customisationsReset.ForEach(i => i.CustomisedGrouping = CustomisedGroupingEnum.None);

            List<GroupingCustomisationModel> customisationsToPrune = [];
            // Each schedule is pruned on its own, because the two chains share the list but use
            // separate Id ranges.
            customisationsToPrune.AddRange(GetCustomisationToPrune(CostScheduleType.DirectCostSchedule, customisationsReset, _items));
            customisationsToPrune.AddRange(GetCustomisationToPrune(CostScheduleType.OverheadCostSchedule, customisationsReset, _items));

            if (customisationsToPrune.None())
            {
                return;
            }
            
            items.RemoveRange(customisationsToPrune);
            
            // Published only when items were actually removed.
            _clientEventBroker.PublishClientMessage(new IsDirtyChangedClientMessage(LockScope, true));
        });
    }
    
    private IEnumerable<GroupingCustomisationModel> GetCustomisationToPrune(
        CostScheduleType scheduleType,
        IEnumerable<GroupingCustomisationModel> customisationsReset,
        IEnumerable<GroupingCustomisationModel> items)
    {
        GroupingCustomisationModel[] filteredCustomisationsReset = customisationsReset.Where(i => i.ScheduleCustomisationType == scheduleType).ToArray();

        if (filteredCustomisationsReset.None())
        {
            // An empty result means that nothing is pruned in this schedule.
            return Array.Empty<GroupingCustomisationModel>();
        }
        
        // The lowest reset Id is the highest point in the chain that lost its grouping. Example:
        // resets at Ids 2 and 4 give 2, so items 3, 4 and beyond are returned and item 2 stays.
        int parentNodeId = filteredCustomisationsReset.Min(i => i.Id);
            
        return items
            .Where(i => i.ScheduleCustomisationType == scheduleType && i.Id > parentNodeId).ToArray();
    }
    
    private IEnumerable<GroupingCustomisationModel> GetValidCustomisations(IReadOnlyCollection<GroupingCustomisationModel> customisations)
    {
        // An empty saved configuration is replaced by the default roots and headings.
        if (customisations.Count == 0)
        {
            return GetDefaultCustomisation();
        }

        var currentUserColumns = UserColumnLookup.Items.Select(i => i.Id).ToHashSet();

        // UserDefines items whose column id is not among the current user columns are treated as
        // invalid.
        var invalidCustomisations = customisations.Where(i =>
            i.CustomisedGrouping == CustomisedGroupingEnum.UserDefines &&
            !currentUserColumns.Contains(i.UserDefineColumnId ?? Guid.Empty)).ToArray();

        // The passed-in models are changed in place, so each invalid item ends its chain with no
        // grouping.
        invalidCustomisations.ForEach(i => i.CustomisedGrouping = CustomisedGroupingEnum.None);

        List<GroupingCustomisationModel> customisationsToPrune = [];

        customisationsToPrune.AddRange(
            GetCustomisationToPrune(CostScheduleType.DirectCostSchedule, invalidCustomisations, customisations));
        customisationsToPrune.AddRange(GetCustomisationToPrune(CostScheduleType.OverheadCostSchedule,
            invalidCustomisations, customisations));

        // Except is lazy and uses the models' default equality, so the filter is evaluated only
        // when LoadConfig's ReplaceWith enumerates it.
        return customisations.Except(customisationsToPrune);
    }

    public void LoadConfig(IReadOnlyCollection<GroupingCustomisationModel> customisations)
    {
        IEnumerable<GroupingCustomisationModel> validCustomisations = GetValidCustomisations(customisations);
        
        Items.ReplaceWith(validCustomisations);

        // Asks listeners in the same lock scope to expand all nodes after loading.
        ExpandAllClientMessage message = new(LockScope);
        _clientEventBroker.PublishClientMessage(message);
    }

    /// <summary>
    /// Any grouping except None can have a child level below it.
    /// </summary>
    public static bool CanHaveChildCustomisation(CustomisedGroupingEnum customisation)
    {
        return customisation != CustomisedGroupingEnum.None;
    }

    /// <summary>
    /// An item is a leaf when no item in its own schedule has a higher Id: with direct items 1 and
    /// 2, only item 2 is a leaf, and overhead items are ignored.
    /// </summary>
    public static bool IsLeafNode(GroupingCustomisationModel customisation, IEnumerable<GroupingCustomisationModel> allCustomisations)
    {
        return allCustomisations
            .Where(i => i.ScheduleCustomisationType == customisation.ScheduleCustomisationType)
            .None(i => i.Id > customisation.Id);
    }

    /// <summary>
    /// Takes only the lock scope; the other constructor arguments are not supplied through this
    /// delegate.
    /// </summary>
    public delegate ProjectAnalysisGroupingCustomisationViewModel Factory(Guid lockScope);
}
