/*
 * Changes the total percentage allocated on a batch of overhead cost schedule items as an undoable
 * step. BuildOperation turns edited cell values into per-item requests for the items whose value
 * changed, and builds the operation through the Factory delegate. ExecuteWithLocks sends the whole
 * batch in one service call and alerts on failures. It removes the failed items from the undo
 * list, then returns an operation with the request and undo lists swapped, so executing it reverts
 * this change and produces a redo in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Operations
{
	public class UpdateOverheadCostScheduleItemTotalPercentageAllocatedOperation : ReversibleScheduleItemWithLockingOperation
	{
		private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;

		private readonly Factory _updateOperationFactory;
		private readonly IReadOnlyList<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> _requests;
		/// <summary>
		/// Copied to a mutable list because ids of items that fail to update are removed from it.
		/// </summary>
		private readonly List<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> _undoRequests;

		public UpdateOverheadCostScheduleItemTotalPercentageAllocatedOperation(
			IClientEventBroker clientEventBroker,
			ILockManager lockManager,
			IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
			Factory updateOperationFactory,
			Guid lockScope,
			IReadOnlyList<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> requests,
			IEnumerable<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> undoRequests)
			: base(clientEventBroker, lockManager, lockScope)
		{
			_overheadCostScheduleCommandService = overheadCostScheduleCommandService;
			_updateOperationFactory = updateOperationFactory;
			_requests = requests;
			_undoRequests = undoRequests.ToList();
		}

		/// <summary>
		/// Yields one id per request, duplicates included.
		/// </summary>
		protected override IReadOnlyCollection<Guid> IdsToLock => _requests.Select(r => r.Id).ToArray();

		/// <summary>
		/// Returns a new list per read, while UndoRequests wraps the live list and reflects
		/// removals made after a failed update.
		/// </summary>
		public IReadOnlyList<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> Requests => _requests.ToList();
		public IReadOnlyList<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> UndoRequests => _undoRequests.AsReadOnly();

		protected override IReversibleOperation ExecuteWithLocks()
		{
			// With nothing to send, no call is made and the base's Stop value is returned.
			if (_requests.Any())
			{
				var response = _overheadCostScheduleCommandService.UpdateTotalPercentageAllocated(new UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequest()
				{
					TotalPercentageAllocatedRequests = _requests.ToList()
				});
				// Only failed ids are taken out of the undo list, so undoing restores just the
				// values that were applied.
				if (!response.Success)
				{
					AlertUserOfErrors(response.FailedUpdatedItems);
					RemoveFailedItemsFromUndoRequest(response.FailedUpdatedItems);
				}
				// We construct a undo operation with the same failed items removed
				return _updateOperationFactory(LockScope, _undoRequests, _requests);
			}
			return ReversibleOperationBase.Stop;
		}

		/// <summary>
		/// Reads items, values and oldValues by the same index. values, and oldValues when it is
		/// not null, must cover every item. Returns null if no value changed.
		/// </summary>
		public static UpdateOverheadCostScheduleItemTotalPercentageAllocatedOperation BuildOperation(Guid lockScope, Factory updateOperationFactory, SpreadAllocationItemViewModel[] items, object[] values, object[] oldValues)
		{
			var requests = new List<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto>();
			var undoRequests = new List<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto>();

			for (int i = 0; i < items.Length; i++)
			{
				var item = items[i].Model;
				var value = GetValue(values[i]);
				// When no old values are given, the model's current percentage is used as the old
				// value.
				var oldValue = oldValues == null ? item.TotalPercentageAllocated : GetValue(oldValues[i]); // Fixed cost schedule item have no ui editing action prior to this opertion
				// Compares as nullable decimals, so null equals null, and 30 equals 30.00.
				if (value != oldValue)
				{
					// requests receives the old value and undoRequests the new one, and the final
					// call passes them swapped. For example, 40% changed to 15% gives requests 40
					// and undoRequests 15, so the operation sends 15 and its undo restores 40.
					requests.Add(new UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto
					{
						Id = item.Id,
						TotalPercentageAllocated = oldValue
					});
					undoRequests.Add(new UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto()
					{
						Id = item.Id,
						TotalPercentageAllocated = value
					});
				}
			}

			// Both lists always grow together, so this holds only when no item changed.
			if (requests.Count == 0 && undoRequests.Count == 0)
			{
				return null;
			}

			return updateOperationFactory(lockScope, undoRequests, requests);
		}

		/// <summary>
		/// Removes the current culture's percent symbol and converts with that culture's format.
		/// For example, "7.5%" gives 7.5 where those are the culture's symbols. Null gives null,
		/// and unparsable text throws.
		/// </summary>
		private static decimal? GetValue(object val) => val == null ? (decimal?)null : Convert.ToDecimal(val.ToString().Replace(System.Globalization.CultureInfo.CurrentCulture.NumberFormat.PercentSymbol, string.Empty));

		/// <summary>
		/// Removes every undo entry whose id is among the failed keys, duplicates included.
		/// </summary>
		private void RemoveFailedItemsFromUndoRequest(IDictionary<Guid, string[]> failedItems)
		{
			foreach (var failedUpdatedItem in failedItems)
			{
				_undoRequests.RemoveAll(i => i.Id == failedUpdatedItem.Key);
			}
		}

		/// <summary>
		/// Shows one alert per failed item, capped at ten in dictionary enumeration order, with the
		/// item's messages joined by a comma and newline.
		/// </summary>
		private static void AlertUserOfErrors(IDictionary<Guid, string[]> failedItems)
		{
			foreach (var error in failedItems.Take(10))
			{
				// Only the first 10 failed items are shown to the user,
				// just so user aren't bombarded.
				Alert.OfError("Update Item", "Could not perform update.\n" + string.Join(",\n", error.Value));
			}
		}

		/// <summary>
		/// Takes the lock scope and the two lists; callers in this class pass them swapped to build
		/// the reverse step.
		/// </summary>
		public delegate UpdateOverheadCostScheduleItemTotalPercentageAllocatedOperation Factory(
			Guid lockScope,
			IReadOnlyList<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> requests,
			IEnumerable<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> undoRequests);
	}
}
