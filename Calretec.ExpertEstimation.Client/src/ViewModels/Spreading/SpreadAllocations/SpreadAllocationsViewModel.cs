/*
 * Builds the rows of the spread allocations grid: the overhead cost schedule items in line-number
 * order, followed by the hidden direct cost schedule items in line-number order, each wrapped in a
 * SpreadAllocationItemViewModel over its provider data model. PopulateData rebuilds the rows and
 * then restores focus to the row with the previously focused id. Every focus assignment publishes
 * a selection message for this view's lock scope. Requests for the spread allocation items that
 * carry this view's scope are answered with the live row collection.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Infrastructure.Events.Requests.OverheadScheduleItems;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Caliburn.Micro;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations
{
    /// <summary>
    /// The items whose cost is spread: the overhead cost schedule items and the hidden direct cost
    /// schedule items, from their providers; it gives its scope's requests for these items, and the
    /// focused item is the selection its copy action receives.
    /// </summary>
    [ViewId(ViewIdReference.SpreadAllocationsViewModelViewId)]
    public class SpreadAllocationsViewModel : ViewModel, IHandle<OverheadCostScheduleItemSpreadAllocationsClientRequest>
    {
        private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        /// <summary>
        /// Kept across PopulateData so that, after the rows are rebuilt as new objects, focus can
        /// be found again by the old row's id.
        /// </summary>
        private SpreadAllocationItemViewModel _focusedItem;

        public SpreadAllocationsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IOverheadCostScheduleProvider overheadCostScheduleProvider, IDirectCostScheduleProvider directCostScheduleProvider)
            : base(clientEventBroker, securityProvider)
        {
            _overheadCostScheduleProvider = overheadCostScheduleProvider;
            _directCostScheduleProvider = directCostScheduleProvider;
            DisplayName = "Spread Allocations";
            Items = new BindableCollectionEx<SpreadAllocationItemViewModel>();
        }

        public BindableCollectionEx<SpreadAllocationItemViewModel> Items { get; }

        public SpreadAllocationItemViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                // There is no equality check here, unlike IsCollapsed on the row, so assigning the
                // same row again still notifies and republishes the selection.
                _focusedItem = value;
                NotifyOfPropertyChange();
                // The selection holds the one focused row, or an empty array when focus is
                // cleared. AllItems gives receivers the whole grid as well.
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<SpreadAllocationItemViewModel>(LockScope,
                    value == null ? Array.Empty<SpreadAllocationItemViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            Items.ReplaceWith(_overheadCostScheduleProvider.Items.OrderBy(item => item.LineNumber).Cast<CostScheduleItemDataModel>()
                .Concat(_directCostScheduleProvider.Items.Where(item => item.IsHidden).OrderBy(item => item.LineNumber))
                .Select(item => new SpreadAllocationItemViewModel(item)).ToArray());
            // The lambda runs before the assignment, so _focusedItem still holds the old row. If
            // that id is gone, or nothing was focused, focus falls back to the first row. An empty
            // grid gives null, which publishes an empty selection.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }

        public void Handle(OverheadCostScheduleItemSpreadAllocationsClientRequest message)
        {
            // Requests from another scope are left unhandled so that the view owning that scope
            // can answer them.
            if (message.ScopeId != LockScope)
            {
                return;
            }

            // The live collection is handed over, not a snapshot, so the requester sees later
            // rebuilds too.
            message.Items = Items;
            message.IsHandled = true;
        }
    }
}
