/*
 * Serves as the properties pane for a multi-selection of spread allocation items, each wrapping
 * either an overhead item or a hidden direct cost schedule item. It shows aggregates over the
 * selection (line ranges, estimated totals, distinct allocation targets, lock state) and checks
 * the selection's allocation targets against the spread results. Edits to total percentage
 * allocated and item weighting go through Set, which passes the whole selection to one of two
 * callbacks chosen by the first item's model type. The base class drives RefreshData, which
 * rebuilds cached values and then raises change notifications. Incoming messages either signal a
 * refresh or re-notify escalation visibility.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Caliburn.Micro;

using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CashFlow.CashFlowScenarios;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Spread;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels.PropertiesPane;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations;

public class SpreadAllocationsPropertiesViewModel :
  PropertiesViewModelBase<SpreadAllocationItemViewModel>,
  ISupportFormatting,
  IHandle<CostScheduleItemWeightingsUpdatedClientMessage>,
  IHandle<CashFlowScenarioOptionsUpdatedClientMessage>,
  IHandle<ActiveCashFlowScenarioChangedClientMessage>
{
  /// <summary>
  /// Both callbacks receive the whole selection, the field being edited and the new value; Set
  /// picks one of them per edit.
  /// </summary>
  private readonly Action<IEnumerable<SpreadAllocationItemViewModel>, OverheadCostScheduleItemFields, object> _updateOverheadCallback;
  private readonly Action<IEnumerable<SpreadAllocationItemViewModel>, DirectCostScheduleItemFields, object> _updateHiddenCallback;

  /// <summary>
  /// Source of per-item spread results; AreAllocationsInvalid looks results up by Id.
  /// </summary>
  private readonly ISpreadResultsProvider SpreadResultsProvider;
  private readonly ICashFlowScenarioProvider _cashFlowScenarioProvider;

  /// <summary>
  /// Cached shared value shown in the pane; only RefereshProperties assigns it, never the public
  /// setter.
  /// </summary>
  private decimal? _totalPercentageAllocated;
  private string _lockedBy;
  private bool _isLocked;
  private CostScheduleItemWeighting _itemWeighting;
  private bool _isTotalPercentageAllocatedReadOnly;
  private bool _isItemWeightingReadOnly;

  public delegate SpreadAllocationsPropertiesViewModel Factory(Guid lockScope, Action<IEnumerable<SpreadAllocationItemViewModel>, OverheadCostScheduleItemFields, object> updateOverheadCallback, Action<IEnumerable<SpreadAllocationItemViewModel>, DirectCostScheduleItemFields, object> updateHiddenCallback);

  public SpreadAllocationsPropertiesViewModel(Guid lockScope, Action<IEnumerable<SpreadAllocationItemViewModel>, OverheadCostScheduleItemFields, object> updateOverheadCallback, Action<IEnumerable<SpreadAllocationItemViewModel>, DirectCostScheduleItemFields, object> updateHiddenCallback, IClientEventBroker clientEventBroker, ISpreadResultsProvider spreadResultsProvider, AllocatedDirectItemsViewModel allocatedDirectItemsViewModel, FormattingViewModel formattingViewModel, ICashFlowScenarioProvider cashFlowScenarioProvider)
    : base(lockScope, clientEventBroker)
  {
    SpreadResultsProvider = spreadResultsProvider;
    _cashFlowScenarioProvider = cashFlowScenarioProvider;
    _updateOverheadCallback = updateOverheadCallback;
    _updateHiddenCallback = updateHiddenCallback;
    AllocatedDirectItems = allocatedDirectItemsViewModel;
    FormattingViewModel = formattingViewModel;
  }

  public AllocatedDirectItemsViewModel AllocatedDirectItems { get; }

  /// <summary>
  /// Read live from the provider, so the scenario message handlers only need to raise a change
  /// notification for it.
  /// </summary>
  public bool IsEscalationDataVisible => _cashFlowScenarioProvider.IsEscalationIncludedInSell;

  /// <summary>
  /// Editing needs a non-empty selection where every item is contributing, not excluded from the
  /// project and has a quantity, and where every item is either an overhead item or a hidden direct
  /// item.
  /// </summary>
  public override bool CanEdit
  {
    get
    {
      if (!base.CanEdit || !Items.Any())
        return false;
      if (Items.All(i => i.Model.ItemType == CostScheduleItemType.Contributing && !i.Model.ExcludedFromProject && i.Model.Quantity.HasValue))
        return Items.All(i => i.Model is OverheadCostScheduleItemDataModel || ((DirectCostScheduleItemDataModel)i.Model).IsHidden);
      return false;
    }
  }

  public override IList<Guid> Ids => Items.Select(i => i.Id).ToList();

  /// <summary>
  /// Returns an empty string when nothing is selected; otherwise the selected line numbers are
  /// collapsed into ranges.
  /// </summary>
  public string LineNumbers => !this.Items.IsNullOrEmpty() ? this.Items.Select(i => i.Model.LineNumber).ToRanges().AsString() : string.Empty;

  public string LockedBy
  {
    get => this._lockedBy;
    private set
    {
      // Ordinal comparison suppresses a notification when the joined lock text has not changed.
      if (string.Equals(this._lockedBy, value, StringComparison.Ordinal))
        return;
      this._lockedBy = value;
      this.NotifyOfPropertyChange("LockedBy");
    }
  }

  public bool IsLocked
  {
    get => this._isLocked;
    private set
    {
      if (object.Equals(_isLocked, value))
        return;
      this._isLocked = value;
      this.NotifyOfPropertyChange(nameof (IsLocked));
    }
  }

  /// <summary>
  /// Returns false when there are no allocated direct items. Each allocated item needs a spread
  /// result that is not nominated, not in a spread group and has no locked sell rate. It must also
  /// be able to receive every selected item's type: hidden items need ReceivesHidden and overhead
  /// items need ReceivesOverhead. Finally, any allocated item that is hidden, excluded, parented,
  /// has a provisional sum or is rate-only marks the allocations invalid.
  /// </summary>
  public bool AreAllocationsInvalid
  {
    get
    {
      if (AllocatedDirectItems == null || AllocatedDirectItems.AllocatedDirectCostScheduleItems.IsNullOrEmpty())
        return false;
      foreach (var adcsi in AllocatedDirectItems.AllocatedDirectCostScheduleItems)
      {
        DirectCostScheduleItemSpreadResultModel scheduleItemSpreadResultModel = SpreadResultsProvider.Items.FirstOrDefault(i => i.Id == adcsi.Id);
        if (scheduleItemSpreadResultModel == null)
          return true;
        if (scheduleItemSpreadResultModel.NominationType != NominationType.None || scheduleItemSpreadResultModel.SpreadGroup.HasValue || scheduleItemSpreadResultModel.LockedSellRate.HasValue)
          return true;
        // This inner check repeats for every allocated target; an item model that is neither
        // overhead nor direct throws.
        foreach (SpreadAllocationItemViewModel i in Items.ToArray())
        {
          DirectCostScheduleItemDataModel allocationItemAsHiddenItem = this.AllocationItemAsHiddenItem(i);
          OverheadCostScheduleItemDataModel allocationItemAsOverheadItem = this.AllocationItemAsOverheadItem(i);
          if (allocationItemAsHiddenItem != null)
          {
            if (scheduleItemSpreadResultModel.ReceivesHidden == false)
              return true;
            continue;
          }
          if (allocationItemAsOverheadItem != null)
          {
            if (scheduleItemSpreadResultModel.ReceivesOverhead == false)
              return true;
            continue;
          }
          throw new ExpertEstimationException("Invalid item type.");
        }
      }
      return AllocatedDirectItems.AllocatedDirectCostScheduleItems.Any(i => i.IsHidden || i.IsExcluded || i.EffectiveParentId != Guid.Empty || i.ProvisionalSum.HasValue || i.ItemType == CostScheduleItemType.RateOnly);
    }
  }

  public decimal? TotalPercentageAllocated
  {
    get => this._totalPercentageAllocated;
    set
    {
      if (Nullable.Equals(this._totalPercentageAllocated, value))
        return;
      // The backing field is not written here, so the getter keeps the old cached value until
      // RefreshData re-reads it from the models.
      this.Set(OverheadCostScheduleItemFields.TotalPercentageAllocated, value);
      this.NotifyOfPropertyChange("TotalPercentageAllocated");
    }
  }

  /// <summary>
  /// LINQ Sum over nullable decimals skips nulls, so the result is 0 rather than null for an empty
  /// selection.
  /// </summary>
  public decimal? TotalAllocatedValue => Items.Sum(i => i.TotalAllocatedValue);

  public int? TotalItemsAllocated
  {
    get
    {
      if (Items.IsNullOrEmpty())
        return new int?();
      // Counts distinct allocation targets across the selection; for example, items allocating to
      // {A,B} and {B,C} give 3. An empty selection or zero targets gives null.
      IEnumerable<Guid> source = Items.SelectMany(i => i.Model.DirectCostScheduleAllocations.Keys);
      int count = source.ToHashSet().Count;
      return count == 0 ? new int?() : new int?(count);
    }
  }

  public decimal? SumEstimatedTotal
  {
    get
    {
      // Summation rows are left out unless every selected item is a summation, in which case all
      // rows count. Expanded parents use the cost estimate total, while collapsed parents and
      // leaves use their own estimated total.
      return Items.IsNullOrEmpty() ? new decimal?() : Items.Where(i =>
      {
        if (!Items.All(item => item.IsSummation))
          return !i.IsSummation;
        return true;
      }).Sum(i =>
      {
        if (!i.IsParent.GetValueOrDefault())
          return i.Model.EstimatedTotal;
        return !i.IsCollapsed ? i.Model.CostEstimateEstimatedTotal : i.Model.EstimatedTotal;
      });
    }
  }

  public decimal? SumEstimatedTotalInclEscalation
  {
    get
    {
      if (Items.IsNullOrEmpty())
        return new decimal?();
      return Items.Where(i =>
      {
        if (!Items.All(item => item.IsSummation))
          return !i.IsSummation;
        return true;
      }).Sum(i =>
      {
        decimal? estimatedTotal = i.Model.EstimatedTotal;
        // Escalation amounts are summed with nulls treated as zero.
        decimal escalationTotal = i.Model.ResourceTypeEscalationTotals.Values.Sum(v => v.GetValueOrDefault());
        if (i.IsParent.GetValueOrDefault() && !i.IsCollapsed)
        {
          estimatedTotal = i.Model.CostEstimateEstimatedTotal;
          escalationTotal = i.Model.ResourceTypeCostEstimateEscalationTotals.Values.Sum(v => v.GetValueOrDefault());
        }
        // A null estimated total makes this sum null, and Sum then skips the item, dropping its
        // escalation as well.
        return estimatedTotal + escalationTotal;
      });
    }
  }

  private void RefreshLocks()
  {
    this.IsLocked = this.Items.Any(i => i.IsLocked);
    // Joins the LockedBy of every selected item, locked or not; string.Join renders nulls as empty
    // entries.
    this.LockedBy = string.Join(", ", this.Items.Select(i => i.LockedBy));
  }

  public CostScheduleItemWeighting ItemWeighting
  {
    get => this._itemWeighting;
    set
    {
      // object.Equals avoids sending an edit through the callback when the same weighting is
      // chosen again.
      if (object.Equals(_itemWeighting, value))
        return;
      this.Set(OverheadCostScheduleItemFields.ItemWeighting, value);
      this.NotifyOfPropertyChange(nameof (ItemWeighting));
    }
  }

  private void RefreshSummations()
  {
    this.NotifyOfPropertyChange(() => this.LineNumbers);
    this.NotifyOfPropertyChange(() => this.SumEstimatedTotal);
    this.NotifyOfPropertyChange(() => this.SumEstimatedTotalInclEscalation);
  }

  private void RefereshProperties()
  {
    // Backing fields are written directly so that reading the models does not send edits back
    // through Set and the callbacks.
    this._totalPercentageAllocated = this.Items.SameOrDefault(i => i.Model.TotalPercentageAllocated, default(decimal?));
    this._itemWeighting = this.Items.SameOrDefault(i => i.Model.ItemWeighting, default(CostScheduleItemWeighting));
  }

  protected void RefreshReadOnlys()
  {
    // A field becomes read-only for the whole selection as soon as any one item has it read-only.
    this.IsTotalPercentageAllocatedReadOnly = Items.Any(i => i.IsTotalPercentageAllocatedReadOnly);
    this.IsItemWeightingReadOnly = Items.Any(i => i.IsItemWeightingReadOnly);
  }

  public bool IsTotalPercentageAllocatedReadOnly
  {
    get => this._isTotalPercentageAllocatedReadOnly;
    private set
    {
      if (this._isTotalPercentageAllocatedReadOnly == value)
        return;
      this._isTotalPercentageAllocatedReadOnly = value;
      this.NotifyOfPropertyChange("IsTotalPercentageAllocatedReadOnly");
    }
  }

  public bool IsItemWeightingReadOnly
  {
    get => this._isItemWeightingReadOnly;
    private set
    {
      if (this._isItemWeightingReadOnly == value)
        return;
      this._isItemWeightingReadOnly = value;
      this.NotifyOfPropertyChange("IsItemWeightingReadOnly");
    }
  }

  /// <summary>
  /// Cached values are rebuilt before the final notification so bindings read fresh data. The
  /// null-name notification, raised only for a non-empty selection, tells bindings that every
  /// property changed; an empty selection gets only the targeted notifications from
  /// RefreshSummations.
  /// </summary>
  protected override void RefreshData()
  {
    this.RefreshSummations();
    this.RefereshProperties();
    this.RefreshReadOnlys();
    this.RefreshLocks();
    this.AllocatedDirectItems.DisplaySummaryForSelectedItems(Items.ToArray());
    if (!this.Items.Any())
      return;
    this.NotifyOfPropertyChange((string)null);
  }

  private void Set(OverheadCostScheduleItemFields field, object newValue)
  {
    // Edits are dropped while the pane is read-only or nothing is selected.
    if (this.IsReadOnly)
      return;
    SpreadAllocationItemViewModel[] array = Items.ToArray();
    if (array.Length == 0)
      return;
    // The first item's model type alone decides which callback receives the whole array.
    SpreadAllocationItemViewModel item = array.First();
    DirectCostScheduleItemDataModel allocationItemAsHiddenItem = this.AllocationItemAsHiddenItem(item);
    OverheadCostScheduleItemDataModel allocationItemAsOverheadItem = this.AllocationItemAsOverheadItem(item);
    if (allocationItemAsHiddenItem != null)
    {
      // Hidden items are edited through the direct-item field enum, so the overhead field is
      // translated by name.
      this._updateHiddenCallback(array, GetField(field), newValue);
    }

    else
    {
      if (allocationItemAsOverheadItem == null)
        throw new ExpertEstimationException("Invalid item type.");
      this._updateOverheadCallback(array, field, newValue);
    }
  }

  private DirectCostScheduleItemDataModel AllocationItemAsHiddenItem(SpreadAllocationItemViewModel item) => item.Model as DirectCostScheduleItemDataModel;

  private OverheadCostScheduleItemDataModel AllocationItemAsOverheadItem(SpreadAllocationItemViewModel item) => item.Model as OverheadCostScheduleItemDataModel;

  /// <summary>
  /// Enum.Parse matches by member name, so an overhead field with no same-named direct field throws
  /// ArgumentException.
  /// </summary>
  private static DirectCostScheduleItemFields GetField(OverheadCostScheduleItemFields field) => (DirectCostScheduleItemFields)Enum.Parse(typeof(DirectCostScheduleItemFields), field.ToString());

  /// <summary>
  /// The handler only signals a refresh, leaving recomputation to the base class's RefreshData
  /// path.
  /// </summary>
  [HandleInBackground]
  public void Handle(CostScheduleItemWeightingsUpdatedClientMessage message) => this.SignalRefresh();

  public FormattingViewModel FormattingViewModel { get; }

  /// <summary>
  /// A change to scenario options or the active scenario can change whether escalation is included
  /// in sell, so visibility is re-notified.
  /// </summary>
  public void Handle(CashFlowScenarioOptionsUpdatedClientMessage message) => this.NotifyOfPropertyChange(() => this.IsEscalationDataVisible);

  public void Handle(ActiveCashFlowScenarioChangedClientMessage message) => this.NotifyOfPropertyChange(() => this.IsEscalationDataVisible);
}
