/*
 * Creates items in a project's overhead cost schedule in four ways: appending blank items,
 * inserting blank items at a line, pasting clipboard items (a full paste or a field-selective
 * special paste), and reinserting earlier removed items. Each public entry loads the schedule for
 * writing through the shared UnitOfWork and creates a cost estimate for every new item before
 * adding it. Insert and paste first shift the line numbers of items at or after the insertion
 * point and rewrite formulas that refer to shifted lines. Paste remaps note ids, resource ids,
 * define names and code-set lookups onto the target project before setting fields. Every public
 * path that changes the schedule ends by raising inserted, updated and count-changed domain facts.
 */
using Autofac;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Checks.CostScheduleItems;
using Calretec.ExpertEstimation.Domain.Entities.CodeAggregate;
using Calretec.ExpertEstimation.Domain.Entities.MatricesAggregate;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ProjectAggregate;
using Calretec.ExpertEstimation.Domain.Entities.ResourceScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Extensions;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Helpers;
using Calretec.ExpertEstimation.Domain.Helpers.CostEstimate;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Models;
using Calretec.ExpertEstimation.Domain.Properties;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.Calculators.CostSchedule;
using Calretec.ExpertEstimation.Domain.Services.Paste;
using Calretec.ExpertEstimation.Domain.Services.Query;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules;
using Calretec.ExpertEstimation.Domain.UndoSteps.CostSchedules.Overhead;
using Calretec.ExpertEstimation.Dtos.CodeSets;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.CostSchedules;
using Calretec.ExpertEstimation.Dtos.GlobalDefines;
using Calretec.ExpertEstimation.Dtos.TakeOffSets;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Exceptions.CostSchedules;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.Interfaces.CostEstimates;
using Calretec.ExpertEstimation.Interfaces.ItemNotes;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using Serilog;
using Serilog.Context;
using SerilogMetrics;
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Domain.Services.Update;

