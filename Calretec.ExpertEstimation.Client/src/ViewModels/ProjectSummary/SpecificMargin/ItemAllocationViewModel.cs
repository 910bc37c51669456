/*
 * Base popup view model that shows allocation items as a flat grid of TSelectModel rows, behaving
 * like a collapsible tree. Expanding or collapsing a row goes through the shared
 * PseudoTreeViewHelper, which updates CollapsedParents and rewrites the filter criteria. A
 * callback then raises FilterCriteria so the grid re-filters. A
 * BestFitDirectLineNumberClientMessage is published after initialization and after each expand or
 * collapse. The grid is read-only unless IsBeingEdited is set, and derived classes supply
 * ScheduleTitle and must assign ItemDictionary.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using DevExpress.Data.Filtering;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostSchedule.Direct;
using Calretec.ExpertEstimation.Client.Extensions;
using Calretec.ExpertEstimation.Client.Infrastructure;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceLookUp;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.Interfaces.ViewModels;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Utility;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ProjectSummary.SpecificMargin
{
    public abstract class ItemAllocationViewModel<TSelectModel, TDataModel> : PopupViewModel, ISupportFormatting,
        IHaveChildItems<TSelectModel>, IHaveResources, IHaveLookupEdit, IImplementPseudoTreeView<TSelectModel>
        where TSelectModel : PropertyChangedBaseEx, IIdentifiable, IHaveAParent, IHaveParentIdsFilteredOut,
        ICanBeCollapsed, IHaveParentalStatus, IHaveAncestryDepth, IHaveALineNumber
        where TDataModel : CostScheduleItemDataModel
    {
        private readonly PseudoTreeViewHelper<TSelectModel> _pseudoTreeViewHelper;
        /// <summary>
        /// Passed by ref to the helper, so the helper can replace it without going through the
        /// FilterCriteria setter; the callbacks in ExpandItem and CollapseItem raise the
        /// notification instead.
        /// </summary>
        private CriteriaOperator _filterCriteria;

        protected ItemAllocationViewModel(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            PseudoTreeViewHelper<TSelectModel> pseudoTreeViewHelper,
            FormattingViewModel.Factory formattingViewModelFactory,
            ResourceLookupViewModel.Factory resourceLookupViewModelFactory,
            UserOptionsViewModel.Factory userOptionsViewModelFactory)
            : base(clientEventBroker, securityProvider)
        {
            _pseudoTreeViewHelper = pseudoTreeViewHelper;
            ResourceLookupViewModel = resourceLookupViewModelFactory.Invoke(false);
            FormattingViewModel = formattingViewModelFactory.Invoke();
            Items = new BindableCollectionEx<TSelectModel>(true);
            UserOptions = userOptionsViewModelFactory.Invoke();
        }

        public abstract string ScheduleTitle { get; }
        public ResourceLookupViewModel ResourceLookupViewModel
        {
            get => _resourceLookupViewModel;
            set
            {
                // Uses reference identity, so assigning the same instance raises no change
                // notification.
                if (ReferenceEquals(_resourceLookupViewModel, value)) return;
                _resourceLookupViewModel = value;
                NotifyOfPropertyChange(nameof(ResourceLookupViewModel));
            }
        }

        /// <summary>
        /// Base results are yielded first, and the message is published only once the caller has
        /// enumerated past the last base result.
        /// </summary>
        public override IEnumerable<IResult> Initialize()
        {
            foreach (var result in base.Initialize())
            {
                yield return result;
            }

            ClientEventBroker.PublishClientMessage(new BestFitDirectLineNumberClientMessage());
        }

        /// <summary>
        /// Read-only when the base says so or when no edit is in progress; IsBeingEdited's setter
        /// raises this property too.
        /// </summary>
        public override bool IsReadOnly => base.IsReadOnly || !IsBeingEdited;

        /// <summary>
        /// False for an empty dictionary; throws if ItemDictionary has not been assigned yet.
        /// </summary>
        public bool HasEligibleItems => ItemDictionary.Values.Any(i => i.IsEligible);

        public BindableCollectionEx<TSelectModel> Items
        {
            get => _items;
            private set
            {
                if (Equals(_items, value)) return;
                _items = value;
                NotifyOfPropertyChange(nameof(Items));
            }
        }

        public bool IsBeingEdited
        {
            get => _isBeingEdited;
            set
            {
                if (Equals(_isBeingEdited, value)) return;
                _isBeingEdited = value;
                // IsReadOnly is derived from IsBeingEdited, so bindings on it must be told as
                // well.
                NotifyOfPropertyChange(nameof(IsReadOnly));
                NotifyOfPropertyChange(nameof(IsBeingEdited));
            }
        }

        public CriteriaOperator FilterCriteria
        {
            get => _filterCriteria;
            set
            {
                // Reference check: a new criteria object that is equal in content still triggers a
                // notification and a re-filter.
                if (ReferenceEquals(_filterCriteria, value)) return;
                _filterCriteria = value;
                NotifyOfPropertyChange(nameof(FilterCriteria));
            }
        }

        /// <summary>
        /// Passes false as the collapse flag; the same helper call with true collapses in
        /// CollapseItem.
        /// </summary>
        public virtual void ExpandItem(TSelectModel targetItem, System.Windows.RoutedEventArgs e)
        {
            // use helper to handle expand / collapse
            _pseudoTreeViewHelper.HandleExpandCollapseItem(
                new[] { targetItem },
                Items,
                CollapsedParents,
                ref _filterCriteria,
                false,
                () => { NotifyOfPropertyChange(() => FilterCriteria); });

            // Refreshes the row itself, since the helper's changes are reported through
            // FilterCriteria, which does not cover the row's own properties.
            targetItem.Refresh();

            // Rows were shown or hidden, so the same best-fit message sent by Initialize is
            // published again.
            ClientEventBroker.PublishClientMessage(new BestFitDirectLineNumberClientMessage());
        }

        public virtual void CollapseItem(TSelectModel targetItem, System.Windows.RoutedEventArgs e)
        {
            // use helper to handle expand / collapse
            _pseudoTreeViewHelper.HandleExpandCollapseItem(
                new[] { targetItem },
                Items,
                CollapsedParents,
                ref _filterCriteria,
                true,
                () => { NotifyOfPropertyChange(() => FilterCriteria); });

            // Refreshes the toggled row after the helper has updated the collapse state and the
            // filter.
            targetItem.Refresh();

            ClientEventBroker.PublishClientMessage(new BestFitDirectLineNumberClientMessage());
        }

        /// <summary>
        /// Refreshes only rows currently visible in the grid; does nothing when the view is missing
        /// or does not implement IHaveAGrid.
        /// </summary>
        protected void UpdateChangedItems<T>() where T : class, IIdentifiable, IRefreshItemProperties
        {
            if (!(GetView() is IHaveAGrid view)) return;

            var items = view.Grid.GetVisibleItems<T>();

            foreach (var item in items)
            {
                item.RefreshItemProperties();
            }
        }

        /// <summary>
        /// Passed to the helper on every expand and collapse, so it persists the set of collapsed
        /// parents between calls.
        /// </summary>
        protected readonly List<TSelectModel> CollapsedParents = new List<TSelectModel>();

        protected Dictionary<TDataModel, SelectItemViewModel<TDataModel>> ItemDictionary;

        private ResourceLookupViewModel _resourceLookupViewModel;

        public FormattingViewModel FormattingViewModel { get; }
        public UserOptionsViewModel UserOptions { get; }

        private BindableCollectionEx<TSelectModel> _items;
        private bool _isBeingEdited;
    }
}
