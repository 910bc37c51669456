/*
 * Pushes a batch of spread-allocation edits to the server while the edited items are locked, then
 * returns an operation of the same type built from each item's undo data, so the edit can be
 * reversed. ExecuteWithLocks splits the batch by item weighting. Entered-percentage items go first
 * through UpdateEnteredPercent, and item-value items go second through UpdateItemValue. Each
 * helper splits its requests again by hidden-direct versus overhead allocation type and makes at
 * most one batched call per service. A failed step raises an alert and returns Stop, so a failure
 * in the entered-percentage step means the item-value step is never attempted. GetLockedItemNames
 * turns ids reported as locked into line labels for both schedule kinds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.Locking;
using Calretec.ExpertEstimation.Client.Infrastructure.Operations;
using Calretec.ExpertEstimation.Client.Properties;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.DirectCostSpreadAllocations;
using Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Models;
using Calretec.ExpertEstimation.ClientInfrastructure.Alerts;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostSchedule;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.Spreading.SpreadAllocations.Operations
{
	public sealed class UpdateAllAllocationsOperation : ReversibleLockAwareOperationBase
	{
		/// <summary>
		/// The operation calls this to build its own reverse, passing the same lock scope and the
		/// undo models.
		/// </summary>
		public delegate UpdateAllAllocationsOperation Factory(Guid lockScope, UpdateAllSpreadAllocationsModel[] allocations);

		private readonly Factory _updateAllocationFactory;
		private readonly UpdateAllSpreadAllocationsModel[] _allocations;
		private readonly IDirectCostScheduleCommandService _directCostScheduleCommandService;
		private readonly IOverheadCostScheduleCommandService _overheadCostScheduleCommandService;
		private readonly IDirectCostScheduleProvider _directCostScheduleProvider;
		private readonly IOverheadCostScheduleProvider _overheadCostScheduleProvider;

		public UpdateAllAllocationsOperation(
			ILockManager lockManager,
			IDirectCostScheduleCommandService directCostScheduleCommandService,
			IOverheadCostScheduleCommandService overheadCostScheduleCommandService,
			IDirectCostScheduleProvider directCostScheduleProvider,
			IOverheadCostScheduleProvider overheadCostScheduleProvider,
			Factory updateAllocationFactory,
			Guid lockScope,
			UpdateAllSpreadAllocationsModel[] allocations)
			: base(lockScope, lockManager)
		{
			_updateAllocationFactory = updateAllocationFactory;
			_allocations = allocations;
			_directCostScheduleProvider = directCostScheduleProvider;
			_overheadCostScheduleProvider = overheadCostScheduleProvider;
			_directCostScheduleCommandService = directCostScheduleCommandService;
			_overheadCostScheduleCommandService = overheadCostScheduleCommandService;
		}

		/// <summary>
		/// Ids of every allocated-against item in the batch; the set collapses duplicate ids.
		/// </summary>
		protected override HashSet<Guid> IdsToLock => _allocations.Select((item) => item.Id).ToHashSet();

		protected override string ItemTypeName => Client.Properties.Resources.SpecificCostScheduleSpreadAllocationHeader;

		/// <summary>
		/// This is a lazy iterator, so the providers are queried only as the caller enumerates, and
		/// the overhead provider only after every direct label has been yielded. The same id set
		/// goes to both providers, so each id produces a label from whichever schedule returns a
		/// model for it.
		/// </summary>
		protected override IEnumerable<string> GetLockedItemNames(IReadOnlyCollection<Guid> lockedItemIds)
		{
			var directItems = _directCostScheduleProvider.GetModelsForIds(lockedItemIds);
			foreach (DirectCostScheduleItemDataModel hiddenDirectItem in directItems)
			{
				yield return $"Hidden Direct Line {hiddenDirectItem.LineNumber}";
			}

			var overheadItems = _overheadCostScheduleProvider.GetModelsForIds(lockedItemIds);
			foreach (OverheadCostScheduleItemDataModel overheadItem in overheadItems)
			{
				yield return $"Overhead Line {overheadItem.LineNumber}";
			}
		}

		protected override IReversibleOperation ExecuteWithLocks()
		{
			// Items whose weighting is neither EnteredPercentage nor ItemValue fall into neither
			// array and get no server call, but they still get an undo model below.
			var entered = _allocations
				.Where((item) => item.ItemWeighting == CostScheduleItemWeighting.EnteredPercentage)
				.ToArray();

			// Stop is returned whether one or both of the service calls inside this step failed,
			// and no reverse operation is produced.
			if (UpdateEnteredPercent(entered) == false)
			{
				// Stop the operation and don't do undo anything
				Alert.OfError(Client.Properties.Resources.Error, $"Failed to update allocation for item '{CostScheduleItemWeighting.EnteredPercentage}' with entered percentage.");
				return Stop;
			}

			var itemValue = _allocations
				.Where((item) => item.ItemWeighting == CostScheduleItemWeighting.ItemValue)
				.ToArray();

			// Reached only after the entered-percentage step reported success.
			if (UpdateItemValue(itemValue) == false)
			{
				// Stop the operation and don't do undo anything
				Alert.OfError(Client.Properties.Resources.Error, $"Failed to update allocation for item '{CostScheduleItemWeighting.ItemValue}' with item value.");
				return Stop;
			}

			// Undo models cover the whole batch. Running the returned operation repeats the same
			// two steps with these values under the same lock scope.
			var revert = _allocations.Select((item) => item.CreateUndo()).ToArray();
			return _updateAllocationFactory(LockScope, revert);
		}

		/// <summary>
		/// For item-value weighting only a flag per allocation is sent: Allocated is true when the
		/// new value is non-null and false when it is null. For example, NewAllocations {A: 25, B:
		/// null} on a hidden-direct item yields two direct requests, A true and B false, and the 25
		/// itself is never sent.
		/// </summary>
		private bool UpdateItemValue(IReadOnlyCollection<UpdateAllSpreadAllocationsModel> itemsAllocatedAgainst)
		{
			var directItemValueRequests = new List<UpdateSpecificDirectCostScheduleItemAllocatedToRequestDto>();
			var overheadItemValueRequests = new List<UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto>();

			foreach (var itemAllocatedAgainst in itemsAllocatedAgainst)
			{
				foreach (var newAllocation in itemAllocatedAgainst.NewAllocations)
				{
					// HiddenDirect goes to the direct service, and every other allocation type
					// goes to the overhead service.
					if (itemAllocatedAgainst.AllocationType == ItemAllocationType.HiddenDirect)
					{
						directItemValueRequests.Add(new UpdateSpecificDirectCostScheduleItemAllocatedToRequestDto
						{
							SpecificCostScheduleItemId = itemAllocatedAgainst.Id,
							DirectCostScheduleItemId = newAllocation.Key,
							Allocated = newAllocation.Value.HasValue
						});
					}
					else
					{
						overheadItemValueRequests.Add(new UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto
						{
							SpecificCostScheduleItemId = itemAllocatedAgainst.Id,
							DirectCostScheduleItemId = newAllocation.Key,
							Allocated = newAllocation.Value.HasValue
						});
					}
				}
			}

			// An empty batch, or items with no NewAllocations, counts as success without any
			// service call.
			if (directItemValueRequests.None() && overheadItemValueRequests.None())
			{
				return true;
			}

			// Because of the &= accumulation, the overhead call is still made after a failed
			// direct call. The result is true only if each call that was made succeeded.
			var success = true;
			if (directItemValueRequests.Any())
			{
				var request = new UpdateSpecificDirectCostScheduleItemAllocatedToRequest
				{
					DirectAllocatedToRequests = directItemValueRequests.ToList()
				};

				var response = _directCostScheduleCommandService.UpdateDirectAllocatedTo(request);

				success &= response.Success;
			}

			if (overheadItemValueRequests.Any())
			{
				var request = new UpdateSpecificOverheadCostScheduleItemAllocatedToRequest
				{
					DirectAllocatedToRequests = overheadItemValueRequests.ToList()
				};

				var response = _overheadCostScheduleCommandService.UpdateDirectAllocatedTo(request);

				success &= response.Success;
			}

			return success;
		}

		/// <summary>
		/// Same shape as UpdateItemValue, except that the nullable allocation value itself is
		/// passed through unchanged as PercentageAllocated, null included, instead of being reduced
		/// to a flag.
		/// </summary>
		private bool UpdateEnteredPercent(IReadOnlyCollection<UpdateAllSpreadAllocationsModel> itemsAllocatedAgainst)
		{
			var directCostScheduleItemPercentageAllocatedRequests = new List<UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequestDto>();
			var overheadCostScheduleItemPercentageAllocatedRequests = new List<UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto>();

			foreach (var itemAllocatedAgainst in itemsAllocatedAgainst)
			{
				foreach (var newAllocation in itemAllocatedAgainst.NewAllocations)
				{
					if (itemAllocatedAgainst.AllocationType == ItemAllocationType.HiddenDirect)
					{
						directCostScheduleItemPercentageAllocatedRequests.Add(new UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequestDto
						{
							Id = itemAllocatedAgainst.Id,
							DirectId = newAllocation.Key,
							PercentageAllocated = newAllocation.Value,
						});
					}
					else
					{
						overheadCostScheduleItemPercentageAllocatedRequests.Add(new UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto
						{
							Id = itemAllocatedAgainst.Id,
							DirectId = newAllocation.Key,
							PercentageAllocated = newAllocation.Value,
						});
					}
				}
			}

			if (directCostScheduleItemPercentageAllocatedRequests.None() && overheadCostScheduleItemPercentageAllocatedRequests.None())
			{
				return true;
			}

			var success = true;
			// The Count check matches the Any check in UpdateItemValue; a list is sent only when
			// it has requests.
			if (directCostScheduleItemPercentageAllocatedRequests.Count > 0)
			{
				var updateRequest = new UpdateSpecificDirectCostScheduleItemPercentageAllocatedRequest
				{
					DirectPercentageAllocatedRequests = directCostScheduleItemPercentageAllocatedRequests.ToList()
				};

				UpdateDirectCostScheduleItemDirectPercentageAllocatedResponse response =
					_directCostScheduleCommandService.UpdateDirectPercentageAllocated(updateRequest);

				success &= response.Success;
			}

			if (overheadCostScheduleItemPercentageAllocatedRequests.Count > 0)
			{
				var updateRequest = new UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequest
				{
					DirectPercentageAllocatedRequests = overheadCostScheduleItemPercentageAllocatedRequests.ToList()
				};

				UpdateOverheadCostScheduleItemDirectPercentageAllocatedResponse response =
					_overheadCostScheduleCommandService.UpdateDirectPercentageAllocated(updateRequest);

				success &= response.Success;
			}

			return success;
		}
	}
}
