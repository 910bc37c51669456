/*
 * Lists direct-cost schedule items so a margin can be set for each one, and keeps that list in
 * step with the schedule through event broker messages. Rows-added and rows-inserted messages
 * fetch the models from the provider and add a row view model for each. Rows-removed messages take
 * rows out but keep their view models by Id, so a later re-add of the same Id gets its margin,
 * margin action and apply-to settings back. ItemDictionary maps each model to its row, Items holds
 * the rows shown, and both are always changed together. Initialize, expand and collapse publish a
 * best-fit message, which the Handle methods pass to the view on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.ProjectSummary.SpecificMargin;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.Projects;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectSummary.ItemMargin;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectSummary.SpecificMargin
{
  [Privilege(typeof(EditProjectSummaryItemMarginPrivilege))]
  public class DirectCostItemAllocationContentViewModel
      : ItemAllocationViewModel<SelectItemViewModel<DirectCostScheduleItemDataModel>, DirectCostScheduleItemDataModel>,
        IDisposable,
        IHandle<DirectCostScheduleItemRowsAddedClientMessage>,
        IHandle<DirectCostScheduleItemRowsInsertedClientMessage>,
        IHandle<DirectCostScheduleItemRowsRemovedClientMessage>,
        IHandle<OptionsUpdatedClientMessage>,
        IHandle<EstimatedTotalUpdatedClientMessage>,
        IHandle<BestFitDirectLineNumberClientMessage>
  {
    public delegate DirectCostItemAllocationContentViewModel Factory(bool isBeingEdited);

    private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
    private readonly SelectItemViewModel<DirectCostScheduleItemDataModel>.ItemFactory _directCostScheduleItemSelectItemFactory;
    /// <summary>
    /// Rows taken out by RemoveItems, keyed by model Id; AddItems removes an entry once it has
    /// restored it, and Dispose clears the rest.
    /// </summary>
    private readonly Dictionary<Guid, SelectItemViewModel<DirectCostScheduleItemDataModel>> _removedItems =
        new Dictionary<Guid, SelectItemViewModel<DirectCostScheduleItemDataModel>>();


    /// <summary>
    /// Multiplied by the deepest ancestry level to give MaxAncestryDepth.
    /// </summary>
    public const int StepSize = 20;

    public DirectCostItemAllocationContentViewModel(
        IDirectCostScheduleProvider directCostScheduleProvider,
        bool isBeingEdited,
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        FormattingViewModel.Factory formattingViewModelFactory,
        PseudoTreeViewHelper<SelectItemViewModel<DirectCostScheduleItemDataModel>> pseudoTreeViewHelper,
        ResourceLookupViewModel.Factory resourceLookupViewModelFactory,
        SelectItemViewModel<DirectCostScheduleItemDataModel>.ItemFactory directCostScheduleItemSelectItemFactory,
        UserOptionsViewModel.Factory userOptionsViewModelFactory)
     : base ( clientEventBroker,
              securityProvider,
              pseudoTreeViewHelper,
              formattingViewModelFactory,
              resourceLookupViewModelFactory,
              userOptionsViewModelFactory )
    {
      _directCostScheduleProvider = directCostScheduleProvider;
      _directCostScheduleItemSelectItemFactory = directCostScheduleItemSelectItemFactory;

      IsBeingEdited = isBeingEdited;
      ItemDictionary = new Dictionary<DirectCostScheduleItemDataModel, SelectItemViewModel<DirectCostScheduleItemDataModel>>();

      // ItemDictionary was created empty just above, so None() is true and level is 1, which makes
      // MaxAncestryDepth 20.
      var level = ItemDictionary.Keys.None()
                      ? 1
                      : ItemDictionary.Keys.Select(i => i.AncestryDepth).Distinct().Max();

      MaxAncestryDepth = StepSize * level;

      IsReady = true;
    }

    /// <summary>
    /// Static arrays shared by every instance; ChildOptions and ParentOptions expose them as
    /// instance properties.
    /// </summary>
    public static EnumerationMember[] ChildOptionValues = new[]
    {
        new EnumerationMember
        {
            Description = ApplyMarginToItemType.Project.ToDescription(),
            Value = ApplyMarginToItemType.Project
        },
        new EnumerationMember
        {
            Description = "Parent Item",
            Value = ApplyMarginToItemType.Project
        },
    };

    public static EnumerationMember[] ParentOptionValues = new[]
    {
        new EnumerationMember
        {
            Description = ApplyMarginToItemType.Project.ToDescription(),
            Value = ApplyMarginToItemType.Project
        },
        new EnumerationMember
        {
            Description = ApplyMarginToItemType.Item.ToDescription(),
            Value = ApplyMarginToItemType.Item
        },
    };

    public EnumerationMember[] ChildOptions => ChildOptionValues;
    public EnumerationMember[] ParentOptions => ParentOptionValues;

    public override IEnumerable<IResult> Initialize()
    {
      // Sorting runs before the best-fit broadcast, so the column is sized after rows are in
      // line-number order.
      ApplySorting();

      // Broadcast to update for Best Fit on line number column
      ClientEventBroker.PublishClientMessage(new BestFitDirectLineNumberClientMessage());

      return base.Initialize();
    }

    private void ApplySorting()
    {
      // Does nothing when there is no view yet or the view does not implement IHaveAGrid.
      if (GetView() is IHaveAGrid view)
      {

        // Clearing first makes LineNumber the only sort column.
        view.Grid.ClearSorting();
        view.Grid.SortBy(view.Grid.Columns["LineNumber"]);
      }
    }

    public override string ScheduleTitle => Properties.Resources.DirectCostSchedule;

    public bool IsApplyToReadOnly => IsReadOnly;

    private int _maxAncestryDepth;

    public int MaxAncestryDepth
    {
      get { return _maxAncestryDepth; }
      private set
      {
        // Change notification is raised only when the value actually differs.
        if (Equals(_maxAncestryDepth, value))
          return;
        _maxAncestryDepth = value;
        NotifyOfPropertyChange(nameof(MaxAncestryDepth));
      }
    }

    public void ApplyExistingMargins(MarginSettingDto[] directItemMargins)
    {
      // Built once so each margin is a single lookup; ToDictionary needs each row's model Id to be
      // unique.
      var itemLookup = ItemDictionary.ToDictionary(i => i.Key.Id, i => i.Value);
      directItemMargins.ForEach(margin =>
      {
        // Margins whose ScheduleId matches no current row are skipped; if two margins share an Id,
        // the later one wins.
        if (!itemLookup.TryGetValue(margin.ScheduleId, out var i))
          return;

        i.ApplyToItemType = margin.ToItemType;
        i.MarginAction = margin.MarginType;
        i.Margin = margin.MarginValue;
      });
    }

    public void AddItems(IEnumerable<DirectCostScheduleItemDataModel> items)
    {
      items.ForEach(item =>
      {
        // Models already present are skipped, so a repeated added or inserted message does not
        // create duplicate rows.
        if (ItemDictionary.ContainsKey(item))
          return;

        var newViewModel = _directCostScheduleItemSelectItemFactory(item);
        ItemDictionary[item] = newViewModel;

        Items.Add(newViewModel);
        // For example, a row removed with Margin 5 and later re-added with the same Id comes back
        // with Margin 5 rather than the factory default.
        if (_removedItems.TryGetValue(item.Id, out var itemViewModel))
        {
          newViewModel.Margin = itemViewModel.Margin;
          newViewModel.MarginAction = itemViewModel.MarginAction;
          newViewModel.ApplyToItemType = itemViewModel.ApplyToItemType;
          _removedItems.Remove(itemViewModel.Model.Id);
        }

        // Raised after any restore so that anything reading IsEligible sees the restored settings.
        newViewModel.NotifyOfPropertyChange(() => newViewModel.IsEligible);
      });
    }
	  private void RemoveItems(IEnumerable<Guid> itemIds)
	  {
		  // Lookup by Id, because messages carry only Ids; Ids with no current row are ignored.
		  Dictionary<Guid, DirectCostScheduleItemDataModel> lookup = ItemDictionary.Keys.ToDictionary(i => i.Id, i => i);
		  itemIds.ForEach(id =>
		  {
			  DirectCostScheduleItemDataModel item = lookup.GetValueOrDefault(id);
			  if (item is null)
				  return;

			  SelectItemViewModel<DirectCostScheduleItemDataModel> viewModel = ItemDictionary[item];
			  Items.Remove(viewModel);
			  ItemDictionary.Remove(item);
			  // Overwrites any older parked view model for the same Id.
			  _removedItems[id] = viewModel;
		  });
	  }

    public void Handle(DirectCostScheduleItemRowsAddedClientMessage message)
    {
      // Added and inserted rows are treated the same; order in Items follows the provider's
      // result, and ApplySorting orders the grid by LineNumber.
      AddItems(_directCostScheduleProvider.GetModelsForIds(message.ItemIds));
    }

    public void Handle(DirectCostScheduleItemRowsInsertedClientMessage message)
    {
      AddItems(_directCostScheduleProvider.GetModelsForIds(message.ItemIds));
    }

    public void Handle(DirectCostScheduleItemRowsRemovedClientMessage message)
    {
      RemoveItems(message.Ids);
    }

    public void Dispose()
    {
      // Only the dictionaries are cleared; Items is left as it is.
      ItemDictionary.Clear();
      _removedItems.Clear();
    }

    /// <summary>
    /// Takes over only the EstimatedTotal summary; for other fields TotalValueReady is left unset.
    /// </summary>
    public void CustomSummary(CustomSummaryEventArgs e)
    {
      var genericArgs = (CustomSummaryEventArgs)e;
      var gridSummary = (GridSummaryItem)genericArgs.Item;

      if (gridSummary.FieldName == "EstimatedTotal")
      {
        e.TotalValueReady = true;
        // Counts only top-level, non-summation rows that have a quantity. For example, a top row
        // with quantity 2 and total 100, a child row with total 40 and a top row without quantity
        // give 100. Leaving out children avoids adding amounts that are presumably already part of
        // a parent's total.
        e.TotalValue = Items
                          .Where(i => !i.IsChildItem &&
                                                              !i.IsSummation &&
                                                              i.Model.Quantity.HasValue)
                           .Select(i => i.EstimatedTotal)
                           .Sum();
      }
    }

    public override void ExpandItem(SelectItemViewModel<DirectCostScheduleItemDataModel> targetItem, RoutedEventArgs e)
    {
      // Base runs first, so the best-fit request follows the changed tree.
      base.ExpandItem(targetItem, e);

      // Best fit the line number column
      ClientEventBroker.PublishClientMessage(new BestFitDirectLineNumberClientMessage());
    }

    public override void CollapseItem(SelectItemViewModel<DirectCostScheduleItemDataModel> targetItem, RoutedEventArgs e)
    {
      base.CollapseItem(targetItem, e);

      // Best fit the line number column
      ClientEventBroker.PublishClientMessage(new BestFitDirectLineNumberClientMessage());
    }

    public void Handle(OptionsUpdatedClientMessage message)
    {
      // Refreshes rows after user options change, such as formatting.
      UpdateChangedItems<SelectItemViewModel<DirectCostScheduleItemDataModel>>();
    }

    public void Handle(EstimatedTotalUpdatedClientMessage message)
    {
      // If there is no view, or it is of another type, view is null and nothing happens; the call
      // is moved to the UI thread because messages may arrive on another thread.
      var view = GetView() as Views.ProjectSummary.SpecificMargin.DirectCostItemAllocationContentView;
      Execute.OnUIThread(() => view?.HandleViewModelMessage(message));
    }

    /// <summary>
    /// Same forwarding as for estimated totals, but any exception thrown while getting or casting
    /// the view is swallowed.
    /// </summary>
    public void Handle(BestFitDirectLineNumberClientMessage message) {
        try
        {
          var view = GetView() as Views.ProjectSummary.SpecificMargin.DirectCostItemAllocationContentView;
          Execute.OnUIThread(() => view?.HandleViewModelMessage(message));
      }
        catch
        {
            // could throw exception when the custom summary est. total we use to calculate is not available
        }

    }
  }
}
