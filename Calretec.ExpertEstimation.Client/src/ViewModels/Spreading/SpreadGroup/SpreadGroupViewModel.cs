/*
 * Loads the project's spread groups from the spread group query service and shows them as grid
 * rows. PopulateData runs the query, rebuilds the rows, and restores focus by id. Every focus
 * change publishes a selection message for this view's lock scope, carrying the focused group and
 * the whole list.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using Calretec.ExpertEstimation.Dtos.SpreadGroups.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroup
{
    /// <summary>
    /// The project's spread groups, read from the server's spread group query service; the focused
    /// group is the selection its copy action receives.
    /// </summary>
    [RibbonActivateView(typeof(RibbonLocations.HomeTab.SpreadingGroup), "Spread Groups", 10, "SG", "Open the spread groups of the project.")]
    [ViewId(ViewIdReference.SpreadGroupViewModelViewId)]
    public class SpreadGroupViewModel : ViewModel
    {
        private readonly ISpreadGroupQueryService _spreadGroupQueryService;
        private SpreadGroupItemViewModel _focusedItem;

        public SpreadGroupViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            ISpreadGroupQueryService spreadGroupQueryService)
            : base(clientEventBroker, securityProvider)
        {
            _spreadGroupQueryService = spreadGroupQueryService;
            DisplayName = "Spread Groups";
            Items = new BindableCollectionEx<SpreadGroupItemViewModel>();
        }

        public BindableCollectionEx<SpreadGroupItemViewModel> Items { get; }

        public SpreadGroupItemViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                // There is no equality check, so re-assigning the same group still notifies and
                // republishes the selection.
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<SpreadGroupItemViewModel>(LockScope,
                    value == null ? Array.Empty<SpreadGroupItemViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // The call blocks until the service replies. A response without a SpreadGroups part
            // yields an empty list, which empties the grid. The response object itself is used
            // without a null check.
            var groups = _spreadGroupQueryService.GetSpreadGroups(new GetSpreadGroupsRequest()).SpreadGroups?.SpreadGroups ?? new System.Collections.Generic.List<SpreadGroupDto>();
            Items.ReplaceWith(groups.Select(group => new SpreadGroupItemViewModel(group)).ToArray());
            // The lambda still sees the old focused row, so focus moves to the new row with the
            // same id. Otherwise it falls back to the first group, or to null when there are no
            // groups.
            FocusedItem = Items.FirstOrDefault(group => group.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }
    }
}
