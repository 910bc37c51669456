/*
 * Lists overhead cost schedule items as selectable rows so that a margin can be allocated to each,
 * and keeps that list in step with the overhead schedule through event-broker messages. Added or
 * inserted rows are loaded from the overhead provider by id and wrapped in select-item view
 * models. Removed rows are taken out of both the lookup and the visible collection but kept by id,
 * so a row that comes back gets its earlier margin settings again. Initializing, expanding and
 * collapsing each publish a best-fit request, and the handler for that request forwards it to the
 * attached view on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using Caliburn.Micro;
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.Client.Views.ProjectSummary.SpecificMargin;
using Calretec.ExpertEstimation.ClientInfrastructure.Binding;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.ProjectSummary.ItemMargin;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectSummary.SpecificMargin
{
    /// <summary>
    /// Rows are select-item view models wrapping overhead data models, and the class handles five
    /// broker message types through its IHandle implementations.
    /// </summary>
    [UseView(typeof(DirectCostItemAllocationContentViewModel))]
    [Privilege(typeof(EditProjectSummaryItemMarginPrivilege))]
    public class OverheadCostItemAllocationViewModel : ItemAllocationViewModel<SelectItemViewModel<OverheadCostScheduleItemDataModel>, OverheadCostScheduleItemDataModel>,
        IDisposable,
        IHandle<OverheadCostScheduleItemRowsAddedClientMessage>,
        IHandle<OverheadCostScheduleItemRowsInsertedClientMessage>,
        IHandle<OverheadCostScheduleItemRowsRemovedClientMessage>,
        IHandle<OptionsUpdatedClientMessage>,
        IHandle<BestFitOverheadLineNumberClientMessage>
    {
        /// <summary>
        /// Callers choose isBeingEdited, and every other constructor dependency is filled in when
        /// the delegate is resolved.
        /// </summary>
        public delegate OverheadCostItemAllocationViewModel Factory(bool isBeingEdited);

        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;
        private readonly SelectItemViewModel<OverheadCostScheduleItemDataModel>.ItemFactory _overheadCostScheduleSelectItemFactory;
        private int _maxAncestryDepth;

        /// <summary>
        /// Holds view models of removed rows by model id, so their margin settings can be restored
        /// if the same id is added again; each removal of an id replaces any earlier entry.
        /// </summary>
        private readonly Dictionary<Guid, SelectItemViewModel<OverheadCostScheduleItemDataModel>> _removedItems = new Dictionary<Guid, SelectItemViewModel<OverheadCostScheduleItemDataModel>>();

        public OverheadCostItemAllocationViewModel(IOverheadCostScheduleProvider overheadCostScheduleProvider,
                                                   bool isBeingEdited,
                                                   IClientEventBroker clientEventBroker,
                                                   ISecurityProvider securityProvider,
                                                   FormattingViewModel.Factory formattingViewModelFactory,
                                                   PseudoTreeViewHelper<SelectItemViewModel<OverheadCostScheduleItemDataModel>> pseudoTreeViewHelper,
                                                   ResourceLookupViewModel.Factory resourceLookupViewModelFactory,
                                                   SelectItemViewModel<OverheadCostScheduleItemDataModel>.ItemFactory overheadCostScheduleSelectItemFactory,
                                                   UserOptionsViewModel.Factory userOptionsViewModelFactory)
            : base(clientEventBroker, securityProvider, pseudoTreeViewHelper, formattingViewModelFactory, resourceLookupViewModelFactory, userOptionsViewModelFactory)
        {
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
            _overheadCostScheduleSelectItemFactory = overheadCostScheduleSelectItemFactory;

            IsBeingEdited = isBeingEdited;
            ItemDictionary = new Dictionary<OverheadCostScheduleItemDataModel, SelectItemViewModel<OverheadCostScheduleItemDataModel>>();

            // ItemDictionary was created empty on the line above, so this takes the None branch
            // and yields 1.
            var maximumAncestryDepth = ItemDictionary.Keys.None() ? 1 : ItemDictionary.Keys.Select(i => i.AncestryDepth).Distinct().Max();
            // With a depth of 1 this gives 20; checked makes a product past int range throw
            // OverflowException instead of wrapping.
            MaxAncestryDepth = checked(20 * maximumAncestryDepth);

            // Set only after the item lookup and depth are in place.
            IsReady = true;
        }

        /// <summary>
        /// Shares the option arrays of the direct-cost content model, so both schedules offer the
        /// same choices.
        /// </summary>
        public EnumerationMember[] ChildOptions => DirectCostItemAllocationContentViewModel.ChildOptionValues;

        public EnumerationMember[] ParentOptions => DirectCostItemAllocationContentViewModel.ParentOptionValues;

        /// <summary>
        /// Always true, so the apply-to choice is shown read-only.
        /// </summary>
        public bool IsApplyToReadOnly => true;

        public int MaxAncestryDepth
        {
            get { return _maxAncestryDepth; }

            private set
            {
                // Raises no change notification when the value is unchanged.
                if (Equals(_maxAncestryDepth, value))
                {
                    return;
                }

                _maxAncestryDepth = value;
                NotifyOfPropertyChange(() => MaxAncestryDepth);
            }
        }

        public override string ScheduleTitle => Client.Properties.Resources.OverheadCostSchedule;

        public override IEnumerable<IResult> Initialize()
        {
            // Sorting comes before the best-fit request, so line numbers are fitted against the
            // sorted rows.
            ApplySorting();
            ClientEventBroker.PublishClientMessage(new BestFitOverheadLineNumberClientMessage());

            return base.Initialize();
        }

        private void ApplySorting()
        {
            // Does nothing when no view is attached yet or the view exposes no grid.
            if (GetView() is not IHaveAGrid viewWithGrid) return;

            // Clears any earlier sort, so LineNumber is the only sort column.
            viewWithGrid.Grid.ClearSorting();
            viewWithGrid.Grid.SortBy(viewWithGrid.Grid.Columns["LineNumber"]);
        }

        public void ApplyExistingMargins(Dtos.Projects.MarginSettingDto[] overheadItemMargins)
        {
            // Keys items by model id; two models sharing an id would make ToDictionary throw.
            var itemLookup = ItemDictionary.ToDictionary(i => i.Key.Id, i => i.Value);

            overheadItemMargins.ForEach(margin =>
                                        {
                                            // Margins whose ScheduleId matches no current row are
                                            // skipped; if two margins share an id, the later one
                                            // wins.
                                            if (!itemLookup.TryGetValue(margin.ScheduleId, out var item)) return;

                                            item.ApplyToItemType = margin.ToItemType;
                                            item.MarginAction = margin.MarginType;
                                            item.Margin = margin.MarginValue;
                                        });
        }

        public void AddItems(IEnumerable<OverheadCostScheduleItemDataModel> items)
        {
            items.ForEach(item =>
                          {
                              // A model already present is skipped, so the same message handled
                              // twice adds no duplicate rows.
                              if (ItemDictionary.ContainsKey(item)) return;

                              var viewModel = _overheadCostScheduleSelectItemFactory(item);
                              ItemDictionary[item] = viewModel;
                              Items.Add(viewModel);

                              // A row removed earlier gets its margin, action and apply-to type
                              // back, and its stash entry is dropped so it is restored only once.
                              if (_removedItems.TryGetValue(item.Id, out var removedItem))
                              {
                                  viewModel.Margin = removedItem.Margin;
                                  viewModel.MarginAction = removedItem.MarginAction;
                                  viewModel.ApplyToItemType = removedItem.ApplyToItemType;

                                  _removedItems.Remove(removedItem.Model.Id);
                              }
                          });
        }

        private void RemoveItems(IEnumerable<Guid> itemIds)
        {
            // Ids with no current row yield null below and are ignored.
            var itemsToRemove = ItemDictionary.Keys.ToDictionary(i => i.Id, i => i);

            itemIds.ForEach(id =>
                            {
                                var item = itemsToRemove.GetValueOrDefault(id);
                                if (item is null) return;

                                var itemViewModel = ItemDictionary[item];
                                Items.Remove(itemViewModel);
                                ItemDictionary.Remove(item);

                                // The view model is kept instead of dropped so AddItems can
                                // restore its margin settings.
                                _removedItems[id] = itemViewModel;
                            });
        }

        public void Handle(OverheadCostScheduleItemRowsAddedClientMessage clientMessage)
        {
            // Both row messages resolve ids to models through the provider before going through
            // the same AddItems path.
            AddItems(_overheadCostScheduleProvider.GetModelsForIds(clientMessage.ItemIds));
        }

        public void Handle(OverheadCostScheduleItemRowsInsertedClientMessage message)
        {
            AddItems(_overheadCostScheduleProvider.GetModelsForIds(message.ItemIds));
        }

        public void Handle(OverheadCostScheduleItemRowsRemovedClientMessage clientMessage)
        {
            RemoveItems(clientMessage.Ids);
        }

        public void Dispose()
        {
            // Clears the lookup and the removed-row stash; the Items collection is left unchanged.
            ItemDictionary.Clear();
            _removedItems.Clear();
        }

        public void CustomSummary(DevExpress.Data.CustomSummaryEventArgs e)
        {
            // The cast throws InvalidCastException if the grid passes a summary item of another
            // type.
            var summaryItem = (GridSummaryItem)e.Item;

            // Only the EstimatedTotal summary is computed here; nameof gives the property name,
            // which is the same whatever the generic argument.
            if (summaryItem.FieldName == nameof(SelectItemViewModel<DirectCostScheduleItemDataModel>.EstimatedTotal))
            {
                e.TotalValueReady = true;
                // Counts only top-level, non-summation rows that have a quantity; for example, a
                // parent at 100 with a child at 50 and a summation row gives 100, so child amounts
                // are not counted twice.
                e.TotalValue = Items.Where(i => !i.IsChildItem && !i.IsSummation && i.Model.Quantity.HasValue).Sum(i => i.EstimatedTotal);
            }
        }

        public override void ExpandItem(SelectItemViewModel<OverheadCostScheduleItemDataModel> targetItem, RoutedEventArgs e)
        {
            base.ExpandItem(targetItem, e);
            // Expanding changes which rows are visible, so the line-number column is fitted again.
            ClientEventBroker.PublishClientMessage(new BestFitOverheadLineNumberClientMessage());
        }

        public override void CollapseItem(SelectItemViewModel<OverheadCostScheduleItemDataModel> targetItem, RoutedEventArgs e)
        {
            base.CollapseItem(targetItem, e);
            ClientEventBroker.PublishClientMessage(new BestFitOverheadLineNumberClientMessage());
        }


        public void Handle(OptionsUpdatedClientMessage message)
        {
            // The generic call passes this schedule's row type to the base class's refresh after
            // options change.
            UpdateChangedItems<SelectItemViewModel<OverheadCostScheduleItemDataModel>>();
        }

        public void Handle(BestFitOverheadLineNumberClientMessage message)
        {
            // The as cast yields null when no view is attached or the view is another type, and
            // the null-conditional call then does nothing.
            var view = GetView() as DirectCostItemAllocationContentView;
            // Runs the view call on the UI thread, since broker messages may arrive on another
            // thread.
            Caliburn.Micro.Execute.OnUIThread(() => view?.HandleViewModelMessage(message));
        }
    }
}