namespace Calretec.ExpertEstimation.Domain.Services.Creation
{
    /// <summary>
    /// Overhead cost schedule item creation
    /// </summary>
    /// <seealso cref="CostScheduleItemCreationDomainServiceBase{Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate.OverheadCostSchedule, Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate.IOverheadCostScheduleItem, Calretec.ExpertEstimation.Domain.CalculationContexts.OverheadCostScheduleItemCalculationContext, Calretec.ExpertEstimation.ReInsert.OverheadCostScheduleItemReInsertModel, Calretec.ExpertEstimation.Domain.Services.Creation.OverheadCostScheduleChanges}" />
    /// <seealso cref="Calretec.ExpertEstimation.Domain.Services.Creation.IOverheadCostScheduleItemCreationDomainService" />
    public sealed class OverheadCostScheduleItemCreationDomainService : CostScheduleItemCreationDomainServiceBase<OverheadCostSchedule,
        IOverheadCostScheduleItem, OverheadCostScheduleItemCalculationContext, OverheadCostScheduleItemReInsertModel, OverheadCostScheduleChanges>
        , IOverheadCostScheduleItemCreationDomainService
    {
        /// <summary>
        /// Supplies the schedule aggregate; each public entry and AddOverheadCostScheduleItem call
        /// GetForWrite on it with the current UnitOfWork.
        /// </summary>
        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        /// <summary>
        /// Creates the cost estimate that each new item is linked to by its id, so it is always
        /// called before schedule.AddItem.
        /// </summary>
        private readonly IOverheadCostEstimateCreationDomainService _costEstimateCreationDomainService;
        /// <summary>
        /// Read for the project's resources: the resource list handed to PasteEstimate and the
        /// name-to-id lookup used by special paste.
        /// </summary>
        private readonly IResourceScheduleRepository _resourceRepository;
        /// <summary>
        /// Read only to hand the project's matrices to PasteEstimate during a normal paste.
        /// </summary>
        private readonly IMatricesRepository _matrixRepository;
        /// <summary>
        /// Rewrites line references in formulas when lines shift on insert or paste, and define
        /// names when pasting.
        /// </summary>
        private readonly IFormulaTransformer<OverheadCostScheduleItemCalculationContext> _formulaTransformer;
        /// <summary>
        /// Builds formula objects from text, always with false as the second argument in this
        /// class.
        /// </summary>
        private readonly IFormulaFactory<OverheadCostScheduleItemCalculationContext> _formulaFactory;
        /// <summary>
        /// Evaluates formula text for a project; the result is stored with the formula on the item.
        /// </summary>
        private readonly ICostScheduleQuantityCalculatorDomainService _costScheduleQuantityCalculatorDomainService;
        /// <summary>
        /// Derives an item's effective parent id from its parent id and the schedule's items.
        /// </summary>
        private readonly IEffectiveParentQueryDomainService _effectiveParentQueryDomainService;
        /// <summary>
        /// Read for the project's schedule user column ids, which every new item is seeded with.
        /// </summary>
        private readonly IProjectRepository _projectRepository;
        /// <summary>
        /// Used only by ReInsert, which undoes a given operation after the reinsert is done.
        /// </summary>
        private readonly IUndoableOperationManager _undoableOperationManager;
        /// <summary>
        /// Maps the pasted item notes onto the target project and reports which note ids were
        /// replaced.
        /// </summary>
        private readonly IItemNotePasteDomainService _itemNotePasteDomainService;
        /// <summary>
        /// Works out the parent of a pasted item from earlier pasted ids, the insertion-point
        /// parent and the clipboard parent.
        /// </summary>
        private readonly IIncomingCostScheduleItemParentIdEvaluator _incomingCostScheduleItemParentIdEvaluator;
        /// <summary>
        /// Reads back the estimate of a newly pasted item so PasteEstimate can fill it.
        /// </summary>
        private readonly IOverheadCostEstimatesQueryDomainService _costEstimatesQueryDomainService;
        /// <summary>
        /// Copies a clipboard cost estimate into a new item's estimate during a normal paste.
        /// </summary>
        private readonly IOverheadCostEstimatesUpdateDomainService _costEstimatesUpdateDomainService;

        /// <summary>
        /// Initializes a new instance of the <see cref="OverheadCostScheduleItemCreationDomainService"/> class.
        /// </summary>
        /// <param name="unitOfWork">The unit of work.</param>
        /// <param name="overheadCostScheduleRepository">The overhead cost schedule repository.</param>
        /// <param name="costScheduleItemReInsertDomainService">The cost schedule item re insert domain service.</param>
        /// <param name="costEstimateCreationDomainService">The cost estimate creation domain service.</param>
        /// <param name="resourceRepository">The resource repository.</param>
        /// <param name="matrixRepository">The matrix repository.</param>
        /// <param name="formulaTransformer">The formula transformer.</param>
        /// <param name="formulaFactory">The formula factory.</param>
        /// <param name="costScheduleQuantityCalculatorDomainService">The cost schedule quantity calculator domain service.</param>
        /// <param name="effectiveParentQueryDomainService">The effective parent query domain service.</param>
        /// <param name="projectRepository">The project repository.</param>
        /// <param name="undoableOperationManager">The undoable operation manager.</param>
        /// <param name="itemNotePasteDomainService">The item note paste domain service.</param>
        /// <param name="incomingCostScheduleItemParentIdEvaluator">The incoming cost schedule item parent id evaluator.</param>
        /// <param name="costEstimatesQueryDomainService">The cost estimates query domain service.</param>
        /// <param name="costEstimatesUpdateDomainService">The cost estimates update domain service.</param>
        public OverheadCostScheduleItemCreationDomainService(
            IUnitOfWork unitOfWork,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            ICostScheduleItemReInsertDomainService costScheduleItemReInsertDomainService,
            IOverheadCostEstimateCreationDomainService costEstimateCreationDomainService,
            IResourceScheduleRepository resourceRepository,
            IMatricesRepository matrixRepository,
            IFormulaTransformer<OverheadCostScheduleItemCalculationContext> formulaTransformer,
            IFormulaFactory<OverheadCostScheduleItemCalculationContext> formulaFactory,
            ICostScheduleQuantityCalculatorDomainService costScheduleQuantityCalculatorDomainService,
            IEffectiveParentQueryDomainService effectiveParentQueryDomainService,
            IProjectRepository projectRepository,
            IUndoableOperationManager undoableOperationManager,
            IItemNotePasteDomainService itemNotePasteDomainService,
            IIncomingCostScheduleItemParentIdEvaluator incomingCostScheduleItemParentIdEvaluator,
            IOverheadCostEstimatesQueryDomainService costEstimatesQueryDomainService, 
            IOverheadCostEstimatesUpdateDomainService costEstimatesUpdateDomainService) :
            base(unitOfWork, costScheduleItemReInsertDomainService, formulaFactory, matrixRepository, projectRepository, resourceRepository)
        {
            // Several of these dependencies also go to the base constructor; they are kept here
            // again because this class calls them itself.
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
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

        #region IOverheadCostScheduleItemCreationDomainService Members

        /// <summary>
        /// Adds a number of cost schedule overheadItems to the cost schedule
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="scopeReferenceId">The scope reference identifier.</param>
        /// <param name="numberToAdd">The number of cost schedule overheadItems to add.</param>
        /// <param name="defaultEstimateMode"></param>
        /// <returns></returns>
        public AddOverheadScheduleItemsResponse AddOverheadCostScheduleItems(Guid projectId, Guid scopeReferenceId, int numberToAdd, CostEstimateCalculationMode defaultEstimateMode)
        {
            // Items are appended without a line number, so the schedule decides where they go; no
            // existing lines are shifted and no formulas are rewritten.
            var overheadItems = new List<IOverheadCostScheduleItem>();

            // A numberToAdd of zero or less skips the loop, yet both facts are still raised and an
            // empty id list is returned.
            for (var itemCounter = 0; itemCounter < numberToAdd; itemCounter++)
            {
                // Each call reloads the schedule, creates a fresh estimate with
                // EstimateRepresents.Total and rereads the user columns for that single item.
                var item = AddOverheadCostScheduleItem(projectId, defaultEstimateMode);
                overheadItems.Add(item);
            }

            // scopeReferenceId is not used for the change itself; it is only passed on in this
            // fact.
            DomainFacts.Raise(new OverheadCostScheduleItemsAdded(projectId, overheadItems, scopeReferenceId));
            DomainFacts.Raise(new OverheadCostScheduleCountChanged(projectId, true));

            return new AddOverheadScheduleItemsResponse()
            {
                NewItemIds = overheadItems.Select(i => i.Id).ToList(),
            };
        }

        /// <summary>
        /// Adds a number of blank cost schedule overheadItems to the cost schedule.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="clientId">Id of the requesting client.</param>
        /// <param name="numberToInsert">The number of blank cost schedule overheadItems to insert.</param>
        /// <param name="insertAtLineNumber">The line number at which to insert the cost schedule overheadItems.</param>
        /// <param name="defaultEstimateMode"></param>
        /// <returns></returns>
        public InsertBlankOverheadScheduleItemsResponse InsertOverheadCostScheduleItems(Guid projectId, int clientId, int numberToInsert, int insertAtLineNumber, CostEstimateCalculationMode defaultEstimateMode)
        {
            // Order matters here: clamp the target line, read the parent at that line, shift the
            // existing lines, then add the new items into the gap.
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // Read once and given to every new item, so each starts with an empty string for every
            // schedule user column.
            var columnIdsFromDb = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns.Select(c => c.Id).ToHashSet();

            var itemsInserted = new List<IOverheadCostScheduleItem>();
            var itemsUpdated = new List<IOverheadCostScheduleItem>();

            // The requested line may lie outside the schedule; ResolveValidTargetLineNumber turns
            // it into a usable target before anything else reads it.
            insertAtLineNumber = schedule.ItemsById.Values.ResolveValidTargetLineNumber(insertAtLineNumber);

            // The parent is read before the shift, while the item that currently holds the target
            // line is still there, so the new items share the parent of that line.
            var parentId = schedule.ItemsById.Values.GetInsertLineParentId(insertAtLineNumber);
            IncrementLineNumbersAndFormulas(projectId, numberToInsert, insertAtLineNumber, schedule, itemsUpdated);
            InsertNewItems(projectId, numberToInsert, insertAtLineNumber, schedule, itemsInserted, parentId, defaultEstimateMode, columnIdsFromDb);

            // itemsUpdated holds both the shifted items and the items whose formulas were
            // rewritten, each once.
            DomainFacts.Raise(new OverheadCostScheduleItemsInserted(projectId, itemsInserted));
            DomainFacts.Raise(new OverheadCostScheduleItemsUpdated(projectId, itemsUpdated));
            DomainFacts.Raise(new OverheadCostScheduleCountChanged(projectId, true));

            return new InsertBlankOverheadScheduleItemsResponse()
            {
                NewItemIds = itemsInserted.Select(i => i.Id).ToList(),
            };
        }

        /// <summary>
        /// Pastes the cost schedule overheadItems.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="clientId">Id of the requesting client.</param>
        /// <param name="targetItemId"></param>
        /// <param name="request"></param>
        /// <returns></returns>
        /// <exception cref="OverheadCostScheduleItemNotFoundException"></exception>
        public OverheadCostScheduleItemPasteResponse PasteOverheadCostScheduleItemsUsingTargetItemId(Guid projectId, int clientId, Guid targetItemId, OverheadCostSchedulePasteRequest request, bool pasteAsAdd = false)
        {
            // Resolves a target item to its line and then runs the normal paste at that line.
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            // An unknown target id throws before any item is shifted or added.
            if (!schedule.ItemsById.TryGetValue(targetItemId, out var targetItem))
            {
                throw new OverheadCostScheduleItemNotFoundException(targetItemId);
            }

            // The request object is changed in place, so a caller that reuses it sees the target's
            // line number afterwards.
            var insertAtLineNumber = targetItem.LineNumber;

            request.LineNumber = insertAtLineNumber;
            // The inner call loads the schedule for write again through the same UnitOfWork.
            var result = PasteOverheadCostScheduleItems(projectId, clientId, request, pasteAsAdd);
            // Records the inserted items as an undo step on the current undoable operation;
            // calling PasteOverheadCostScheduleItems directly does not add this step.
            UnitOfWork.UndoableOperation.Include<UndoItemInsertsStep>(step =>
            {
                step.ProjectId = projectId;
                step.InsertedItems = result.InsertedItems.ToArray();
            });

            return result;
        }

        /// <summary>
        ///     Pastes overhead cost schedule items.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="clientId">Id of the requesting client.</param>
        /// <param name="request">Overhead cost schedule item paste request.</param>
        /// <param name="pasteAsAdd">Parameter passed to add items to the gantt</param>
        /// <returns></returns>
        public OverheadCostScheduleItemPasteResponse PasteOverheadCostScheduleItems(Guid projectId, int clientId, OverheadCostSchedulePasteRequest request,  bool pasteAsAdd = false)
        {
            // Deferred query: Count() below enumerates it only to get the number of lines to
            // shift.
            var costScheduleItems = request.CostScheduleItems.OrderBy(i => i.LineNumber);
            var pastedItems = new List<IOverheadCostScheduleItem>();
            var changedCostScheduleItems = new List<IOverheadCostScheduleItem>();
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // The parent is taken from the request's own line, before the pasteAsAdd adjustment
            // and before the shift.
            var parentId = schedule.ItemsById.Values.GetInsertLineParentId(request.LineNumber);
            var lineNumberToSet = pasteAsAdd == true ? request.LineNumber + 1 : request.LineNumber;
            var updatedInsertLineNumber = schedule.ItemsById.Values.ResolveValidTargetLineNumber(lineNumberToSet);

            // Opens a gap as large as the number of clipboard items at the clamped start line.
            IncrementLineNumbersAndFormulas(projectId, costScheduleItems.Count(), updatedInsertLineNumber, schedule,
                changedCostScheduleItems);

            var columnIdsFromDb = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns.Select(c => c.Id).ToHashSet();
            // Must run before the loop, because UpdatePasteFields copies LinkedItemNoteIds from
            // the request after they have been remapped here.
            UpdateItemNoteLinks(projectId, request);
            // This mapping goes to PasteEstimate for the cost estimate lines; SetFormula builds
            // its own mapping for the item formula from the same two lists.
            var changedDefines = CostEstimateLineHelper.GetChangedDefines(request.NewGlobalDefines, request.NewTakeOffSets);

            // Maps pasted source ids to new ids so the evaluator can point later clipboard
            // children at the new copies of their parents.
            var pastedIdToNewItemIds = new Dictionary<Guid, Guid>();
            foreach (var csi in request.CostScheduleItems.OrderBy(csi => csi.LineNumber))
            {
                // Uses the pasted estimate's mode and EstimateRepresents; a clipboard item without
                // an estimate gets Quantity mode and 0.
                var itemCostEstimate = _costEstimateCreationDomainService.CreateCostEstimate(projectId,
                    csi.CostEstimate?.Mode ?? CostEstimateCalculationMode.Quantity, csi.CostEstimate?.EstimateRepresents ?? 0);

                // updatedInsertLineNumber is the next free slot in the gap; it is advanced further
                // down in the loop.
                var item = schedule.AddItem(updatedInsertLineNumber, itemCostEstimate.Id);

                var codeSetContext = request.CodeSetsPasteContext;

                // An entry is added only when the context and its lookup both exist and the pasted
                // id is not yet in it; with either missing the null result is not equal to false,
                // so nothing is added.
                if(codeSetContext?.OverheadItemIdLookups?.ContainsKey(csi.Id) == false)
                {
                    request.CodeSetsPasteContext.OverheadItemIdLookups.Add(csi.Id, new ItemIdLookupsContext
                    {
                        PastedId = csi.Id,
                        NewItemId = item.Id
                    });
                }

                // Done before UpdatePasteFields, which copies only those pasted column values
                // whose key the item already holds.
                SetDefaultUserColumns(item, columnIdsFromDb);

                // A child insert takes as its parent the item holding request.LineNumber in the
                // schedule as it is now, after the shift and after any items already added in this
                // loop.
                var updatedParentId = csi.InsertAsChildItem
                    ? schedule.ItemsById.Values.GetLineIdByLineNumber(request.LineNumber)
                    : _incomingCostScheduleItemParentIdEvaluator.EvaluateParentId(pastedIdToNewItemIds, parentId, csi.ParentId);

                // When the evaluated parent is the insertion-point parent, the map is emptied, so
                // later items can only be matched to parents pasted from this item on.
                if (updatedParentId == parentId)
                {
                    pastedIdToNewItemIds.Clear();
                }

                // Computed from the final parent against the current items, which include those
                // already pasted.
                var effectiveParentId = _effectiveParentQueryDomainService.GetId(updatedParentId, schedule.ItemsById);
                // The estimate is fetched again by the item's own estimate id to get the updatable
                // form that PasteEstimate fills.
                var costEstimate = _costEstimatesQueryDomainService.GetCostEstimate(projectId, item.CostEstimateId);
                // Advanced here for the next item; this item already holds its line, so SetFormula
                // below still uses item.LineNumber.
                updatedInsertLineNumber++;

                // request is passed as well, for its resource lookup, new defines and take-off
                // sets, and code-set context.
                UpdatePasteFields(projectId, item, costEstimate, csi, request, updatedParentId, effectiveParentId, changedDefines);
                pastedItems.Add(item);
                // Added after the parent is resolved, so an item never matches itself; a pasted id
                // seen twice without a clear in between makes Dictionary.Add throw.
                pastedIdToNewItemIds.Add(csi.Id, item.Id);
            }

            // When the copied items came from a direct schedule, their code-set allocations are
            // turned into overhead allocations before the context goes back in the response.
            if (request.IsSourceItemsDirect)
            {
                ModifyDirectAllocationsAsOverhead(request.CodeSetsPasteContext);
            }

            // The returned context includes the item id lookups added in the loop above.
            var pasteResult = new OverheadCostScheduleItemPasteResponse(pastedItems.Select(i => i.Id).ToList(), null, request.CodeSetsPasteContext, UnitOfWork.UndoableOperation.Id);

            DomainFacts.Raise(new OverheadCostScheduleItemsInserted(projectId, pastedItems));
            DomainFacts.Raise(new OverheadCostScheduleItemsUpdated(projectId, changedCostScheduleItems));
            DomainFacts.Raise(new OverheadCostScheduleCountChanged(projectId, true));
            return pasteResult;
        }

        /// <summary>
        /// Rewrites the clipboard code sets in place; nothing in the schedule changes here.
        /// </summary>
        private void ModifyDirectAllocationsAsOverhead(CodeSetsPasteContext requestCodeSetsPasteContext)
        {
            // Returns when the context is null, its CodeSets is null or CodeSets is empty: the
            // first two make the chain null, and null != false is true.
            if (requestCodeSetsPasteContext?.CodeSets?.None() != false)
            {
                return;
            }

            foreach (var codeSetPasteRequest in requestCodeSetsPasteContext.CodeSets)
            {
                foreach (var itemClipboardModel in codeSetPasteRequest.CodeSet.Items)
                {
                    // Each direct allocation becomes an overhead allocation with the same code,
                    // schedule item id and percent, typed CommonCost; any overhead list already
                    // present is replaced.
                    itemClipboardModel.OverheadCostItemAllocations = itemClipboardModel.DirectCostItemAllocations.Select(c => new OverheadCostItemCodeAllocationClipboardModel()
                    {
                        CodeId = c.CodeId,
                        CostScheduleItemId = c.CostScheduleItemId,
                        Percent = c.Percent,
                        Type = CodeAllocationType.CommonCost,
                    }).ToList();
                    // Same conversion for estimate line allocations, which also keep their
                    // CostEstimateLineId.
                    itemClipboardModel.OverheadCostEstimateLineAllocations = itemClipboardModel.DirectCostEstimateLineAllocations.Select(c => new OverheadCostEstimateLineCodeAllocationClipboardModel()
                    {
                        CodeId = c.CodeId,
                        CostScheduleItemId = c.CostScheduleItemId,
                        CostEstimateLineId = c.CostEstimateLineId,
                        Percent = c.Percent,
                        Type = CodeAllocationType.CommonCost,
                    }).ToList();
                    // Cleared after copying, so each allocation exists only in its overhead form.
                    itemClipboardModel.DirectCostItemAllocations.Clear();
                    itemClipboardModel.DirectCostEstimateLineAllocations.Clear();
                }
            }
        }

        /// <summary>
        /// Rewrites note ids inside the request; the schedule itself is not touched.
        /// </summary>
        private void UpdateItemNoteLinks(Guid projectId, OverheadCostSchedulePasteRequest request)
        {
            // The result maps pasted note ids to the ids used in the target project; when it is
            // empty every link is kept as pasted.
            var replacedItemNoteIds = _itemNotePasteDomainService.MapNoteIdsToProject(projectId, request.ItemNotes);
            if (replacedItemNoteIds.None())
            {
                return;
            }

            foreach (var incomingItem in request.CostScheduleItems)
            {
                // Items with a null or empty link list are skipped.
                if (!incomingItem.LinkedItemNoteIds.IsNullOrEmpty())
                {
                    // Items whose links all keep their ids are left unchanged.
                    if (incomingItem.LinkedItemNoteIds.None(id => replacedItemNoteIds.ContainsKey(id)))
                    {
                        continue;
                    }

                    // Replaces mapped ids and keeps the rest in order; with links [A, B] and A
                    // mapped to C the result is [C, B].
                    var updatedIds = incomingItem.LinkedItemNoteIds.Select(linkedItemNoteId => !replacedItemNoteIds.TryGetValue(linkedItemNoteId, out var replacedNoteId) ? linkedItemNoteId : replacedNoteId).ToList();
                    incomingItem.LinkedItemNoteIds = updatedIds;
                }
            }
        }

        /// <summary>
        ///     Pastes overhead cost schedule items.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="clientId">Id of the requesting client.</param>
        /// <param name="requests">Request details</param>
        /// <param name="defaultEstimateMode"></param>
        /// <returns></returns>
        public OverheadCostScheduleSpecialPasteResponse SpecialPasteOverheadCostScheduleItems(Guid projectId,
            int clientId,
            List<OverheadCostScheduleItemSpecialPasteRequestDto> requests,
            CostEstimateCalculationMode defaultEstimateMode)
        {
            // The sorted copy only supplies the first line and the count; the loop below walks
            // requests in the order given. An empty list makes ElementAt(0) throw before any item
            // is shifted or added.
            var orderedItems = requests.OrderBy(i => i.LineNumber).ToArray();
            var pastedItems = new List<IOverheadCostScheduleItem>();
            var changedCostScheduleItems = new List<IOverheadCostScheduleItem>();
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Parent and effective parent are computed once from this clamped line and shared by
            // every pasted item.
            var insertAtLineNumber = schedule.ItemsById.Values.ResolveValidTargetLineNumber(orderedItems.ElementAt(0).LineNumber);
            var parentId = schedule.ItemsById.Values.GetInsertLineParentId(insertAtLineNumber);
            var effectiveParentId = _effectiveParentQueryDomainService.GetId(parentId, schedule.ItemsById);

            if (schedule.ItemsById.Values.Any() && schedule.ItemsById.Values.All(i => i.LineNumber != orderedItems.ElementAt(0).LineNumber))
            {
                insertAtLineNumber = schedule.ItemsById.Values.Max(i => i.LineNumber) + 1;
            }

            // Shifts by the number of requests, which matches the number of items added below.
            IncrementLineNumbersAndFormulas(projectId, orderedItems.Length, insertAtLineNumber, schedule, changedCostScheduleItems);

            var columnIdsFromDb = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns.Select(c => c.Id).ToHashSet();
            // Built once; special paste names resources by text and looks them up here.
            var projectResourceIdsByName = _resourceRepository.GetForRead(projectId).GetResourceIdsByName();
            // Collects a message for each resource name that is not found instead of failing the
            // paste.
            var ignoredDataMessages = new List<string>();

            foreach (var incoming in requests)
            {
                // Unlike a normal paste, the mode comes from defaultEstimateMode and only
                // EstimateRepresents is taken from the clipboard.
                var costEstimate = _costEstimateCreationDomainService.CreateCostEstimate(projectId,
                    defaultEstimateMode, incoming.CostScheduleItem.EstimateRepresents);
                var item = schedule.AddItem(insertAtLineNumber, costEstimate.Id);
                // Lines are handed out one after another in request order, starting at the
                // computed insertion line.
                insertAtLineNumber++;

                SetDefaultUserColumns(item, columnIdsFromDb);
                // Runs after the blank user columns are set, so flagged pasted column values
                // overwrite them.
                UpdateSpecialPasteFields(projectId, item, incoming.CostScheduleItem, parentId, effectiveParentId, projectResourceIdsByName, ignoredDataMessages, costEstimate);

                pastedItems.Add(item);
            }

            // ignoredDataMessages goes back to the caller so it can report which names were
            // ignored.
            var pasteResult = new OverheadCostScheduleSpecialPasteResponse(pastedItems.Select(i => i.Id).ToList(), ignoredDataMessages.ToList(), UnitOfWork.UndoableOperation.Id);

            DomainFacts.Raise(new OverheadCostScheduleItemsInserted(projectId, pastedItems.ToArray()));
            DomainFacts.Raise(new OverheadCostScheduleItemsUpdated(projectId, changedCostScheduleItems.ToArray()));
            DomainFacts.Raise(new OverheadCostScheduleCountChanged(projectId, true));
            return pasteResult;
        }

        /// <summary>
        /// Reinserts overhead cost schedule items into the cost schedule.
        /// </summary>
        /// <param name="projectId">The project identifier.</param>
        /// <param name="requests">reinsertions that are made by the api client</param>
        /// <param name="formulaReinsertModels"></param>
        /// <returns></returns>
        public ReInsertOverheadCostScheduleItemsResponse ReInsert(Guid projectId, List<OverheadCostScheduleItemReInsertModel> requests, List<FormulaReinsertModel> formulaReinsertModels, Guid? undoableOperationId)
        {
            // Loaded before the check so formulas can be read from the current items.
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            //check if in correct status
            var check = new CanOverheadItemsBeReInsertedCheck(projectId, requests);
            // The check fills CheckResults; any result stops the reinsert before anything is
            // changed.
            DomainChecks.Check(check);
            
            if (check.CheckResults.Any())
            {
                return new ReInsertOverheadCostScheduleItemsResponse()
                {
                    ReasonsWhyDeleteWasRejected = check.CheckResults
                };
            }

            // Collected from the schedule before any chunk is reinserted, and applied only after
            // all chunks are in.
            var formulasToChange = CalculateFormulasToRestore(formulaReinsertModels, schedule.ItemsById);
            //all changes that will be within this reinsert
            var allChanges = new OverheadCostScheduleChanges();

            //sort all the things
            var costScheduleItemReInsertModels = requests.OrderBy(i => i.LineNumber).ToArray();

            //create simple counters for foreach loop
            var lastLineNumber = 0;
            // counter is the index in the sorted array of the first request in the current chunk;
            // numberOfItemsCurrentlyInChunk is the chunk's length.
            var counter = 0;
            // Chunks are runs of consecutive line numbers.
            var numberOfItemsCurrentlyInChunk = 0;

            foreach (var requestToBeReinserted in costScheduleItemReInsertModels)
            {
                //check if there is a gap or not.
                if (requestToBeReinserted.LineNumber != lastLineNumber + 1)
                {
                    //list is not continues in lines. 

                    //process current buffer
                    InsertItems(projectId, schedule, costScheduleItemReInsertModels.Skip(counter).Take(numberOfItemsCurrentlyInChunk).ToArray(), lastLineNumber, allChanges);

                    //reset counters
                    counter += numberOfItemsCurrentlyInChunk;
                    // The next chunk starts right after the one just flushed.
                    numberOfItemsCurrentlyInChunk = 0;
                }

                //increase values
                numberOfItemsCurrentlyInChunk++;
                // Remembers the line of the chunk's last item; InsertItems works out the chunk's
                // first line from it.
                lastLineNumber = requestToBeReinserted.LineNumber;
            }

            //process left over buffer
            InsertItems(projectId, schedule, costScheduleItemReInsertModels.Skip(counter).Take(numberOfItemsCurrentlyInChunk).ToArray(), lastLineNumber, allChanges);

            // Runs after every chunk is in place, so the restored formulas refer to the final line
            // layout.
            RestoreFormulasThatChanged(projectId, formulasToChange);

            //raise all events!
            DomainFacts.Raise(new OverheadCostScheduleItemsInserted(projectId, allChanges.Inserted));
            // allChanges collects inserted and updated items from every chunk, merged in
            // InsertItems.
            DomainFacts.Raise(new OverheadCostScheduleItemsUpdated(projectId, allChanges.Updated));
            DomainFacts.Raise(new OverheadCostScheduleCountChanged(projectId, true));

            // The given operation is undone only after the reinsert is done and its facts are
            // raised.
            if(undoableOperationId.HasValue)
            {
                // Runs through the undoable operation manager, not through this service.
                _undoableOperationManager.Undo(undoableOperationId.Value);
            }

            // A successful reinsert leaves ReasonsWhyDeleteWasRejected unset.
            var response = new ReInsertOverheadCostScheduleItemsResponse()
            {
                InsertedIds = allChanges.Inserted.Select(i => i.Id).ToList()
            };
            // Warnings from every merged chunk are returned as error messages, without failing the
            // call.
            response.ErrorMessages = allChanges.Warnings.ToList();
            return response;
        }
        #endregion

        #region Private Methods
        #region Insert blank item

        /// <summary>
        /// Appends a single blank item; used only by AddOverheadCostScheduleItems, once per item.
        /// </summary>
        private IOverheadCostScheduleItem AddOverheadCostScheduleItem(Guid projectId, CostEstimateCalculationMode defaultEstimateMode)
        {
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);
            // Blank items always get an estimate representing the total, in the caller's default
            // mode.
            var overheadItemCostEstimate = _costEstimateCreationDomainService.CreateCostEstimate(projectId, defaultEstimateMode, EstimateRepresents.Total);
            var overheadItem = schedule.AddItem(overheadItemCostEstimate.Id);
            var columnIdsFromDb = _projectRepository.GetForRead(projectId).ProjectUserColumns.ScheduleUserColumns.Select(c => c.Id).ToHashSet();
            SetDefaultUserColumns(overheadItem, columnIdsFromDb);

            return overheadItem;
        }

        /// <summary>
        /// Every given column is set to an empty string on the item, overwriting any value it
        /// already has.
        /// </summary>
        private void SetDefaultUserColumns(IOverheadCostScheduleItem item, HashSet<Guid> userColumnIds)
        {
            userColumnIds.ForEach(cId => item.UserColumnValues[cId] = string.Empty);
        }

        #endregion Insert blank item

        #region Paste

        /// <summary>
        /// When the pasted id passes IsNotNullOrEmpty and the paste request's lookup has an entry
        /// for it, the mapped id is returned; otherwise the pasted id is returned as is.
        /// </summary>
        private Guid? GetResourceId(OverheadCostScheduleItemClipboardModel request, OverheadCostSchedulePasteRequest pasteRequest)
        {
            var pastedItem = request.ResourceId;
            if (pastedItem.IsNotNullOrEmpty() && !pasteRequest.ResourceIdUpdateLookup.IsNullOrEmpty() && pasteRequest.ResourceIdUpdateLookup.TryGetValue(pastedItem.Value, out var updatedResourceId))
            {
                pastedItem = updatedResourceId;
            }

            return pastedItem;
        }

        /// <summary>
        /// Copies every clipboard field onto the new item; quantity is set before the formula, so a
        /// formula set by SetFormula is applied after the pasted quantity.
        /// </summary>
        private void UpdatePasteFields(Guid projectId, IOverheadCostScheduleItem item, IUpdatableCostEstimate itemCostEstimate, OverheadCostScheduleItemClipboardModel request,
            OverheadCostSchedulePasteRequest pasteRequest, Guid parentId, Guid effectiveParentId, IReadOnlyDictionary<string, string> changedDefineMappings)
        {
            item.SetItemNumber(projectId, request.ItemNumber);
            item.SetDescription(projectId, request.Description);
            item.SetExcludedFromProject(projectId, request.ExcludedFromProject);
            item.SetQuantity(projectId, request.Quantity, false, out _);
            item.SetEstimatedQuantity(projectId, request.EstimatedQuantity);
            item.SetResource(projectId, GetResourceId(request, pasteRequest));
            item.SetItemType(projectId, request.ItemType);
            item.SetUnit(projectId, request.Unit);
            item.SetParentId(projectId, parentId);
            item.SetEffectiveParentId(projectId, effectiveParentId);
            // The formula is rewritten for the new line and the renamed defines before it is
            // evaluated and stored.
            SetFormula(projectId, item, request, pasteRequest.NewGlobalDefines, pasteRequest.NewTakeOffSets);

            // Each anticipated value is set only when present; when both are present the rate is
            // set last.
            if (request.AnticipatedTotal.HasValue)
            {
                item.SetAnticipatedValue(projectId, request.AnticipatedTotal, AnticipatedValueType.AnticipatedTotal);
            }

            if (request.AnticipatedRate.HasValue)
            {
                item.SetAnticipatedValue(projectId, request.AnticipatedRate, AnticipatedValueType.AnticipatedRate);
            }

            item.SetItemState(projectId, request.ItemState);
            item.SetHighlight(projectId, request.Highlight.GetColor());
            item.SetUnderline(projectId, request.Underline);
            item.SetItalics(projectId, request.Italics);
            item.SetBold(projectId, request.Bold);
            item.SetDuration(projectId, request.Duration);
            item.SetDurationType(projectId, request.DurationType);

            // Only columns the item already holds, which are the target project's user columns,
            // are copied; values for any other column are dropped.
            foreach (var column in request.UserColumnValues.Where(kvp => item.UserColumnValues.Keys.Contains(kvp.Key)))
            {
                item.SetUserColumnValue(projectId, column.Key, column.Value);
            }

            // These ids were already remapped to the target project by UpdateItemNoteLinks.
            foreach (var linkedItemNoteId in request.LinkedItemNoteIds)
            {
                item.AddItemNoteLink(projectId, linkedItemNoteId);
            }

            // Resources and matrices are read again for every pasted item.
            var resources = _resourceRepository.GetForRead(projectId).ItemsById.Values;
            var matrix = _matrixRepository.GetForRead(projectId);
            // The estimate is pasted only when the clipboard item carries one; the code-set lookup
            // for this pasted id is passed, or null when there is none.
            if (request.CostEstimate != null)
            {
                _costEstimatesUpdateDomainService.PasteEstimate(projectId, request.CostEstimate, request.CostEstimate.Mode, itemCostEstimate, 
                    resources, matrix, pasteRequest.ResourceIdUpdateLookup, changedDefineMappings, pasteRequest.CodeSetsPasteContext?.OverheadItemIdLookups?.GetValueOrDefault(request.Id));
            }
        }

        /// <summary>
        /// Rewrites a pasted formula for its new line and for renamed defines, then stores it with
        /// its calculated value.
        /// </summary>
        private void SetFormula(Guid projectId, IOverheadCostScheduleItem item, OverheadCostScheduleItemClipboardModel request,
            IEnumerable<GlobalDefinePasteRequestDto> newGlobalDefines, IEnumerable<TakeOffSetPasteRequest> newTakeOffSets)
        {
            var changedDefineMappings = new Dictionary<string, string>();
            if (newGlobalDefines != null)
            {
                // Names are compared in upper case; a pasted "rate" resolved as "rate_1" maps
                // "RATE" to "RATE_1". Two entries that differ only in case make ToDictionary
                // throw.
                changedDefineMappings.AddRange(newGlobalDefines.ToDictionary(r => r.PastedName.ToUpperInvariant(), r => r.ResolvedName.ToUpperInvariant()));
            }

            if (newTakeOffSets != null)
            {
                changedDefineMappings.AddRange(newTakeOffSets.GetOldToNewMapping());
            }

            // A blank pasted formula leaves the item's formula untouched.
            if (string.IsNullOrWhiteSpace(request.Formula))
            {
                return;
            }
            // Line references are moved by the distance from the source line to the item's new
            // line.
            var formula = _formulaTransformer.TransformLineReferencesForPaste(request.Formula, item.LineNumber, request.LineNumber);
            // Define names are replaced after the line references are moved, on the already
            // shifted text.
            formula = _formulaTransformer.TransformDefineReferences(formula, changedDefineMappings);

            // The value is computed for the target project, whose defines may differ from the
            // source.
            var result = _costScheduleQuantityCalculatorDomainService.Calculate(projectId, formula);

            item.SetQuantityAffectingFormula(projectId, formula, result, out _);
        }
        #endregion

        #region SpecialPaste
        /// <summary>
        /// Only fields whose flag is set in request.Fields are applied, but parent and effective
        /// parent are always set at the end.
        /// </summary>
        private void UpdateSpecialPasteFields(Guid projectId, IOverheadCostScheduleItem item, OverheadCostScheduleItemSpecialPasteClipboardModel request, Guid parentId, Guid effectiveParentId,
            IDictionary<string, Guid> projectResourceIdsByName, List<string> ignoredDataMessages, IUpdatableCostEstimate costEstimate)
        {
            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.ItemNumber))
            {
                item.SetItemNumber(projectId, request.ItemNumber);
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.Description))
            {
                item.SetDescription(projectId, request.Description);
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.ExcludedFromProject))
            {
                item.SetExcludedFromProject(projectId, request.ExcludedFromProject);
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.Formula))
            {
                // Parsed first to learn whether it is a summation formula; the three branches then
                // store an empty formula, a summary formula, or a formula with its calculated
                // value.
                var formula = _formulaFactory.Create(request.Formula, false);

                if (request.Formula.IsNullOrWhiteSpace())
                {
                    item.SetEmptyFormula(projectId, out _);
                }
                else if (formula.IsSummationFormula && formula.Text.IsNotNullOrWhiteSpace())
                {
                    item.SetSummaryFormula(projectId, request.Formula, out _);
                }
                else
                {
                    var result = _costScheduleQuantityCalculatorDomainService.Calculate(projectId, request.Formula);

                    item.SetQuantityAffectingFormula(projectId, request.Formula, result, out _);
                }
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.Quantity))
            {
                item.SetQuantity(projectId, request.Quantity, false, out _);
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.EstimatedQuantity))
            {
                item.SetEstimatedQuantity(projectId, request.EstimatedQuantity);
            }

            // If either anticipated flag is set, the rate is used when its flag is set and a rate
            // is present; in every other case the total is set with whatever AnticipatedTotal
            // holds.
            if ((request.Fields & (OverheadCostScheduleItemFields.AnticipatedRate | OverheadCostScheduleItemFields.AnticipatedTotal)) != 0)
            {
                if (request.Fields.HasFlag(OverheadCostScheduleItemFields.AnticipatedRate) && request.AnticipatedRate.IsNotNull())
                {
                    item.SetAnticipatedValue(projectId, request.AnticipatedRate, AnticipatedValueType.AnticipatedRate);
                }
                else
                {
                    item.SetAnticipatedValue(projectId, request.AnticipatedTotal, AnticipatedValueType.AnticipatedTotal);
                }
            }

            // A blank name is ignored silently; a name not found among the project resources
            // leaves the item without a resource and adds a message with the item's line.
            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.ResourceName) && request.ResourceName.IsNotNullOrWhiteSpace())
            {
                if (projectResourceIdsByName.TryGetValue(request.ResourceName, out var resourceId))
                {
                    item.SetResource(projectId, resourceId);
                }
                else
                {
                    ignoredDataMessages.Add(string.Format(Resources.SpecialPasteInvalidResourceFormattedMessage, request.ResourceName, item.LineNumber));
                }
            }

            // Same lookup, but the resource is applied through the item's cost estimate instead of
            // as the item resource.
            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.ResourceNameAsCostEstimate) && request.ResourceNameAsCostEstimate.IsNotNullOrWhiteSpace())
            {
                if (projectResourceIdsByName.TryGetValue(request.ResourceNameAsCostEstimate, out var resourceId))
                {
                    item.SetResourceAsCostEstimate(projectId, resourceId, costEstimate);
                }
                else
                {
                    ignoredDataMessages.Add(string.Format(Resources.SpecialPasteInvalidResourceFormattedMessage, request.ResourceNameAsCostEstimate, item.LineNumber));
                }
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.ItemType))
            {
                item.SetItemType(projectId, request.ItemType);
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.Unit))
            {
                item.SetUnit(projectId, request.Unit);
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.ItemState))
            {
                item.SetItemState(projectId, request.ItemState);
            }

            // Unlike a normal paste, values are set for every pasted column key without checking
            // the item's columns.
            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.UserColumnValue))
            {
                request.UserColumnValues.ForEach(changeRequest => item.SetUserColumnValue(projectId, changeRequest.Key, changeRequest.Value));
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.Duration))
            {
                item.SetDuration(projectId, request.Duration);
            }

            if (request.Fields.HasFlag(OverheadCostScheduleItemFields.DurationType))
            {
                item.SetDurationType(projectId, request.DurationType);
            }

            // Applied whatever the flags are, so every pasted item ends up under the parent of the
            // insertion point.
            item.SetParentId(projectId, parentId);
            item.SetEffectiveParentId(projectId, effectiveParentId);
        }
        #endregion

        #region Re-Insert

        /// <summary>
        /// Adds the blank items on consecutive lines from insertAtLineNumber, which the caller must
        /// have freed first, all under the same parent.
        /// </summary>
        private void InsertNewItems(Guid projectId, int numberToInsert, int insertAtLineNumber, OverheadCostSchedule schedule,
            IList<IOverheadCostScheduleItem> itemsInserted, Guid parentId, CostEstimateCalculationMode defaultEstimateMode, HashSet<Guid> userColumnIds)
        {
            for (var itemCounter = 0; itemCounter < numberToInsert; itemCounter++)
            {
                var lineNumber = insertAtLineNumber + itemCounter;
                var newItemCostEstimate = _costEstimateCreationDomainService.CreateCostEstimate(projectId, defaultEstimateMode, EstimateRepresents.Total);
                var newItem = schedule.AddItem(lineNumber, newItemCostEstimate.Id);

                newItem.SetParentId(projectId, parentId);
                // The effective parent is recomputed for each item against the schedule as it
                // grows.
                newItem.SetEffectiveParentId(projectId, _effectiveParentQueryDomainService.GetId(parentId, schedule.ItemsById));
                SetDefaultUserColumns(newItem, userColumnIds);

                itemsInserted.Add((OverheadCostScheduleItem)newItem);
            }
        }

        /// <summary>
        /// Moves every item at or after the insertion line down by numberToInsert, then rewrites
        /// formulas that refer to moved lines, and reports each changed item once.
        /// </summary>
        private void IncrementLineNumbersAndFormulas(Guid projectId, int numberToInsert, int insertAtLineNumber,
            OverheadCostSchedule schedule, List<IOverheadCostScheduleItem> itemsUpdated)
        {
            //increase lines
            var itemsUpdatedSet = new Dictionary<Guid, IOverheadCostScheduleItem>();
            foreach (var item in schedule.ItemsById.Values.Where(i => i.LineNumber >= insertAtLineNumber))
            {
                item.SetLineNumber(projectId, item.LineNumber + numberToInsert);
                itemsUpdatedSet.Add(item.Id, item);
            }

            //update formulas of existing lines
            var check = new OverheadScheduleItemsRequiringFormulaTransposeCheck(projectId, insertAtLineNumber);
            // The check returns the ids of items whose formulas must be transposed for this
            // insertion line.
            DomainChecks.Check(check);

            if (check.LineIdsReferring.Any())
            {
                foreach (var item in schedule.ItemsById.Values.Where(i => check.LineIdsReferring.Contains(i.Id)))
                {
                    // Items without a formula are skipped.
                    if (string.IsNullOrWhiteSpace(item.Formula))
                    {
                        continue;
                    }

                    // Unchanged formulas are skipped and not reported as updated.
                    string newFormula = _formulaTransformer.TransformLineReferencesForInsert(item.Formula, insertAtLineNumber, numberToInsert);
                    if (newFormula == item.Formula)
                    {
                        continue;
                    }

                    var formula = _formulaFactory.Create(newFormula, false);
                    item.SetFormula(projectId, formula);

                    // An item that was both moved and rewritten is reported only once.
                    if (!itemsUpdatedSet.ContainsKey(item.Id))
                    {
                        itemsUpdatedSet.Add(item.Id, item);
                    }
                }
            }

            // Appended to the caller's list, which then goes into the updated fact.
            itemsUpdated.AddRange(itemsUpdatedSet.Values);
        }

        /// <summary>
        /// Reinserts one chunk of consecutive lines; an empty chunk is skipped.
        /// </summary>
        private void InsertItems(Guid projectId, OverheadCostSchedule schedule, OverheadCostScheduleItemReInsertModel[] models, int lastLineNumber, OverheadCostScheduleChanges allChanges)
        {
            if (!models.Any())
            {
                return;
            }

            // The chunk's first line is lastLineNumber minus its length plus one; chunk [3, 4]
            // with lastLineNumber 4 starts at 3. A snapshot of the current items is passed.
            var changes = ReinsertScheduleItems(projectId, schedule, schedule.ItemsById.Values.ToArray(), models, lastLineNumber - models.Length + 1, _formulaTransformer);
            // Each chunk's changes are merged so a single set of facts can be raised after all
            // chunks.
            allChanges.Merge(changes);
        }
        #endregion

        /// <summary>
        /// Base class hook; builds formulas with the same factory and false flag as the rest of
        /// this class.
        /// </summary>
        protected override IFormulaInfo CreateFormula(string formula)
        {
            return _formulaFactory.Create(formula, false);
        }

        /// <summary>
        /// Base class hook; builds the item from its reinsert model through the reinsert domain
        /// service.
        /// </summary>
        protected override IOverheadCostScheduleItem ReinsertCostScheduleItem(Guid projectId, OverheadCostSchedule costSchedule, OverheadCostScheduleItemReInsertModel costScheduleItemToInsert)
        {
            return CostScheduleItemReInsertDomainService.FromReInsertModel(projectId, costSchedule, costScheduleItemToInsert);
        }
        #endregion
    }
}
