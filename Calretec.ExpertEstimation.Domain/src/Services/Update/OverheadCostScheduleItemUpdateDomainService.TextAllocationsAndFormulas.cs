/*
 * Applies edits to overhead cost schedule items in a schedule loaded for writing through the unit
 * of work. The edits cover text fields, total and per-direct-item percentage allocations,
 * allocation flags and quantity formulas. Each public method loads the schedule with GetForWrite
 * and calls setters on the items it finds by id. Most collect ValidationException messages per
 * item into the response and queue messages on UnitOfWork describing the change. Formula updates
 * evaluate non-summation formulas against the project's global and take-off defines and may apply
 * prorata to the linked cost estimate. They finish by applying effective parent ids for the items
 * touched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Calculators;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage.Functions;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CostEstimates;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets.Query;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.Messages;
using Calretec.ExpertEstimation.WebServices.Messages.CostSchedule.Overhead;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Calretec.ExpertEstimation.WebServices.Shared;
using Calretec.ExpertEstimation.Domain.Interfaces;

namespace Calretec.ExpertEstimation.Domain.Services.Update
{
	public partial class OverheadCostScheduleItemUpdateDomainService : DomainServiceThatWritesAggregates, IOverheadCostScheduleItemUpdateDomainService
	{
		/// <summary>
		/// Writes only the fields whose flag is set in each request's Fields. For example, Fields =
		/// ItemNumber | Unit sets those two and leaves Description alone. The response is returned
		/// without any entries.
		/// </summary>
		public ReplaceOverheadCostTextResponse ReplaceText(Calretec.ExpertEstimation.Dtos.RequestBase<ReplaceOverheadCostScheduleTextRequest> req)
		{
			var projectId = req.CurrentContext.ProjectId;
			var response = new ReplaceOverheadCostTextResponse();

			var overheadCostIds = req.Request.Requests.Select(i => i.Id).ToArray();
			var overheadCostItems = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork).ItemsById.TryGetMany(overheadCostIds).ToArray();

			for (var i = 0; i < overheadCostItems.Length; i++)
			{
				var item = overheadCostItems[i];
				// The first request with a matching id wins, so if the same id is sent twice, only
				// the first request's values are ever applied, even if the item is visited twice.
				var valueToUpdate = req.Request.Requests.FirstOrDefault(r => r.Id == item.Id);

				if (valueToUpdate is null)
				{
					continue;
				}

				if (valueToUpdate.Fields.HasFlag(OverheadCostScheduleItemFields.ItemNumber))
				{
					item.SetItemNumber(projectId, valueToUpdate.ItemNumber);
				}

				if (valueToUpdate.Fields.HasFlag(OverheadCostScheduleItemFields.Description))
				{
					item.SetDescription(projectId, valueToUpdate.Description);
				}

				if (valueToUpdate.Fields.HasFlag(OverheadCostScheduleItemFields.Unit))
				{
					item.SetUnit(projectId, valueToUpdate.Unit);
				}
			}

			return response;
		}

		/// <summary>
		/// An unknown id records a failure and returns at once. Later requests are not processed
		/// and the allocations-updated message at the end is not queued, though items already set
		/// keep their new totals.
		/// </summary>
		public UpdateOverheadCostScheduleItemTotalPercentageAllocatedResponse UpdateTotalPercentageAllocated(Guid projectId, int clientId, IEnumerable<UpdateSpecificOverheadCostScheduleItemTotalPercentageAllocatedRequestDto> requests)
		{
			var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
			var response = new UpdateOverheadCostScheduleItemTotalPercentageAllocatedResponse();

			foreach (var request in requests)
			{
				if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var overheadCost))
				{
					response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
					return response;
				}

				try
				{
					overheadCost.SetTotalPercentageAllocated(projectId, request.TotalPercentageAllocated);
				}
				catch (ValidationException exception)
				{
					response.FailedUpdatedItems.Add(overheadCost.Id, new[] { exception.Message });
					UnitOfWork.QueueMessage(new OverheadCostScheduleItemTotalPercentageAllocationsChangedMessage(projectId, clientId)
					{
						TotalAllocationsByItemId = new Dictionary<Guid, decimal?>() { { overheadCost.Id, overheadCost.TotalPercentageAllocated } },
					});
				}
			}

			// The flag is computed over every item in the schedule, not just the requested ones.
			// For totals of null, 0 and 15 it is true; if every total is null or 0 it is false.
			UnitOfWork.QueueMessage(new OverheadAllocationsUpdatedMessage(projectId, overheadCostSchedule.ItemsById.Values.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero())));

			return response;
		}

		/// <summary>
		/// Follows the same early return on an unknown id as UpdateTotalPercentageAllocated. A
		/// validation failure here only records the message and queues no per-item change message.
		/// The final flag still looks at total, not direct, percentages.
		/// </summary>
		public UpdateOverheadCostScheduleItemDirectPercentageAllocatedResponse UpdateDirectPercentageAllocated(Guid projectId, int clientId, IEnumerable<UpdateSpecificOverheadCostScheduleItemPercentageAllocatedRequestDto> requests)
		{
			var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
			var response = new UpdateOverheadCostScheduleItemDirectPercentageAllocatedResponse();

			foreach (var request in requests)
			{
				if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var overheadCost))
				{
					response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
					return response;
				}

				try
				{
					overheadCost.SetDirectPercentageAllocated(projectId, request.DirectId, request.PercentageAllocated, true);
				}
				catch (ValidationException exception)
				{
					response.FailedUpdatedItems.Add(overheadCost.Id, new[] { exception.Message });
				}
			}

			UnitOfWork.QueueMessage(new OverheadAllocationsUpdatedMessage(projectId, overheadCostSchedule.ItemsById.Values.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero())));

			return response;
		}

		/// <summary>
		/// An empty list raises nothing; otherwise a single fact carries all the items as an array.
		/// </summary>
		private void RaiseBulkParentIdChangeFact(Guid projectId, List<IOverheadCostScheduleItem> items)
		{
			if (items.None())
			{
				return;
			}

			DomainFacts.Raise(new OverheadCostScheduleBulkItemParentIdChanged(projectId) { CostScheduleItems = items.ToArray() });
		}

		/// <summary>
		/// Looks items up by SpecificCostScheduleItemId, stops at the first unknown id, and queues
		/// no message of any kind.
		/// </summary>
		public UpdateOverheadCostScheduleItemDirectAllocatedToResponse UpdateDirectAllocatedTo(Guid projectId, int clientId, IEnumerable<UpdateSpecificOverheadCostScheduleItemAllocatedToRequestDto> requests)
		{
			var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
			var response = new UpdateOverheadCostScheduleItemDirectAllocatedToResponse();

			foreach (var request in requests)
			{
				if (!overheadCostSchedule.ItemsById.TryGetValue(request.SpecificCostScheduleItemId, out var overheadCost))
				{
					response.FailedUpdatedItems.Add(request.SpecificCostScheduleItemId, new[] { "Item doesn't exist" });
					return response;
				}

				try
				{
					overheadCost.SetDirectAllocatedTo(projectId, request.DirectCostScheduleItemId, request.Allocated);
				}
				catch (ValidationException exception)
				{
					response.FailedUpdatedItems.Add(overheadCost.Id, new[] { exception.Message });
				}
			}

			return response;
		}

		/// <summary>
		/// An unknown overheadId changes nothing and queues no message. With EnteredPercentage
		/// weighting, the percentage for directId is set first and the total is then recomputed as
		/// the sum of all direct allocations. For example, allocations of 20 and 30 give a total of
		/// 50. Any other weighting just marks directId as allocated and ignores
		/// percentageAllocated.
		/// </summary>
		public void ReallocateDirectScheduleItem(Guid projectId, Guid overheadId, Guid directId, decimal? percentageAllocated)
		{
			var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

			if (overheadCostSchedule.ItemsById.TryGetValue(overheadId, out var overheadCost))
			{
				if (overheadCost.ItemWeighting == CostScheduleItemWeighting.EnteredPercentage)
				{
					overheadCost.SetDirectPercentageAllocated(projectId, directId, percentageAllocated, false);
					overheadCost.SetTotalPercentageAllocated(projectId, overheadCost.DirectCostScheduleAllocations.Values.SumWithNullCheck());
				}
				else
				{
					overheadCost.SetDirectAllocatedTo(projectId, directId, true);
				}

				UnitOfWork.QueueMessage(new OverheadAllocationsUpdatedMessage(projectId, overheadCostSchedule.ItemsById.Values.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero())));
			}
		}

		/// <summary>
		/// Returns without loading the schedule when no ids are given, and without queuing a
		/// message when no item holds an allocation to a deleted id.
		/// </summary>
		public void RemoveAllocationsForDeletedScheduleItems(Guid projectId, IEnumerable<ICostScheduleItem> costScheduleItems)
		{
			var deletedIds = costScheduleItems.Select(i => i.Id).ToHashSet();
			if (deletedIds.Count == 0)
				return;

			var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
			var allocatedItems = overheadCostSchedule.ItemsById.Values
				.Where(i => i.DirectCostScheduleAllocations.Keys.Any(deletedIds.Contains))
				.ToArray();
			if (allocatedItems.Length == 0)
				return;

			foreach (var overheadCost in allocatedItems)
			{
				// The matching keys are copied to an array first, so removals do not change the
				// collection being enumerated.
				foreach (var directId in overheadCost.DirectCostScheduleAllocations.Keys.Where(deletedIds.Contains).ToArray())
				{
					overheadCost.RemoveDirectAllocatedTo(projectId, directId);
				}

				// As in ReallocateDirectScheduleItem, a percentage weighted item keeps its total
				// equal to the sum of the allocations that are left.
				if (overheadCost.ItemWeighting == CostScheduleItemWeighting.EnteredPercentage)
				{
					overheadCost.SetTotalPercentageAllocated(projectId, overheadCost.DirectCostScheduleAllocations.Values.SumWithNullCheck());
				}
			}

			// The message is queued once for the whole batch, with the flag computed after all
			// removals and total updates.
			UnitOfWork.QueueMessage(new OverheadAllocationsUpdatedMessage(projectId, overheadCostSchedule.ItemsById.Values.Any(i => i.TotalPercentageAllocated.IsNotNullOrZero())));
		}

		/// <summary>
		/// Cost estimates for every item in the schedule are fetched once before the loop. An
		/// unknown id records a failure and returns immediately. That early return skips the
		/// effective-parent-id update for items already changed in this call.
		/// </summary>
		public UpdateOverheadCostScheduleItemFormulaProrataResponse UpdateFormulas(System.Guid projectId, int clientId, IEnumerable<UpdateOverheadCostScheduleItemFormulaRequestDto> requests)
		{
			var overheadCostSchedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Gets one entry per item whose formula was set, pairing its re-insert model with the
            // state returned by the setter. The undoable operation id is stored alongside in the
            // response.
            var prorataEffectingItems = new List<OverheadCostScheduleItemPreviousStateForFormulaProrataDto>();
			var response = new UpdateOverheadCostScheduleItemFormulaProrataResponse(prorataEffectingItems, UnitOfWork.UndoableOperation.Id);
			var itemsWithChangedEffectiveParentId = new List<IOverheadCostScheduleItem>();

			var costEstimateIds = overheadCostSchedule.ItemsById.Values.Select(i => i.CostEstimateId).ToHashSet();
			var costEstimatesById = _costEstimatesUpdateDomainService.GetCostEstimatesByIdForUpdating(projectId, costEstimateIds);

			foreach (var request in requests)
			{
				var applyProrata = false;

				if (!overheadCostSchedule.ItemsById.TryGetValue(request.Id, out var overheadCost))
				{
					response.FailedUpdatedItems.Add(request.Id, new[] { "Item doesn't exist" });
					return response;
				}

				// Captured before any setter runs, so it reflects the item as it was before this
				// request.
				var previousStateForReInsert = _costScheduleItemReInsertDomainService.ToReInsertModel(projectId, overheadCost);
				var quantityIsSummationFormula = false;
				try
				{
					// Any ValidationException thrown in this block, from creating the formula
					// through prorata, is recorded against the item in the catch below.
					var formula = _formulaFactory.Create(request.Formula, false);
					ValidateUpdatingFormula(overheadCostSchedule, overheadCost, formula);

					CostScheduleItemFormulaChangingPreviousStateDto formulaChangingStateDto;
					var previousQuantity = overheadCost.Quantity;
					// Three outcomes. Blank text clears the formula. A summation formula with
					// non-blank Text is stored without being evaluated. Anything else is evaluated
					// by CalculateQuantity, and the result is set as the item's quantity.
					if (request.Formula.IsNullOrWhiteSpace())
					{
						overheadCost.SetEmptyFormula(projectId, out formulaChangingStateDto);
					}
					else if (formula.IsSummationFormula && formula.Text.IsNotNullOrWhiteSpace())
					{
						overheadCost.SetSummaryFormula(projectId, request.Formula, out formulaChangingStateDto);
						quantityIsSummationFormula = true;
					}
					else
					{
						var calculatedQuantity = CalculateQuantity(projectId, request.Formula);
						overheadCost.SetQuantityAffectingFormula(projectId, request.Formula, calculatedQuantity, out formulaChangingStateDto);
					}

					// Receives the list shared across all requests; UpdateEffectiveParentIds
					// applies it once after the loop.
					GetEffectiveParentIds(overheadCost, overheadCostSchedule.ItemsById.Values, itemsWithChangedEffectiveParentId);
					prorataEffectingItems.Add(new OverheadCostScheduleItemPreviousStateForFormulaProrataDto(previousStateForReInsert, formulaChangingStateDto));

					var newQuantity = overheadCost.Quantity;
					if (request.ApplyProrata)
					{
						var costEstimate = costEstimatesById.GetValueOrDefault(overheadCost.CostEstimateId);
						if (costEstimate is null)
						{
							// With no linked cost estimate, the rest of this iteration is skipped.
							// The formula is already set and its previous state recorded, but no
							// quantity message is queued.
							continue;
						}
						// A null quantity on either side is passed as 1. For example, a previous
						// quantity of null and a new quantity of 4 call Apply(1, 4).
						var result = _prorataApplier.Apply(previousQuantity ?? decimal.One, newQuantity ?? decimal.One, costEstimate);
						DomainFacts.Raise(new ShardChanged(costEstimate));

						// The quantities message below is queued only when the prorata result
						// reports ineligible cost estimate lines. Without prorata, applyProrata
						// stays false.
						applyProrata = result.IneligibleCostEstimateLinesExist;
					}
                }
                catch (ValidationException exception)
				{
					response.FailedUpdatedItems.Add(overheadCost.Id, new[] { exception.Message });
					// Reports the item's Formula as it stands after the failure. The summation
					// flag is true only if SetSummaryFormula had completed before the exception.
					UnitOfWork.QueueMessage(new OverheadCostScheduleItemFormulasChangedMessage(projectId, clientId)
					{
						FormulaByItemId = new Dictionary<Guid, string>() { { overheadCost.Id, overheadCost.Formula } },
						IsSummationFormulaByItemId = new Dictionary<Guid, bool>() { { overheadCost.Id, quantityIsSummationFormula } },
					});
				}

				if (applyProrata)
				{
					UnitOfWork.QueueMessage(new OverheadCostScheduleItemQuantitiesChangedMessage(projectId)
					{
						QuantitiesByItemId = new Dictionary<Guid, decimal?>() { { overheadCost.Id, overheadCost.Quantity } },
						IneligibleCostEstimateLinesExistByItemId = new Dictionary<Guid, bool>() { { overheadCost.Id, applyProrata } }
					});
				}
			}

			// Effective parent ids are applied for every changed item, even when another request
			// failed validation.
			UpdateEffectiveParentIds(projectId, overheadCostSchedule.ItemsById.Values, itemsWithChangedEffectiveParentId);

			return response;
		}

		/// <summary>
		/// Builds a calculation context from the formula text and the project's defines, then runs
		/// the line formula executor with a fresh result object. The returned decimal? becomes the
		/// item's quantity.
		/// </summary>
		private decimal? CalculateQuantity(Guid projectId, string formula)
		{
			var context = new CostScheduleCalculationContext(formula, GetGlobalVariables(projectId), _costScheduleLineFormulaExecutor);
			return context.LineFormulaExecutor.Execute(context, new CostScheduleLineCalculationResult());
		}

		private Variables GetGlobalVariables(Guid projectId)
		{
			// Only the global and take-off define slots are filled; the other four constructor
			// arguments are null.
			return new Variables(GetGlobalDefines(projectId), null, null, GetTakeOffDefines(projectId), null, null);
		}

		private GlobalVariables GetGlobalDefines(Guid projectId)
		{
			var globalVariables = new GlobalVariables();
			GlobalDefineListDto globalDefineListDto = _globalDefineQueryDomainService.GetGlobalDefines(projectId);
			// If no define list comes back, an empty GlobalVariables is returned and the formula
			// sees no global defines.
			if (globalDefineListDto is not null)
			{
				foreach (var globalDefine in globalDefineListDto.GlobalDefines)
				{
					globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description, globalDefine.Reference);
				}
			}
			return globalVariables;
		}

		private GlobalVariables GetTakeOffDefines(Guid projectId)
		{
			var globalVariables = new GlobalVariables();
			TakeOffDefineListResponse takeOffDefineListResponse = _takeOffDefineQueryDomainService.GetTakeOffDefines(projectId);
			if (takeOffDefineListResponse is not null)
			{
				foreach (var globalDefine in takeOffDefineListResponse.TakeOffDefineList.TakeOffDefines)
				{
					// Unlike global defines, take-off defines are stored without a reference
					// value.
					globalVariables.SetValue(globalDefine.Name, globalDefine.Value, globalDefine.Description);
				}
			}
			return globalVariables;
		}
	}
}
