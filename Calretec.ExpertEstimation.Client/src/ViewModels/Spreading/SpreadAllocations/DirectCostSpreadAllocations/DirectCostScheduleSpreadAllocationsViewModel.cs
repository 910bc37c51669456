/*
 * Shows the direct cost schedule items that are not hidden, ordered by line number, as allocation
 * rows. PopulateData rebuilds the rows from the provider and restores the focus. Each FocusedItem
 * assignment publishes a selection-changed message whose selection is just that item, or empty for
 * null, with every row as AllItems.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations
{
    /// <summary>
    /// The direct cost schedule items that can receive spread allocations (the items that are not
    /// hidden), from the direct cost schedule provider; the focused item is the selection its copy
    /// action receives.
    /// </summary>
    [ViewId(ViewIdReference.DirectCostScheduleSpreadAllocationsViewModelViewId)]
    public class DirectCostScheduleSpreadAllocationsViewModel : ViewModel
    {
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        /// <summary>
        /// Besides backing FocusedItem, its Id lets PopulateData find the same line again after the
        /// rows are rebuilt.
        /// </summary>
        private DirectCostScheduleSpreadAllocationsItemViewModel _focusedItem;

        public DirectCostScheduleSpreadAllocationsViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IDirectCostScheduleProvider directCostScheduleProvider)
            : base(clientEventBroker, securityProvider)
        {
            _directCostScheduleProvider = directCostScheduleProvider;
            DisplayName = "Direct Cost Spread Allocations";
            Items = new BindableCollectionEx<DirectCostScheduleSpreadAllocationsItemViewModel>();
        }

        public BindableCollectionEx<DirectCostScheduleSpreadAllocationsItemViewModel> Items { get; }

        public DirectCostScheduleSpreadAllocationsItemViewModel FocusedItem
        {
            get => _focusedItem;
            // No equality check, so every assignment, even of the same item, notifies and
            // publishes a selection message.
            set
            {
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<DirectCostScheduleSpreadAllocationsItemViewModel>(LockScope,
                    value == null ? Array.Empty<DirectCostScheduleSpreadAllocationsItemViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // Builds new row objects each time, so AllocatedTo, percentages and lock state on the
            // old rows are not carried over.
            Items.ReplaceWith(_directCostScheduleProvider.Items.Where(item => !item.IsHidden).OrderBy(item => item.LineNumber)
                .Select(item => new DirectCostScheduleSpreadAllocationsItemViewModel(item)).ToArray());
            // Matches by Id because the rows are new objects. If the focused line is now hidden or
            // gone, the first row is focused, and an empty list gives null.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            // Set only once the rows and the focus are in place.
            IsReady = true;
        }
    }
}
