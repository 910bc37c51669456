/*
 * Supplies WPF helpers: a trigger that runs its actions when a routed event is raised, a helper
 * that keeps the collapse and expand state of a flat item list shown as a tree, and a keyboard
 * device that reports every key as pressed. The tree helper's public methods take every item, the
 * caller's shared list of collapsed parents, and a filter passed by ref. They update item flags
 * and that list through ProcessCollapsedState, then rebuild the filter through the criteria
 * factory, so the caller's filter reflects the new collapsed set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using DevExpress.Data.Filtering;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Utils;

namespace Calretec.ExpertEstimation.Client.Infrastructure
{
    /// <summary>
    /// Listens for a routed event rather than a CLR event, and can be placed on an element directly
    /// or on a Behavior attached to one.
    /// </summary>
    public class RoutedEventTrigger : EventTriggerBase<DependencyObject>
    {
        public RoutedEvent RoutedEvent { get; set; }

        /// <summary>
        /// When the associated object is a Behavior, the handler goes on the element that Behavior
        /// is attached to. If neither yields a FrameworkElement, an ArgumentException is thrown. A
        /// null RoutedEvent leaves nothing subscribed.
        /// </summary>
        protected override void OnAttached()
        {
            Behavior behavior = this.AssociatedObject as Behavior;
            var associatedElement = this.AssociatedObject as FrameworkElement;

            if (behavior != null)
            {
                associatedElement = ((IAttachedObject)behavior).AssociatedObject as FrameworkElement;
            }

            if (associatedElement == null)
            {
                throw new ArgumentException("Routed Event trigger can only be associated to framework elements");
            }

            if (RoutedEvent != null)
            {
                associatedElement.AddHandler(RoutedEvent, new RoutedEventHandler(OnRoutedEvent));
            }
        }

        private void OnRoutedEvent(object sender, RoutedEventArgs args)
        {
            // EventTriggerBase.OnEvent runs the trigger's actions with the routed event args as
            // the parameter.
            base.OnEvent(args);
        }

        protected override string GetEventName()
        {
            // Reads RoutedEvent.Name directly, so RoutedEvent must be set before the base class
            // asks for the event name.
            return RoutedEvent.Name;
        }

    }

    /// <summary>
    /// Keeps no tree state of its own. Item flags, each item's ParentIdsFiltered and the caller's
    /// collapsedParents list hold the state between calls.
    /// </summary>
    public class PseudoTreeViewHelper<TItemViewModel>
        where TItemViewModel : PropertyChangedBaseEx, IIdentifiable, IHaveAParent, IHaveParentIdsFilteredOut, ICanBeCollapsed, IHaveParentalStatus, IHaveAncestryDepth, IHaveALineNumber
    {
        private readonly IFinder<TItemViewModel> _finder;
        private readonly CriteriaFactory<TItemViewModel> _criteriaFactory;

        public PseudoTreeViewHelper(IFinder<TItemViewModel> finder, CriteriaFactory<TItemViewModel> criteriaFactory)
        {
            _finder = finder;
            _criteriaFactory = criteriaFactory;
        }

        /// <summary>
        /// A null or empty items array returns at once, leaving collapsedParents unchanged.
        /// Collapsing rebuilds collapsedParents from allItems; expanding removes entries whose Id
        /// was expanded.
        /// </summary>
        public void ProcessCollapsedState(TItemViewModel[] items, ICollection<TItemViewModel> allItems, List<TItemViewModel> collapsedParents, bool collapseItems)
        {
            if (items.IsNullOrEmpty())
            {
                return;
            }

            if (collapseItems)
            {
                var collapsedIds = CollapseItems(items, allItems);
                // Walking allItems keeps the existing and new collapsed parents in allItems order
                // without duplicates. For example, with allItems [A, B, C], collapsedParents [C]
                // and B collapsed, the result is [B, C].
                var collection = allItems.Where(i => collapsedParents.Contains(i) || collapsedIds.Contains(i.Id))
                    .Distinct()
                    .ToArray();
                collapsedParents.ReplaceWith(collection);
            }
            else
            {
                var expandedItemIds = ExpandItems(items);
                collapsedParents.Remove(cp => expandedItemIds.Contains(cp.Id));
            }
        }

        private IEnumerable<Guid> CollapseItems(TItemViewModel[] items, ICollection<TItemViewModel> allItems)
        {
            var itemIds = new List<Guid>();
            var lookup = new Dictionary<Guid, List<TItemViewModel>>();
            // Children are grouped by ParentId once, and that map and the lookup dictionary are
            // reused for every item in the call.
            var groups = allItems.GroupBy(i => i.ParentId).ToDictionaryWithCapacity(i => i.Key, i => i.ToArray());
            foreach (var item in items)
            {
                item.ExecuteWithoutNotification(() => item.IsCollapsed = true);
                // ParentIdsFiltered receives the distinct ParentId values of whatever the finder
                // returns as this item's descendants.
                var ancestorParentIds = _finder.GetDescendantsEx(item.Id, groups, lookup).Select(i => i.ParentId).Distinct().ToArray();

                itemIds.Add(item.Id);
                item.ParentIdsFiltered.ReplaceWith(ancestorParentIds);
            }
            return itemIds.ToArray();
        }

        /// <summary>
        /// Unlike CollapseItems, this assigns IsCollapsed directly and empties each item's
        /// ParentIdsFiltered.
        /// </summary>
        private IEnumerable<Guid> ExpandItems(TItemViewModel[] items)
        {
            var itemIds = new List<Guid>();
            foreach (var item in items)
            {
                item.IsCollapsed = false;
                item.ParentIdsFiltered.Clear();
                itemIds.Add(item.Id);
            }
            return itemIds.ToArray();
        }

        /// <summary>
        /// An unknown parentId returns without touching the filter. Collapsed ancestors are
        /// collapsed again, which recomputes their ParentIdsFiltered. The parent itself goes
        /// through the collapse or expand path according to its own flag.
        /// </summary>
        public void HandleParentAncestryDepthChangeMessage(Guid parentId, ICollection<TItemViewModel> allItems, List<TItemViewModel> collapsedParents, ref CriteriaOperator filter)
        {
            var parentItem = allItems.FirstOrDefault(i => i.Id == parentId);
            if (parentItem is null)
            {
                return;
            }

            var allParentItems = _finder.GetAncestors(parentItem, allItems).Where(i => i.IsCollapsed).ToList();
            allParentItems.Add(parentItem);
            ProcessCollapsedState(allParentItems.Where(i => i.IsCollapsed).ToArray(), allItems, collapsedParents, true);
            // The ancestors were already narrowed to collapsed ones, so only the parent item can
            // reach this expand call.
            ProcessCollapsedState(allParentItems.Where(i => !i.IsCollapsed).ToArray(), allItems, collapsedParents, false);
            filter = _criteriaFactory.GenerateForPseudoTreeView(filter, collapsedParents);
        }

        /// <summary>
        /// Ids not found in allItems are skipped. The filter is rebuilt only when at least one id
        /// matched.
        /// </summary>
        public void UpdateItemsNoLongerParents(Guid[] itemIds, ICollection<TItemViewModel> allItems, List<TItemViewModel> collapsedParents, ref CriteriaOperator filter)
        {
            var updateFilter = false;
            itemIds.ForEach(id =>
            {
                var changeItem = allItems.FirstOrDefault(i => i.Id == id);
                if (changeItem is null)
                {
                    return;
                }

                // Cleared first, so the changed item goes through the expand pass if its IsParent
                // is true or null.
                changeItem.IsCollapsed = false;
                var allChangeItems = _finder.GetAncestors(changeItem, allItems);
                allChangeItems.Add(changeItem);

                // IsParent != false lets null through, unlike the GetValueOrDefault checks in the
                // getters below.
                ProcessCollapsedState(allChangeItems.Where(a => a.IsParent != false && a.IsCollapsed).ToArray(), allItems, collapsedParents, true);
                ProcessCollapsedState(allChangeItems.Where(a => a.IsParent != false && !a.IsCollapsed).ToArray(), allItems, collapsedParents, false);
                updateFilter = true;
            });

            if (updateFilter)
            {
                filter = _criteriaFactory.GenerateForPseudoTreeView(filter, collapsedParents);
            }
        }

        /// <summary>
        /// All ancestors and changed items are gathered first, then handled in one collapse pass
        /// and one expand pass. An ancestor shared by several ids is added once per id.
        /// </summary>
        public void ChangeItemsChildren(Guid[] itemIds, ICollection<TItemViewModel> allItems, List<TItemViewModel> collapsedParents, ref CriteriaOperator filter)
        {
            var itemsToUpdate = new List<TItemViewModel>();
            itemIds.ForEach(id =>
            {
                var changeItem = allItems.FirstOrDefault(i => i.Id == id);
                if (changeItem is null)
                {
                    return;
                }

                itemsToUpdate.AddRange(_finder.GetAncestors(changeItem, allItems));
                itemsToUpdate.Add(changeItem);
            });

            ProcessCollapsedState(itemsToUpdate.Where(a => a.IsCollapsed).ToArray(), allItems, collapsedParents, true);
            ProcessCollapsedState(itemsToUpdate.Where(a => !a.IsCollapsed).ToArray(), allItems, collapsedParents, false);

            if (itemsToUpdate.Any())
            {
                filter = _criteriaFactory.GenerateForPseudoTreeView(filter, collapsedParents);
            }
        }

        /// <summary>
        /// A null or empty allItems returns without changing the filter or calling onSuccess. The
        /// onSuccess callback runs only after the filter has been rebuilt.
        /// </summary>
        public void HandleExpandCollapseItem(TItemViewModel[] items, ICollection<TItemViewModel> allItems, List<TItemViewModel> collapsedParents, ref CriteriaOperator filter, bool isCollapsed, Action onSuccess)
        {
            if (allItems.IsNullOrEmpty())
            {
                return;
            }

            ProcessCollapsedState(items, allItems, collapsedParents, isCollapsed);
            filter = _criteriaFactory.GenerateForPseudoTreeView(filter, collapsedParents);
            onSuccess();
        }

        public void HandleExpandCollapseItem(TItemViewModel[] collapseItems, TItemViewModel[] expandItems, ICollection<TItemViewModel> allItems, List<TItemViewModel> collapsedParents, ref CriteriaOperator filter, Action onSuccess)
        {
            if (allItems.IsNullOrEmpty())
            {
                return;
            }

            // Collapsing runs before expanding, and the filter is built once from the final
            // collapsedParents.
            ProcessCollapsedState(collapseItems, allItems, collapsedParents, true);
            ProcessCollapsedState(expandItems, allItems, collapsedParents, false);
            filter = _criteriaFactory.GenerateForPseudoTreeView(filter, collapsedParents);
            onSuccess();
        }

        public TItemViewModel[] GetItemsForExpandCollapseAll(ICollection<TItemViewModel> allItems)
        {
            // A null IsParent counts as not a parent. Results are sorted by descending LineNumber.
            return allItems
                .Where(i => i.IsParent.GetValueOrDefault())
                .OrderByDescending(i => i.LineNumber).ToArray();
        }

        /// <summary>
        /// This is the complement of GetItemsToExpand. With collapseLevel 2, parents at depths 0
        /// and 1 are left out and those at depth 2 or deeper are returned.
        /// </summary>
        public TItemViewModel[] GetItemsToCollapse(ICollection<TItemViewModel> allItems, int collapseLevel)
        {
            return allItems
                .Where(i => i.IsParent.GetValueOrDefault() && i.AncestryDepth >= collapseLevel)
                .OrderByDescending(i => i.LineNumber).ToArray();
        }

        public TItemViewModel[] GetItemsToExpand(ICollection<TItemViewModel> allItems, int expandLevel)
        {
            return allItems
                .Where(i => i.IsParent.GetValueOrDefault() && i.AncestryDepth < expandLevel)
                .OrderByDescending(i => i.LineNumber).ToArray();
        }

    }

    /// <summary>
    /// Every key reads as Down, and Control is the only modifier.
    /// </summary>
    public class SubmissiveKeyboardDevice : KeyboardDevice
    {
        public SubmissiveKeyboardDevice(InputManager inputManager) : base(inputManager) { }

        protected override KeyStates GetKeyStatesFromSystem(Key key)
        {
            return KeyStates.Down;
        }

        public bool IsKeyDown(Key key)
        {
            return true;
        }

        /// <summary>
        /// This property hides KeyboardDevice.Modifiers, so it returns Control only when accessed
        /// through this type.
        /// </summary>
        public ModifierKeys Modifiers => ModifierKeys.Control;
    }
}
