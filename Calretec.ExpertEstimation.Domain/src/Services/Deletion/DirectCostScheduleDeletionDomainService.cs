/*
 * Removes chosen direct cost schedule lines from a project's schedule and closes the gaps they
 * leave. RemoveItems adds each requested item's descendants and rejects any branch that holds a
 * quoted item. It deletes the rest and groups them into runs of consecutive line numbers. Each run
 * goes, in ascending order, to UpdateAffectedLines, which moves later lines up and rewrites
 * formula line references; an offset accounts for runs already closed. Domain facts are then
 * raised, and the response carries the undoable operation id, reinsert models and changed
 * formulas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities;
using Calretec.ExpertEstimation.Domain.Entities.DirectCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.DirectCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.Interfaces;
using Calretec.ExpertEstimation.ReInsert;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class DirectCostScheduleDeletionDomainService : DomainServiceThatWritesAggregates, IDirectCostScheduleDeletionDomainService
    {
        private readonly IDirectCostScheduleRepository _directCostScheduleRepository;
        private readonly ICostScheduleItemReInsertDomainService _costScheduleItemReInsertDomain;
        private readonly IFormulaFactory<DirectCostScheduleItemCalculationContext> _formulaFactory;
        private readonly IFormulaTransformer<DirectCostScheduleItemCalculationContext> _formulaTransformer;
        private readonly IChildScheduleItemFinder<IDirectCostScheduleItem> _childFinder;

        public DirectCostScheduleDeletionDomainService(
            IUnitOfWork unitOfWork,
            IDirectCostScheduleRepository directCostScheduleRepository,
            ICostScheduleItemReInsertDomainService costScheduleItemReInsertDomain,
            [NotNull] IFormulaFactory<DirectCostScheduleItemCalculationContext> formulaFactory,
            [NotNull] IFormulaTransformer<DirectCostScheduleItemCalculationContext> formulaTransformer,
            IChildScheduleItemFinder<IDirectCostScheduleItem> childFinder)
            : base(unitOfWork)
        {
            _directCostScheduleRepository = directCostScheduleRepository;
            _costScheduleItemReInsertDomain = costScheduleItemReInsertDomain;
            _formulaFactory = formulaFactory;
            _formulaTransformer = formulaTransformer;
            _childFinder = childFinder;
        }

        /// <summary>
        /// When nothing can be removed, it returns early with only the rejection reasons. Otherwise
        /// it changes the write-loaded schedule in place and reports the unit of work's undoable
        /// operation.
        /// </summary>
        public RemoveDirectScheduleItemsResponse RemoveItems(Guid projectId, Guid[] ids)
        {
            DirectCostSchedule schedule = _directCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var itemsToBeRemoved = new List<IDirectCostScheduleItem>();
            var reasonsWhyDeleteWasRejected = new List<string>();
            foreach (Guid id in ids)
            {
                // An id already queued as a descendant of an earlier id is skipped, so it adds no
                // duplicate and no second rejection.
                if (itemsToBeRemoved.Any(i => i.Id == id)) continue;

                IDirectCostScheduleItem item;
                if (schedule.ItemsById.TryGetValue(id, out item))
                {
                    List<IDirectCostScheduleItem> children = FindDecendentItems(id, schedule);

                    // A quoted item anywhere in the branch rejects the whole branch, so neither
                    // the item nor any of its descendants is removed.
                    if (children.Any(i => i.IsQuoted) || item.IsQuoted)
                    {
                        reasonsWhyDeleteWasRejected.Add("Line # {0} or one of its descendents was a quoted item and could not be removed.".FormatWith(item.LineNumber));
                    }
                    else
                    {
                        itemsToBeRemoved.Add(item);
                        // ToArray runs the filter against the list as it stands before these
                        // children are appended, dropping those already queued by an earlier id.
                        itemsToBeRemoved.AddRange(children.Where(i => itemsToBeRemoved.All(ir => ir.Id != i.Id)).ToArray());
                    }
                }
                else
                {
                    // This message is added once for each missing id, so the list can repeat it;
                    // the ids that are found are still processed.
                    reasonsWhyDeleteWasRejected.Add("One or more of the items could not be found to be removed.");
                }
            }

            if (!itemsToBeRemoved.Any())
            {
                return new RemoveDirectScheduleItemsResponse { ReasonsWhyDeleteWasRejected = reasonsWhyDeleteWasRejected.ToList() };
            }

            // The reinsert models are built in request order while the items are still in the
            // schedule, before any DeleteItem call.
            var reInsertModels = itemsToBeRemoved.Select(costScheduleItem => _costScheduleItemReInsertDomain.ToReInsertModel(projectId, costScheduleItem)).ToList();

            IDirectCostScheduleItem[] orderedItemsToBeRemoved = itemsToBeRemoved.OrderBy(i => i.LineNumber).ToArray();
            IDirectCostScheduleItem firstItemInOrderedItemsToBeRemoved = orderedItemsToBeRemoved.First();

            int lineNumberToBeDeleted = firstItemInOrderedItemsToBeRemoved.LineNumber;

            var lineNumbersWithItemCountToUpdate = new Dictionary<IDirectCostScheduleItem, int>
                                                   {
                                                       { firstItemInOrderedItemsToBeRemoved, 0 }
                                                   };

            foreach (IDirectCostScheduleItem item in orderedItemsToBeRemoved)
            {
                // A new run starts when the line differs from the expected next number; the
                // ReferenceEquals test keeps the very first item from starting a second run.
                if (!ReferenceEquals(item, firstItemInOrderedItemsToBeRemoved) && item.LineNumber != lineNumberToBeDeleted)
                {
                    firstItemInOrderedItemsToBeRemoved = item;
                    lineNumberToBeDeleted = firstItemInOrderedItemsToBeRemoved.LineNumber;

                    lineNumbersWithItemCountToUpdate[firstItemInOrderedItemsToBeRemoved] = 0;
                }

                schedule.DeleteItem(item);

                // Advances the expected next line number and counts the item into the current run.
                lineNumberToBeDeleted++;
                lineNumbersWithItemCountToUpdate[firstItemInOrderedItemsToBeRemoved]++;
            }

            var updatedItems = new HashSet<IDirectCostScheduleItem>();
            var updatedFormulas = new List<FormulaReinsertModel>();

            int accumulativeOffset = 0;
            lineNumbersWithItemCountToUpdate.ForEach(block => {
                // In order to keep the original line numbers and line number references,
                // we need to calculate correct offset because the block has been removed
                // before out the line number order enumeration.
                IReadOnlyCollection<DirectCostScheduleItem> updatedItem
                    = UpdateAffectedLines(projectId, schedule,
                                          block.Key.LineNumber /* As the root */ - accumulativeOffset,
                                          block.Value,
                                          out FormulaReinsertModel[] formulas);
                // The set keeps an item touched by several runs only once, while the formula list
                // keeps every change, so a formula rewritten by two runs appears twice.
                updatedItems.AddRange(updatedItem);
                updatedFormulas.AddRange(formulas);

                accumulativeOffset += block.Value;
            });

            DomainFacts.Raise(new DirectCostScheduleItemsRemoved(projectId, itemsToBeRemoved.ToArray()));
            // The flag tells listeners whether any item is left in the schedule.
            DomainFacts.Raise(new DirectCostScheduleCountChanged(projectId, schedule.ItemsById.Values.Any()));
            DomainFacts.Raise(new DirectCostScheduleItemsUpdated(projectId, updatedItems.ToArray()));

            return new RemoveDirectScheduleItemsResponse
                   {
                       UndoableOperationId = UnitOfWork.UndoableOperation.Id,
                       ReInsertModels = reInsertModels,
                       UpdatedFormulas = updatedFormulas,
                       ReasonsWhyDeleteWasRejected = reasonsWhyDeleteWasRejected.ToList()
                   };
        }

        private List<IDirectCostScheduleItem> FindDecendentItems(Guid id, DirectCostSchedule schedule)
        {
            var children = new List<IDirectCostScheduleItem>();
            // The finder fills the supplied list with the descendants of the given id, searching
            // all current items.
            _childFinder.FindAllDescendants(schedule.ItemsById.Values, id, children);

            return children;
        }

        /// <summary>
        /// Closes the gap left by one run of numberOfItem lines starting at fromLineNumber. It
        /// returns each remaining item whose line number or formula changed, and gives the formula
        /// changes through the out parameter.
        /// </summary>
        private IReadOnlyCollection<DirectCostScheduleItem> UpdateAffectedLines(
            Guid projectId,
            DirectCostSchedule schedule,
            int fromLineNumber,
            int numberOfItem,
            out FormulaReinsertModel[] formulas)
        {
            ICollection<IDirectCostScheduleItem> remainingItems = schedule.ItemsById.Values;
            var updatedItems = new List<DirectCostScheduleItem>();
            var updatedFormulas = new List<FormulaReinsertModel>();

            foreach (IDirectCostScheduleItem item in remainingItems)
            {
                var updatedItem = false;

                if (item.LineNumber >= fromLineNumber + numberOfItem)
                {
                    item.SetLineNumber(projectId, item.LineNumber - numberOfItem);

                    updatedItem = true;
                }

                // Every non-blank formula is checked, not only the moved lines, because any line
                // can refer to a line that moved or was removed.
                if (!string.IsNullOrWhiteSpace(item.Formula))
                {
                    string transformed = _formulaTransformer.TransformLineReferencesForDelete(item.Formula, fromLineNumber, numberOfItem);
                    if (transformed != item.Formula)
                    {
                        // Both the old and new text are kept, and the caller returns them as
                        // UpdatedFormulas.
                        updatedFormulas.Add(new FormulaReinsertModel()
                                            {
                                                LineId = item.Id,
                                                NewFormula = transformed,
                                                OriginalFormula = item.Formula,
                                            });
                        // The transformed text is parsed again through the factory, so the item
                        // stores a formula object and not only the new string.
                        IFormula<DirectCostScheduleItemCalculationContext> parsedFormula = _formulaFactory.Create(transformed);
                        item.SetFormula(projectId, parsedFormula);

                        updatedItem = true;
                    }
                }

                if (updatedItem)
                {
                    // The cast needs the item to be the concrete DirectCostScheduleItem; any other
                    // implementation makes it throw InvalidCastException.
                    updatedItems.Add((DirectCostScheduleItem) item);
                }
            }

            formulas = updatedFormulas.ToArray();
            return updatedItems;
        }
    }
}
