/*
 * Adds items to a project's direct cost schedule in five ways: appending blank lines, inserting
 * blank lines at a position, re-inserting earlier items grouped into runs of consecutive line
 * numbers, pasting clipboard items, and special-pasting only selected fields. The positional paths
 * first shift the existing lines at or after the target line and rewrite formulas that refer to
 * shifted lines. They then add the new items at the freed line numbers, each with a newly created
 * cost estimate and empty values for the schedule's user columns. Changes go through the unit of
 * work from the base class. Each public path that returns a success response ends by raising
 * inserted, updated and count-changed domain facts for the project.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate.MatrixEntity.MatrixItems;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.Domain.Services.Paste;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Direct;
using Calretec.ExpertEstimation.Dtos;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.Matrices;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
	/// <summary>
	/// Direct-schedule variant of the shared creation base. The base supplies the unit of work, the
	/// re-insert service and ReinsertScheduleItems, which calls back into CreateFormula and
	/// ReinsertCostScheduleItem below. Several dependencies are passed to the base constructor and
	/// are also kept in fields here, because this class calls them directly.
	/// </summary>
	public sealed class DirectCostScheduleItemCreationDomainService :
		CostScheduleItemCreationDomainServiceBase<DirectCostSchedule, IDirectCostScheduleItem,
			DirectCostScheduleItemCalculationContext, DirectCostScheduleItemReInsertModel, DirectCostScheduleChanges>,
		IDirectCostScheduleItemCreationDomainService
	{
		private readonly ICostScheduleQuantityCalculatorDomainService _costScheduleQuantityCalculatorDomainService;
		private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
		private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
		private readonly IFormulaFactory<DirectCostScheduleItemCalculationContext> _formulaFactory;
		private readonly IFormulaTransformer<DirectCostScheduleItemCalculationContext> _formulaTransformer;
		private readonly IIncomingCostScheduleItemParentIdEvaluator _incomingCostScheduleItemParentIdEvaluator;
		private readonly IItemNotePasteDomainService _itemNotePasteDomainService;
		private readonly IMatricesRepository _matrixRepository;
		private readonly IProjectRepository _projectRepository;
		private readonly IResourceScheduleRepository _resourceRepository;
		private readonly IUndoableOperationManager _undoableOperationManager;
		private readonly IDirectCostEstimateCreationDomainService _costEstimateCreationDomainService;
		private readonly IDirectCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
		private readonly IDirectCostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;

		public DirectCostScheduleItemCreationDomainService(IUnitOfWork unitOfWork,
			IDirectCostScheduleRepository directCostScheduleRepository,
			ICostScheduleItemReInsertDomainService costScheduleItemReInsertDomainService,
			IDirectCostEstimateCreationDomainService costEstimateCreationDomainService,
			IResourceScheduleRepository resourceRepository,
			IMatricesRepository matrixRepository,
			IFormulaTransformer<DirectCostScheduleItemCalculationContext> formulaTransformer,
			IFormulaFactory<DirectCostScheduleItemCalculationContext> formulaFactory,
			ICostScheduleQuantityCalculatorDomainService costScheduleQuantityCalculatorDomainService,
			IEffectiveParentQueryDomainService effectiveParentQueryDomainService,
			IProjectRepository projectRepository,
			IUndoableOperationManager undoableOperationManager,
			IItemNotePasteDomainService itemNotePasteDomainService,
			IIncomingCostScheduleItemParentIdEvaluator incomingCostScheduleItemParentIdEvaluator,
			IDirectCostEstimatesQueryDomainService costEstimatesQueryDomainService,
			IDirectCostEstimatesUpdateDomainService costEstimatesUpdateDomainService)
			: base(unitOfWork, costScheduleItemReInsertDomainService, formulaFactory, matrixRepository,
				projectRepository, resourceRepository)
		{
			_directCostScheduleRepository = directCostScheduleRepository;
			_costEstimateCreationDomainService = costEstimateCreationDomainService;
			_resourceRepository = resourceRepository;
			_matrixRepository = matrixRepository;
			_formulaTransformer = formulaTransformer;
			_formulaFactory = formulaFactory;
			_costScheduleQuantityCalculatorDomainService = costScheduleQuantityCalculatorDomainService;
			_effectiveParentQueryDomainService = effectiveParentQueryDomainService;
			_projectRepository = projectRepository;
			_undoableOperationManager = undoableOperationManager;
			_itemNotePasteDomainService = itemNotePasteDomainService;
			_incomingCostScheduleItemParentIdEvaluator = incomingCostScheduleItemParentIdEvaluator;
			_costEstimatesQueryDomainService = costEstimatesQueryDomainService;
			_costEstimatesUpdateDomainService = costEstimatesUpdateDomainService;
		}

		/// <summary>
		/// Appends numberToAdd blank items. AddDirectCostScheduleItem reloads the schedule and user
		/// columns for every item. With zero or a negative count, the loop adds nothing, but the
		/// three facts are still raised with an empty item list. scopeReferenceId is only passed
		/// into the added fact.
		/// </summary>
		public AddDirectScheduleItemsResponse AddDirectCostScheduleItems(Guid projectId, Guid scopeReferenceId,
			int numberToAdd,
			CostEstimateCalculationMode defaultEstimateMode)
		{
			var items = new List<IDirectCostScheduleItem>();

			for (int count = 0; count < numberToAdd; count++)
			{
				items.Add(AddDirectCostScheduleItem(projectId, defaultEstimateMode));
			}

			// The facts are raised once, after all items exist, so subscribers see the whole batch
			// in one event.
			DomainFacts.Raise(new DirectCostScheduleItemsAdded(projectId, scopeReferenceId, items));
			DomainFacts.Raise(new DirectCostScheduleCountChanged(projectId, true));

			return new AddDirectScheduleItemsResponse
			{
				NewItemIds = items.Select(i => i.Id).ToList()
			};
		}

		public InsertBlankDirectScheduleItemsResponse InsertDirectCostScheduleItems(Guid projectId, int clientId,
			int numberToInsert, int insertAtLineNumber, CostEstimateCalculationMode defaultEstimateMode)
		{
			DirectCostSchedule schedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
			
			// Ids of the schedule user columns; every new item gets an empty value for each of
			// them.
			var userColumnIds = _projectRepository.GetForRead(projectId)
			                                      .ProjectUserColumns
			                                      .ScheduleUserColumns
			                                      .Select(c => c.Id)
			                                      .ToHashSet();

			int targetLineNumber = schedule.ItemsById.Values.ResolveValidTargetLineNumber(insertAtLineNumber);
			// The parent id is read from the resolved target line before any shifting, so it
			// reflects the schedule as it was before the insert.
			Guid parentId = schedule.ItemsById.Values.GetInsertLineParentId(targetLineNumber);

			// This must run before InsertNewItems; otherwise the new items would collide with the
			// existing lines at the same numbers.
			IDictionary<Guid, IDirectCostScheduleItem>
				updatedItems = IncrementLineNumbersAndFormulas(projectId, numberToInsert, targetLineNumber, schedule);

			IDictionary<Guid, IDirectCostScheduleItem> newItems = InsertNewItems(projectId, numberToInsert,
				targetLineNumber, schedule, parentId, defaultEstimateMode, userColumnIds);

			DomainFacts.Raise(new DirectCostScheduleItemsInserted(projectId, newItems.Values));
			DomainFacts.Raise(new DirectCostScheduleItemsUpdated(projectId, updatedItems.Values));
			DomainFacts.Raise(new DirectCostScheduleCountChanged(projectId, true));

			return new InsertBlankDirectScheduleItemsResponse
			{
				NewItemIds = newItems.Keys.ToList()
			};
		}

		/// <summary>
		/// Restores previously removed items at their recorded line numbers. When the check returns
		/// any results, the method returns them without changing the schedule. Otherwise the
		/// requests are sorted and split into runs of consecutive line numbers, and each run is
		/// inserted in one call.
		/// </summary>
		public ReInsertDirectCostScheduleItemsResponse ReInsert(Guid projectId,
			List<DirectCostScheduleItemReInsertModel> requests,
			List<FormulaReinsertModel> formulaReinsertModels,
			Guid? undoableOperationId)
		{
			DirectCostSchedule schedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
			var check = new CanDirectItemsBeReInsertedCheck(projectId, requests);
			DomainChecks.Check(check);

			if (check.CheckResults.Any())
			{
				var response = new ReInsertDirectCostScheduleItemsResponse
				{
					ReasonsWhyDeleteWasRejected = check.CheckResults
				};

				return response;
			}

			// Computed from the schedule before any item is re-inserted; the result is applied by
			// RestoreFormulasThatChanged after all runs are in place.
			Dictionary<IDirectCostScheduleItem, string> formulasToRestore =
				CalculateFormulasToRestore(formulaReinsertModels, schedule.ItemsById);

			var allChanges = new DirectCostScheduleChanges();
			DirectCostScheduleItemReInsertModel[] orderedRequests = requests.OrderBy(i => i.LineNumber).ToArray();

			int lastLineNumber = 0;
			int startIndex = 0;
			int numberOfItemsToInsert = 0;

			foreach (DirectCostScheduleItemReInsertModel itemToInsert in orderedRequests)
			{
				if (itemToInsert.LineNumber != lastLineNumber + 1)
				{
					InsertItems(projectId, schedule,
						orderedRequests.Skip(startIndex).Take(numberOfItemsToInsert).ToArray(), lastLineNumber,
						allChanges);
					// Moves the slice start past the run just inserted; the current request then
					// becomes the first member of the next run.
					startIndex = startIndex + numberOfItemsToInsert;
					numberOfItemsToInsert = 0;
				}

				numberOfItemsToInsert = numberOfItemsToInsert + 1;
				lastLineNumber = itemToInsert.LineNumber;
			}

			// Flushes the last run, which the loop never closes itself.
			InsertItems(projectId, schedule, orderedRequests.Skip(startIndex).Take(numberOfItemsToInsert)
			                                                .ToArray(), lastLineNumber, allChanges);
			RestoreFormulasThatChanged(projectId, formulasToRestore);

			DomainFacts.Raise(new DirectCostScheduleItemsInserted(projectId, allChanges.Inserted));
			DomainFacts.Raise(new DirectCostScheduleItemsUpdated(projectId, allChanges.Updated));
			DomainFacts.Raise(new DirectCostScheduleCountChanged(projectId, true));

			// When an undoable operation id is supplied, that operation is undone after the items
			// have been restored and the facts raised.
			if (undoableOperationId.HasValue)
			{
				_undoableOperationManager.Undo(undoableOperationId.Value);
			}

			return new ReInsertDirectCostScheduleItemsResponse
			{
				InsertedIds = allChanges.Inserted.Select(i => i.Id).ToList(),
				ErrorMessages = allChanges.Warnings.ToList()
			};
		}

		/// <summary>
		/// Pastes at the current line of an existing item and records the inserted items in an undo
		/// step on the unit of work's operation. request.LineNumber is overwritten with the target
		/// item's line, so the caller's request object is changed.
		/// DirectCostScheduleItemNotFoundException is thrown when the item is not in the schedule.
		/// </summary>
		public DirectCostScheduleItemPasteResponse PasteDirectCostScheduleItemsUsingTargetItemId(Guid projectId, int clientId, Guid targetItemId,
			DirectCostSchedulePasteRequest request, bool pasteAsAdd = false)
		{
			if (_directCostScheduleRepository.GetForWrite(projectId, UnitOfWork)
			                       .ItemsById.TryGetValue(targetItemId, out IDirectCostScheduleItem targetItem))
			{
				var targetLineNumber = targetItem.LineNumber;
				
				request.LineNumber = targetLineNumber;
				DirectCostScheduleItemPasteResponse result = PasteDirectCostScheduleItems(projectId, clientId, request, pasteAsAdd);
				
				UnitOfWork.UndoableOperation.Include<UndoItemInsertsStep>(step =>
				{
					step.ProjectId = projectId;
					step.InsertedItems = result.InsertedItems.ToArray();
				});
				
				return result;
			}
			else
			{
				throw new DirectCostScheduleItemNotFoundException(targetItemId);
			}
		}

		public DirectCostScheduleItemPasteResponse PasteDirectCostScheduleItems(Guid projectId, int clientId,
			DirectCostSchedulePasteRequest request, bool pasteAsAdd = false)
		{
			IOrderedEnumerable<DirectCostScheduleItemClipboardModel> orderedItems = request.CostScheduleItems.OrderBy(i => i.LineNumber);
			var insertedRequests = new List<IDirectCostScheduleItem>();
			DirectCostSchedule schedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
			Guid parentId = schedule.ItemsById.Values.GetInsertLineParentId(request.LineNumber);
			
			var effectiveCopyBehind = pasteAsAdd ? 1 : 0;
			int targetLineNumber = schedule.ItemsById.Values.ResolveValidTargetLineNumber(request.LineNumber + effectiveCopyBehind);
			IDictionary<Guid, IDirectCostScheduleItem>
				updatedItems = IncrementLineNumbersAndFormulas(projectId, orderedItems.Count(), targetLineNumber, schedule);
			HashSet<Guid> userColumnIds = _projectRepository.GetForRead(projectId)
			                                                .ProjectUserColumns
			                                                .ScheduleUserColumns
			                                                .Select(c => c.Id).ToHashSet();

			// Note ids are remapped before items are created, so the LinkedItemNoteIds that
			// UpdatePasteFields links already point at the project's notes.
			UpdateItemNoteLinks(projectId, request);

			// Define-name renames from the pasted global defines and take-off sets; they are
			// handed to each estimate paste.
			IReadOnlyDictionary<string, string> changedDefineMappings = CostEstimateLineHelper.GetChangedDefines(request.NewGlobalDefines,
			                                                                                                     request.NewTakeOffSets);
			// Maps clipboard item ids to new item ids. The parent evaluator uses it to find a
			// pasted parent among items added since the last clear.
			Dictionary<Guid, Guid> itemIdLookup = new();

			foreach (DirectCostScheduleItemClipboardModel itemRequest in orderedItems)
			{
				// When the clipboard item carries no estimate, the estimate is created with the
				// enum defaults for mode and representation.
				IUpdatableCostEstimate newCostEstimate =
					_costEstimateCreationDomainService.CreateCostEstimate(projectId, itemRequest.CostEstimate?.Mode ?? default,
					                                                      itemRequest.CostEstimate?.EstimateRepresents ?? default);

				IDirectCostScheduleItem newItem = schedule.AddItem(targetLineNumber, newCostEstimate.Id);

				// Only the first occurrence of a pasted id is recorded, so a repeated clipboard id
				// keeps its first mapping.
				if (!request.CodeSetsPasteContext.DirectItemIdLookups.ContainsKey(itemRequest.Id))
				{
					request.CodeSetsPasteContext.DirectItemIdLookups.Add(itemRequest.Id, new()
					{
						PastedId = itemRequest.Id,
						NewItemId = newItem.Id
					});
				}

				targetLineNumber = targetLineNumber + 1;
				SetDefaultUserColumns(newItem, userColumnIds);

				// A child paste uses the item at request.LineNumber as its parent. Otherwise the
				// evaluator resolves the clipboard parent id against the lookup, with the
				// insertion-point parent as fallback input.
				Guid requestParentId = itemRequest.InsertAsChildItem
					                       ? schedule.ItemsById.Values.GetLineIdByLineNumber(request.LineNumber)
					                       : _incomingCostScheduleItemParentIdEvaluator.EvaluateParentId(itemIdLookup, parentId,
						                       itemRequest.ParentId);

				// When an item resolves to the insertion-point parent, the lookup is cleared.
				// Later items can then only resolve parents among items pasted after this one.
				if (requestParentId == parentId)
				{
					itemIdLookup.Clear();
				}

				Guid effectiveParentId =
					_effectiveParentQueryDomainService.GetId(requestParentId, schedule.ItemsById);

				// The new estimate is read back through the query service by the item's estimate
				// id, and that instance is the one the paste writes into.
				IUpdatableCostEstimate lineCostEstimate = _costEstimatesQueryDomainService.GetCostEstimate(projectId,
					                                          newItem.CostEstimateId);

				UpdatePasteFields(projectId, newItem, lineCostEstimate, itemRequest, request, requestParentId, effectiveParentId,
				                  changedDefineMappings);
				insertedRequests.Add(newItem);
				// Dictionary.Add throws on a clipboard id already in the lookup since the last
				// clear.
				itemIdLookup.Add(itemRequest.Id, newItem.Id);
			}

			DomainFacts.Raise(new DirectCostScheduleItemsInserted(projectId, insertedRequests));
			DomainFacts.Raise(new DirectCostScheduleItemsUpdated(projectId, updatedItems.Values));
			DomainFacts.Raise(new DirectCostScheduleCountChanged(projectId, true));

			// Allocation conversion runs after the items and facts; it only changes the code-set
			// data in the paste context that the response returns.
			if (request.IsSourceItemsOverhead)
			{
				ModifyOverheadAllocationsAsDirect(request.CodeSetsPasteContext);
			}

			return new DirectCostScheduleItemPasteResponse(insertedRequests.Select(i => i.Id).ToList(), new(),
				request.CodeSetsPasteContext, UnitOfWork.UndoableOperation.Id);
		}

		/// <summary>
		/// Returns when the context or its CodeSets is null or empty, because the null-conditional
		/// chain yields null, which is not equal to false. Otherwise, for every code, the direct
		/// allocation lists are replaced by copies of the overhead ones, keeping ids, percent and
		/// type. The overhead lists are then emptied, so any earlier direct allocations on a code
		/// are discarded.
		/// </summary>
		private void ModifyOverheadAllocationsAsDirect(CodeSetsPasteContext requestCodeSetsPasteContext)
		{
			if (requestCodeSetsPasteContext?.CodeSets?.None() != false) return;

			foreach (var codeSet in requestCodeSetsPasteContext.CodeSets)
			{
				foreach (var code in codeSet.CodeSet.Items)
				{
					// Convert overhead item allocations to direct allocations
					code.DirectCostItemAllocations = code.OverheadCostItemAllocations.Select(c =>
						new DirectCostItemCodeAllocationClipboardModel
						{
							CodeId = c.CodeId,
							CostScheduleItemId = c.CostScheduleItemId,
							Percent = c.Percent,
							Type = c.Type
						}).ToList();

					// Convert overhead cost estimate line allocations to direct allocations
					code.DirectCostEstimateLineAllocations = code.OverheadCostEstimateLineAllocations.Select(c =>
						new DirectCostEstimateLineCodeAllocationClipboardModel
						{
							CodeId = c.CodeId,
							CostScheduleItemId = c.CostScheduleItemId,
							CostEstimateLineId = c.CostEstimateLineId,
							Percent = c.Percent,
							Type = c.Type
						}).ToList();

					// Clear the original overhead allocations
					code.OverheadCostItemAllocations.Clear();
					code.OverheadCostEstimateLineAllocations.Clear();
				}
			}
		}

		/// <summary>
		/// Rewrites the linked note ids on the clipboard items in the request to the ids returned
		/// by MapNoteIdsToProject. Ids without an entry in that map are kept as they are, and the
		/// request is changed in place.
		/// </summary>
		private void UpdateItemNoteLinks(Guid projectId, DirectCostSchedulePasteRequest request)
		{
			IDictionary<Guid, Guid> replacedItemNoteIds = _itemNotePasteDomainService.MapNoteIdsToProject(projectId, request.ItemNotes);

			if (replacedItemNoteIds.None())
			{
				return;
			}

			foreach (var requestCostScheduleItem in request.CostScheduleItems)
			{
				if (requestCostScheduleItem.LinkedItemNoteIds.IsNullOrEmpty() == false)
				{
					// Items with no remapped link keep their original list object.
					if (requestCostScheduleItem.LinkedItemNoteIds
					                           .None(id => replacedItemNoteIds.ContainsKey(id)))
					{
						continue;
					}

					List<Guid> updatedNoteIds = requestCostScheduleItem.LinkedItemNoteIds
					                                                   .Select(linkedItemNoteId =>
						                                                           replacedItemNoteIds.TryGetValue(
							                                                               linkedItemNoteId,
							                                                               out Guid newSiteNoteId)
							                                                           ? newSiteNoteId
							                                                           : linkedItemNoteId)
					                                                   .ToList();

					requestCostScheduleItem.LinkedItemNoteIds = updatedNoteIds;
				}
			}
		}

		/// <summary>
		/// Special paste: each request sets only the fields flagged in it. The request list must
		/// not be empty, because orderedItems[0] is read without a check. Items are added in the
		/// order of the requests list rather than the sorted copy, and they get consecutive line
		/// numbers from the target.
		/// </summary>
		public DirectCostScheduleSpecialPasteResponse SpecialPasteDirectCostScheduleItems(Guid projectId,
			int clientId,
			List<DirectCostScheduleItemSpecialPasteRequestDto> requests,
			CostEstimateCalculationMode defaultEstimateMode)
		{
			DirectCostScheduleItemSpecialPasteRequestDto[] orderedItems =
				requests.OrderBy(i => i.LineNumber).ToArray();

			var insertedRequests = new List<IDirectCostScheduleItem>(orderedItems.Length);
			DirectCostSchedule schedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

			int targetLineNumber = schedule.ItemsById.Values.ResolveValidTargetLineNumber(orderedItems[0].LineNumber);
			Guid parentId = schedule.ItemsById.Values.GetInsertLineParentId(targetLineNumber);
			// One parent and effective parent are computed here and applied to every pasted item.
			Guid effectiveParentId = _effectiveParentQueryDomainService.GetId(parentId, schedule.ItemsById);

			if (schedule.ItemsById.Values.Any() &&
			    schedule.ItemsById.Values.All(i => i.LineNumber != orderedItems[0].LineNumber))
			{
				targetLineNumber = schedule.ItemsById.Values.Max(i => i.LineNumber) + 1;
			}

			IDictionary<Guid, IDirectCostScheduleItem>
				updatedItems = IncrementLineNumbersAndFormulas(projectId, orderedItems.Length, targetLineNumber, schedule);
			HashSet<Guid> userColumnIds = _projectRepository.GetForRead(projectId)
			                                                .ProjectUserColumns
			                                                .ScheduleUserColumns
			                                                .Select(c => c.Id).ToHashSet();

			// Resource names in the request are matched against this dictionary. A name without a
			// match adds a message to ignoredDataMessages instead of throwing.
			Dictionary<string, Guid> projectResourceIdsByName = _resourceRepository.GetForRead(projectId)
				.GetResourceIdsByName();

			var ignoredDataMessages = new List<string>();

			foreach (DirectCostScheduleItemSpecialPasteRequestDto itemRequest in requests)
			{
				IUpdatableCostEstimate costEstimate =
					_costEstimateCreationDomainService.CreateCostEstimate(projectId, defaultEstimateMode, itemRequest.CostScheduleItem.EstimateRepresents);

				IDirectCostScheduleItem newItem = schedule.AddItem(targetLineNumber, costEstimate.Id);
				targetLineNumber = targetLineNumber + 1;

				SetDefaultUserColumns(newItem, userColumnIds);

				UpdateSpecialPasteFields(projectId, newItem, itemRequest.CostScheduleItem, parentId,
					effectiveParentId, projectResourceIdsByName, ignoredDataMessages, costEstimate);

				insertedRequests.Add(newItem);
			}

			DomainFacts.Raise(new DirectCostScheduleItemsInserted(projectId, insertedRequests));
			DomainFacts.Raise(new DirectCostScheduleItemsUpdated(projectId, updatedItems.Values));
			DomainFacts.Raise(new DirectCostScheduleCountChanged(projectId, true));

			// The ignored-data messages go back to the caller together with the new ids and the
			// operation id.
			return new DirectCostScheduleSpecialPasteResponse(insertedRequests.Select(i => i.Id).ToList(), ignoredDataMessages.ToList(), UnitOfWork.UndoableOperation.Id);
		}

		/// <summary>
		/// Returns whether the matrices contain a matrix with this name that holds an item with
		/// this name. It throws when matrices is null, and SingleOrDefault throws when two
		/// matrices, or two items within the matrix, share the name. A missing matrix gives false.
		/// </summary>
		public static bool MatrixItemIdentifierExists(Matrices matrices, string matrixName,
			string matrixItemName)
		{
			if (matrices == null)
			{
				throw new ExpertEstimationException("Matrices aggregate doesn't exist in project.");
			}

			IMatrix? matrix = matrices.ItemsById.Values.SingleOrDefault(matrix => matrix.Name == matrixName);

			MatrixItem matrixItem = matrix?.MatrixItemList.Items.SingleOrDefault(item => item.MatrixItemName == matrixItemName);

			return matrixItem is not null;
		}

		/// <summary>
		/// Writes an empty string for every column id and overwrites any existing value.
		/// UpdatePasteFields later only copies pasted values for keys created here.
		/// </summary>
		private static void SetDefaultUserColumns(IDirectCostScheduleItem item, HashSet<Guid> columnIds)
		{
			columnIds.ForEach(id => { item.UserColumnValues[id] = string.Empty;});
		}

		/// <summary>
		/// Adds a single cost schedule line with a defined value and any prerequisite.
		/// </summary>
		/// <returns>Returns the added Cost Schedule Item</returns>
		private IDirectCostScheduleItem AddDirectCostScheduleItem(Guid projectId,
			CostEstimateCalculationMode defaultEstimateMode)
		{
			// The schedule and user columns are reloaded on every call. The new estimate always
			// represents the total.
			DirectCostSchedule schedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
			HashSet<Guid> columnIds = _projectRepository.GetForRead(projectId)
			                                            .ProjectUserColumns
			                                            .ScheduleUserColumns
			                                            .Select(c => c.Id)
			                                            .ToHashSet();
			IUpdatableCostEstimate costEstimate = _costEstimateCreationDomainService.CreateCostEstimate(
				projectId, defaultEstimateMode, EstimateRepresents.Total);

			// Uses the AddItem overload without a line number, and no existing lines are shifted
			// by this method.
			IDirectCostScheduleItem newItem = schedule.AddItem(costEstimate.Id);

			SetDefaultUserColumns(newItem, columnIds);
			return newItem;
		}

		/// <summary>
		/// Maps a pasted resource id to its target-project id through the paste request's lookup. A
		/// null or empty id, a missing or empty lookup, or an id not in the lookup all return the
		/// input unchanged.
		/// </summary>
		private Guid? GetResourceId(Guid? resourceId, DirectCostSchedulePasteRequest pasteRequest)
		{
			if (resourceId.IsNotNullOrEmpty() && pasteRequest.ResourceIdUpdateLookup.IsNullOrEmpty() == false
			                                  && pasteRequest.ResourceIdUpdateLookup.TryGetValue(resourceId.Value,
				                                  out Guid newResourceId))
			{
				resourceId = newResourceId;
			}

			return resourceId;
		}

		/// <summary>
		/// Copies every field of a clipboard item onto the new item. The formula is applied after
		/// the pasted quantity has been set. The parent comes from the caller's resolution, and the
		/// estimate is pasted last with the resource and define mappings.
		/// </summary>
		private void UpdatePasteFields(Guid projectId, IDirectCostScheduleItem item,
			IUpdatableCostEstimate itemCostEstimate, DirectCostScheduleItemClipboardModel request,
			DirectCostSchedulePasteRequest pasteRequest, Guid parentId, Guid effectiveParentId,
			IReadOnlyDictionary<string, string> changedDefineMappings)
		{
			item.SetItemNumber(projectId, request.ItemNumber);
			item.SetDescription(projectId, request.Description);
			item.SetExcludedFromProject(projectId, request.ExcludedFromProject);

			item.SetQuantity(projectId, request.Quantity, false, out _);
			item.SetEstimatedQuantity(projectId, request.EstimatedQuantity);

			item.SetResource(projectId, GetResourceId(request.ResourceId, pasteRequest));
			item.SetItemType(projectId, request.ItemType);
			item.SetUnit(projectId, request.Unit);
			item.SetParentId(projectId, parentId);
			item.SetEffectiveParentId(projectId, effectiveParentId);

			// The pasted define and take-off set lists are passed so that names in the formula can
			// be renamed to the ones resolved in this project.
			SetFormula(projectId, item, request, pasteRequest.NewGlobalDefines, pasteRequest.NewTakeOffSets);

			item.SetProvisionalSum(projectId, request.ProvisionalSum, out _);

			var projectMatrices = _matrixRepository.GetForRead(projectId);

			// A matrix reference is kept only when a matrix and item with the same names exist in
			// the target project; otherwise the item gets none.
			if (request.MatrixItemIdentifier is not null)
			{
				if (MatrixItemIdentifierExists(projectMatrices, request.MatrixItemIdentifier.MatrixName,
						request.MatrixItemIdentifier.MatrixItemName))
				{
					item.SetMatrixItemIdentifier(projectId,
						new MatrixItemIdentifier(request.MatrixItemIdentifier.MatrixName,
							request.MatrixItemIdentifier.MatrixItemName));
				}
			}

			item.SetItemState(projectId, request.ItemState);
			item.SetIsHidden(projectId, request.IsHidden);

			// Each anticipated value is set only when present; when both are present, the rate is
			// set second.
			if (request.AnticipatedTotal.HasValue)
			{
				item.SetAnticipatedValue(projectId, request.AnticipatedTotal, AnticipatedValueType.AnticipatedTotal);
			}

			if (request.AnticipatedRate.HasValue)
			{
				item.SetAnticipatedValue(projectId, request.AnticipatedRate, AnticipatedValueType.AnticipatedRate);
			}

			item.SetHighlight(projectId, request.Highlight.GetColor());
			item.SetUnderline(projectId, request.Underline);
			item.SetItalics(projectId, request.Italics);
			item.SetBold(projectId, request.Bold);

			item.SetDuration(projectId, request.Duration);
			item.SetDurationType(projectId, request.DurationType);

			// For paste operations, only set values for columns that already exist on the item.
			// The item's columns are already initialized by SetDefaultUserColumns.
			foreach (KeyValuePair<Guid, string> kvp in request.UserColumnValues
				.Where(kvp => item.UserColumnValues.Keys.Contains(kvp.Key)))
			{
				item.SetUserColumnValue(projectId, kvp.Key, kvp.Value);
			}

			// These ids were already remapped to project notes by UpdateItemNoteLinks.
			foreach (Guid linkId in request.LinkedItemNoteIds)
			{
				item.AddItemNoteLink(projectId, linkId);
			}

			ICollection<IUpdatableResource> projectResources = _resourceRepository.GetForRead(projectId).ItemsById.Values;

			// The estimate is pasted only when both the new estimate and the clipboard estimate
			// exist. The id mapping for this clipboard item is looked up with GetValueOrDefault,
			// so a missing entry passes the default value.
			if (itemCostEstimate is not null && request.CostEstimate is not null)
			{
				_costEstimatesUpdateDomainService.PasteEstimate(projectId, request.CostEstimate,
					request.CostEstimate.Mode, itemCostEstimate, projectResources, projectMatrices,
					pasteRequest.ResourceIdUpdateLookup, changedDefineMappings,
					pasteRequest.CodeSetsPasteContext.DirectItemIdLookups.GetValueOrDefault(request.Id));
			}
		}

		/// <summary>
		/// Builds an upper-cased rename lookup from the pasted global defines plus the take-off set
		/// mapping. Line references in the formula are moved from the clipboard line to the new
		/// item's line, define names are renamed, and the result is calculated and stored together
		/// with the formula. A blank formula returns after the lookup is built and leaves the
		/// formula unset.
		/// </summary>
		private void SetFormula(Guid projectId, IDirectCostScheduleItem item, DirectCostScheduleItemClipboardModel request,
			IEnumerable<GlobalDefinePasteRequestDto>? newGlobalDefines, IEnumerable<TakeOffSetPasteRequest>? newTakeOffSets)
		{
			var lookup = new Dictionary<string, string>();

			if (newGlobalDefines != null)
			{
				lookup.AddRange(newGlobalDefines.ToDictionaryWithCapacity(r => r.PastedName.ToUpperInvariant(),
				                                                          r => r.ResolvedName.ToUpperInvariant()));
			}

			if (newTakeOffSets != null)
			{
				lookup.AddRange(newTakeOffSets.GetOldToNewMapping());
			}

			if (string.IsNullOrWhiteSpace(request.Formula)) return;

			string newFormula =
				_formulaTransformer.TransformLineReferencesForPaste(request.Formula, item.LineNumber, request.LineNumber);
			newFormula = _formulaTransformer.TransformDefineReferences(newFormula, lookup);

			decimal? formulaResult = _costScheduleQuantityCalculatorDomainService.Calculate(projectId, newFormula);

			item.SetQuantityAffectingFormula(projectId, newFormula, formulaResult, out _);
		}

		/// <summary>
		/// Sets only the fields whose flag is present in request.Fields. The parent and effective
		/// parent are set in all cases at the end.
		/// </summary>
		private void UpdateSpecialPasteFields(Guid projectId, IDirectCostScheduleItem item,
			DirectCostScheduleItemSpecialPasteClipboardModel request, Guid parentId, Guid effectiveParentId,
			IDictionary<string, Guid> projectResourceIdsByName,
			List<string> ignoredDataMessages, IUpdatableCostEstimate costEstimate)
		{
			if (request.Fields.HasFlag(DirectCostScheduleItemFields.ItemNumber))
			{
				item.SetItemNumber(projectId, request.ItemNumber);
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.Description))
			{
				item.SetDescription(projectId, request.Description);
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.ExcludedFromProject))
			{
				item.SetExcludedFromProject(projectId, request.ExcludedFromProject);
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.Formula))
			{
				// The formula is parsed before the blank test, so even a blank formula goes
				// through the factory.
				IFormula<DirectCostScheduleItemCalculationContext> parsedFormula = _formulaFactory.Create(request.Formula, false);
				if (request.Formula.IsNullOrWhiteSpace())
				{
					item.SetEmptyFormula(projectId, out _);
				}
				else if (parsedFormula.IsSummationFormula && parsedFormula.Text.IsNotNullOrWhiteSpace())
				{
					item.SetSummaryFormula(projectId, request.Formula, out _);
				}
				else
				{
					decimal? formulaResult = _costScheduleQuantityCalculatorDomainService.Calculate(projectId, request.Formula);

					item.SetQuantityAffectingFormula(projectId, request.Formula, formulaResult, out _);
				}
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.Quantity))
			{
				item.SetQuantity(projectId, request.Quantity, false, out _);
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.ProvisionalSum))
			{
				item.SetProvisionalSum(projectId, request.ProvisionalSum, out _);
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.EstimatedQuantity))
			{
				item.SetEstimatedQuantity(projectId, request.EstimatedQuantity);
			}

			// The rate is used only when its flag is set and its value is not null. In every other
			// case the total is set, even when only the rate flag was set and the rate was null.
			if (request.Fields.HasFlag(DirectCostScheduleItemFields.AnticipatedRate) ||
			    request.Fields.HasFlag(DirectCostScheduleItemFields.AnticipatedTotal))
			{
				if (request.Fields.HasFlag(DirectCostScheduleItemFields.AnticipatedRate) &&
				    request.AnticipatedRate.IsNotNull())
				{
					item.SetAnticipatedValue(projectId, request.AnticipatedRate, AnticipatedValueType.AnticipatedRate);
				}
				else
				{
					item.SetAnticipatedValue(projectId, request.AnticipatedTotal, AnticipatedValueType.AnticipatedTotal);
				}
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.ResourceName))
			{
				// Blank names are skipped silently; a non-blank name with no matching resource
				// adds a message naming it and the item's line.
				if (request.ResourceName.IsNotNullOrWhiteSpace())
				{
					if (projectResourceIdsByName.TryGetValue(request.ResourceName, out Guid resourceId))
					{
						item.SetResource(projectId, resourceId);
					}
					else
					{
						ignoredDataMessages.Add(string.Format(Resources.SpecialPasteInvalidResourceFormattedMessage,
							request.ResourceName,
							item.LineNumber));
					}
				}
			}

			// Same lookup as above, but the resource is applied through the item's new cost
			// estimate.
			if (request.Fields.HasFlag(DirectCostScheduleItemFields.ResourceNameAsCostEstimate))
			{
				if (request.ResourceNameAsCostEstimate.IsNotNullOrWhiteSpace())
				{
					if (projectResourceIdsByName.TryGetValue(request.ResourceNameAsCostEstimate, out Guid resourceId))
					{
						item.SetResourceAsCostEstimate(projectId, resourceId, costEstimate);
					}
					else
					{
						ignoredDataMessages.Add(string.Format(Resources.SpecialPasteInvalidResourceFormattedMessage,
							request.ResourceNameAsCostEstimate,
							item.LineNumber));
					}
				}
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.ItemType))
			{
				item.SetItemType(projectId, request.ItemType);
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.Unit))
			{
				item.SetUnit(projectId, request.Unit);
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.ItemState))
			{
				item.SetItemState(projectId, request.ItemState);
			}

			// Unlike the normal paste, every pasted user column key is set, including keys that
			// SetDefaultUserColumns did not create.
			if (request.Fields.HasFlag(DirectCostScheduleItemFields.UserColumnValue))
			{
                request.UserColumnValues
	                .ForEach(changeRequest => item.SetUserColumnValue(projectId, changeRequest.Key, changeRequest.Value));
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.Duration))
			{
				item.SetDuration(projectId, request.Duration);
			}

			if (request.Fields.HasFlag(DirectCostScheduleItemFields.DurationType))
			{
				item.SetDurationType(projectId, request.DurationType);
			}

			item.SetParentId(projectId, parentId);
			item.SetEffectiveParentId(projectId, effectiveParentId);
		}

		private void InsertItems(Guid projectId,
			DirectCostSchedule schedule,
			DirectCostScheduleItemReInsertModel[] models,
			int lastLineNumber,
			DirectCostScheduleChanges allChanges)
		{
			if (models.None())
			{
				return;
			}

			allChanges.Merge(ReinsertScheduleItems(
				projectId, schedule, schedule.ItemsById.Values.ToArray(), models, lastLineNumber - models.Length + 1,
				_formulaTransformer));
		}

		/// <summary>
		/// Adds numberToInsert blank items from targetLineNumber onwards; the caller must already
		/// have shifted the existing lines. Every item gets the given parent, an effective parent
		/// computed against the schedule at that moment, a new total estimate and empty user column
		/// values.
		/// </summary>
		private IDictionary<Guid, IDirectCostScheduleItem> InsertNewItems(Guid projectId, int numberToInsert,
			int targetLineNumber,
			DirectCostSchedule schedule, Guid parentId, CostEstimateCalculationMode defaultEstimateMode, HashSet<Guid> userColumnIds)
		{
			var insertedItems = new Dictionary<Guid, IDirectCostScheduleItem>();

			for (int itemNumber = 0; itemNumber < numberToInsert; itemNumber = itemNumber + 1)
			{
				int currentLineNumber = targetLineNumber + itemNumber;
				IUpdatableCostEstimate costEstimate = _costEstimateCreationDomainService.CreateCostEstimate(
					projectId, defaultEstimateMode, EstimateRepresents.Total);

				// Insert at the current line number because we've already incremented subsequent line numbers.
				IDirectCostScheduleItem insertedItem = schedule.AddItem(currentLineNumber, costEstimate.Id);

				insertedItem.SetParentId(projectId, parentId);
				insertedItem.SetEffectiveParentId(projectId,
					_effectiveParentQueryDomainService.GetId(parentId, schedule.ItemsById));
				SetDefaultUserColumns(insertedItem, userColumnIds);
				insertedItems.Add(insertedItem.Id, insertedItem);
			}

			return insertedItems;
		}

		/// <summary>
		/// Moves every line at or after targetLineNumber down by numberToIncrement. It then
		/// rewrites the formulas of the items that the check reports as referring to lines at or
		/// after the target. Returns the shifted items plus any items whose formula text changed,
		/// each once.
		/// </summary>
		private IDictionary<Guid, IDirectCostScheduleItem> IncrementLineNumbersAndFormulas(Guid projectId,
			int numberToIncrement,
			int targetLineNumber, DirectCostSchedule schedule)
		{
			var updatedItems = new Dictionary<Guid, IDirectCostScheduleItem>();

			// ToArray takes a snapshot, so the loop does not enumerate the dictionary values while
			// line numbers change.
			foreach (IDirectCostScheduleItem item in schedule.ItemsById.Values
			                                             .Where(i => i.LineNumber >= targetLineNumber).ToArray())
			{
				item.SetLineNumber(projectId, item.LineNumber + numberToIncrement);

				updatedItems.Add(item.Id, item);
			}

			// The check runs after the shift and receives the original target line.
			var check = new DirectScheduleItemsRequiringFormulaTransposeCheck(projectId, targetLineNumber);
			DomainChecks.Check(check);

			if (check.LineIdsReferring.IsNullOrEmpty())
			{
				return updatedItems;
			}

			foreach (IDirectCostScheduleItem item in schedule.ItemsById.Values
			                                             .Where(i => check.LineIdsReferring.Contains(i.Id)).ToArray())
			{
				if (item.Formula.IsNullOrWhiteSpace() == false)
				{
					string transformedFormula =
						_formulaTransformer.TransformLineReferencesForInsert(item.Formula, targetLineNumber,
							numberToIncrement);

					// Only a changed text is rebuilt into a formula, so formulas with no affected
					// reference keep their existing formula object.
					if (transformedFormula != item.Formula)
					{
						IFormula<DirectCostScheduleItemCalculationContext> newFormula =
							_formulaFactory.Create(transformedFormula, false);

						item.SetFormula(projectId, newFormula);

						if (updatedItems.ContainsKey(item.Id) == false)
						{
							updatedItems.Add(item.Id, item);
						}
					}
				}
			}

			return updatedItems;
		}

		/// <summary>
		/// Used by the base class when re-inserting; it builds formulas with the same factory and
		/// flag as the rest of this class.
		/// </summary>
		protected override IFormulaInfo CreateFormula(string formula)
		{
			return _formulaFactory.Create(formula, false);
		}

		/// <summary>
		/// Re-insert hook for the base class: each model is turned into a schedule item by the
		/// re-insert domain service.
		/// </summary>
		protected override IDirectCostScheduleItem ReinsertCostScheduleItem(Guid projectId,
			DirectCostSchedule costSchedule, DirectCostScheduleItemReInsertModel costScheduleItemToInsert)
		{
			return CostScheduleItemReInsertDomainService.FromReInsertModel(projectId, costSchedule,
				costScheduleItemToInsert);
		}
	}
}
