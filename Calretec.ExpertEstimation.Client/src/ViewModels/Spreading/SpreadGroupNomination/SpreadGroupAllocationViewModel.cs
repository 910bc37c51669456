/*
 * Builds the rows of the spread group allocation grid from two sources. The direct cost schedule
 * provider supplies every line and its figures. A server query supplies only which spread group
 * each line is nominated to. PopulateData joins the two by line id, rebuilds the rows in
 * line-number order, and restores focus by id. Each focus change publishes a selection message for
 * this view's lock scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Spreading.SpreadGroups.Nominations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Dtos.SpreadGroups;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.CostSchedules.Query;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadGroupNomination
{
    /// <summary>
    /// The direct cost schedule lines (from the direct cost schedule provider), each with the
    /// spread group it is nominated to (from the server's direct cost schedule with its spread
    /// groups); the focused line is the selection its copy action receives.
    /// </summary>
    [ViewId(ViewIdReference.SpreadGroupAllocationViewModelViewId)]
    public class SpreadGroupAllocationViewModel : ViewModel
    {
        private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
        private readonly IDirectCostScheduleQueryService _directCostScheduleQueryService;
        private SpreadGroupNominationItemViewModel _focusedItem;

        public SpreadGroupAllocationViewModel(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IDirectCostScheduleProvider directCostScheduleProvider, IDirectCostScheduleQueryService directCostScheduleQueryService)
            : base(clientEventBroker, securityProvider)
        {
            _directCostScheduleProvider = directCostScheduleProvider;
            _directCostScheduleQueryService = directCostScheduleQueryService;
            DisplayName = "Spread Group Allocation";
            Items = new BindableCollectionEx<SpreadGroupNominationItemViewModel>();
        }

        public BindableCollectionEx<SpreadGroupNominationItemViewModel> Items { get; }

        public SpreadGroupNominationItemViewModel FocusedItem
        {
            get => _focusedItem;
            set
            {
                // There is no equality check, so assigning the same row still notifies and
                // republishes the selection.
                _focusedItem = value;
                NotifyOfPropertyChange();
                ClientEventBroker.PublishClientMessage(new SelectionChangedClientMessage<SpreadGroupNominationItemViewModel>(LockScope,
                    value == null ? Array.Empty<SpreadGroupNominationItemViewModel>() : new[] { value }, value)
                {
                    AllItems = Items
                });
            }
        }

        public override void PopulateData()
        {
            // Maps each server line id to its spread group id. A response without the schedule or
            // its items gives an empty map, so every row shows no group. ToDictionary throws an
            // ArgumentException if the server lists the same id twice.
            var groups = (_directCostScheduleQueryService.GetDirectCostScheduleWithSpreadGroups(new GetDirectCostScheduleWithSpreadGroupsRequest())
                .DirectCostScheduleWithSpreadGroup?.Items ?? new List<DirectCostScheduleItemWithSpreadGroupDto>()).ToDictionary(item => item.Id, item => item.SpreadGroupId);
            // The rows follow the provider, not the server list. A line missing from the map gets
            // a null SpreadGroupId, and server entries with no provider line are dropped. For
            // example, provider lines A and B with server entry A→G1 give A showing G1 and B
            // showing none. Sell rate, sell total and zero-sell text are not assigned in this DTO.
            Items.ReplaceWith(_directCostScheduleProvider.Items.OrderBy(item => item.LineNumber).Select(item => new SpreadGroupNominationItemViewModel(new SpreadGroupNominationItemDto
            {
                Id = item.Id,
                LineNumber = item.LineNumber,
                ItemNumber = item.ItemNumber,
                Description = item.Description,
                Quantity = item.Quantity,
                Unit = item.Unit,
                EstimatedRate = item.EstimatedRate,
                EstimatedTotal = item.EstimatedTotal,
                SpreadGroupId = groups.TryGetValue(item.Id, out var spreadGroupId) ? spreadGroupId : null
            })).ToArray());
            // This is evaluated before the assignment, so it looks up the previously focused id
            // among the new rows. It falls back to the first row, or to null for an empty
            // schedule.
            FocusedItem = Items.FirstOrDefault(item => item.Id == _focusedItem?.Id) ?? Items.FirstOrDefault();
            IsReady = true;
        }
    }
}
