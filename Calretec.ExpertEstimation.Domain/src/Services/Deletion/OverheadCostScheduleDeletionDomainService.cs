/*
 * Removes overhead cost schedule lines for a project and keeps the remaining lines consistent.
 * RemoveItems expands each requested id to the item plus all of its descendants and refuses any
 * group that contains a quoted item. It then deletes the accepted items in ascending line order,
 * grouping them into runs of consecutive line numbers. Each run goes to UpdateAffectedLines, which
 * moves later lines up and rewrites formula line references through the formula transformer. The
 * response carries reinsert models for the removed items, the original and rewritten formulas, and
 * the unit of work's undoable operation id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.ExpressionLanguage;
using Calretec.ExpertEstimation.Domain.CalculationContexts;
using Calretec.ExpertEstimation.Domain.Entities.OverheadCostScheduleAggregate;
using Calretec.ExpertEstimation.Domain.Facts.OverheadCostSchedule;
using Calretec.ExpertEstimation.Domain.Interfaces;
using Calretec.ExpertEstimation.Domain.Repositories;
using Calretec.ExpertEstimation.Domain.Services.ReInsert;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.CostSchedule;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;
using EnumerableExtensions = Calretec.ExpertEstimation.Extensions.EnumerableExtensions;

namespace Calretec.ExpertEstimation.Domain.Services.Deletion
{
    public class OverheadCostScheduleDeletionDomainService : DomainServiceThatWritesAggregates, IOverheadCostScheduleDeletionDomainService
    {

        private readonly IOverheadCostScheduleRepository _overheadCostScheduleRepository;
        private readonly ICostScheduleItemReInsertDomainService _costScheduleItemReInsertDomain;
        private readonly IFormulaFactory<OverheadCostScheduleItemCalculationContext> _formulaFactory;
        private readonly IFormulaTransformer<OverheadCostScheduleItemCalculationContext> _formulaTransformer;
        private readonly IChildScheduleItemFinder<IOverheadCostScheduleItem> _childFinder;

        public OverheadCostScheduleDeletionDomainService(
            IUnitOfWork unitOfWork,
            IOverheadCostScheduleRepository overheadCostScheduleRepository,
            ICostScheduleItemReInsertDomainService costScheduleItemReInsertDomain,
            IFormulaFactory<OverheadCostScheduleItemCalculationContext> formulaFactory,
            IFormulaTransformer<OverheadCostScheduleItemCalculationContext> formulaTransformer,
            IChildScheduleItemFinder<IOverheadCostScheduleItem> childFinder
            ) : base(unitOfWork)
        {
            _overheadCostScheduleRepository = overheadCostScheduleRepository;
            _costScheduleItemReInsertDomain = costScheduleItemReInsertDomain;
            _formulaFactory = formulaFactory;
            _formulaTransformer = formulaTransformer;
            _childFinder = childFinder;
        }

        public RemoveOverheadScheduleItemsResponse RemoveItems(Guid projectId, Guid[] ids)
        {
            var schedule = _overheadCostScheduleRepository.GetForWrite(projectId, UnitOfWork);

            var itemsToBeRemoved = new List<IOverheadCostScheduleItem>();
            var reasonsWhyDeleteWasRejected = new List<string>();

            foreach (var id in ids)
            {
                // An id already queued is skipped, whether it repeats in ids or was added as a
                // descendant of an earlier id, so it is neither checked again nor added twice.
                if (itemsToBeRemoved.Any(i => i.Id == id))
                {
                    continue;
                }

                // An unknown id adds a rejection message, and the loop goes on with the remaining
                // ids.
                if (!schedule.ItemsById.TryGetValue(id, out var item))
                {
                    reasonsWhyDeleteWasRejected.Add($"One or more of the items could not be found to be removed.");
                    continue;
                }

                var descendantsOfItem = FindDecendentItems(id, schedule);

                // The quoted state of the whole subtree decides: one quoted descendant blocks the
                // item and all of its descendants, so a parent is never removed while its children
                // stay.
                if (descendantsOfItem.Any(i => i.IsQuoted) || item.IsQuoted)
                {
                    reasonsWhyDeleteWasRejected.Add($"Line # {item.LineNumber} or one of its descendents was a quoted item and could not be removed.");
                    continue;
                }

                itemsToBeRemoved.Add(item);
                // Descendants already queued through an overlapping earlier id are filtered out,
                // which keeps itemsToBeRemoved free of duplicates.
                itemsToBeRemoved.AddRange(descendantsOfItem
                    .Where(i => !itemsToBeRemoved.Any(ir => ir.Id == i.Id))
                    .ToArray());
            }

            // When nothing is accepted, the schedule is left untouched and no facts are raised.
            if (!itemsToBeRemoved.Any())
            {
                return new RemoveOverheadScheduleItemsResponse
                {
                    ReasonsWhyDeleteWasRejected = reasonsWhyDeleteWasRejected
                };
            }

            // Reinsert models are built before any DeleteItem call, while the items are still part
            // of the schedule.
            var reInsertModels = itemsToBeRemoved
                .Select(g => _costScheduleItemReInsertDomain.ToReInsertModel(projectId, g)).ToList();

            //  Remove items and build a map of line number to number of items to be removed from that line number
            IOverheadCostScheduleItem[] itemsToBeDeleted = itemsToBeRemoved.OrderBy(i => i.LineNumber).ToArray();

            var firstItemToBeRemoved = itemsToBeDeleted.First();
            int currentLineNumber = firstItemToBeRemoved.LineNumber;
            var lineNumbersAndTheNumbersOfItemsToDelete = new Dictionary<IOverheadCostScheduleItem, int>
            {
                { firstItemToBeRemoved,  0 }
            };

            foreach (var itemToBeRemoved in itemsToBeDeleted)
            {
                // The first item is excluded by reference because it already has its entry,
                // starting at 0.
                if (!ReferenceEquals(itemToBeRemoved, firstItemToBeRemoved) && itemToBeRemoved.LineNumber != currentLineNumber)
                {
                    firstItemToBeRemoved = itemToBeRemoved;
                    currentLineNumber = firstItemToBeRemoved.LineNumber;
                    lineNumbersAndTheNumbersOfItemsToDelete[firstItemToBeRemoved] = 0;
                }

                schedule.DeleteItem(itemToBeRemoved);

                // currentLineNumber becomes the line expected next if the run continues.
                currentLineNumber++;
                lineNumbersAndTheNumbersOfItemsToDelete[firstItemToBeRemoved]++;
            }

            //  Take care of renumbering and updating references to other lines
            var updatedItems = new HashSet<IOverheadCostScheduleItem>();
            var updatedFormulas = new List<FormulaReinsertModel>();
            // Each earlier UpdateAffectedLines call has already moved later lines up by its run
            // length, so a run's start is reduced by the total removed before it. With runs at 3
            // (3 items) and 9 (1 item), the second call gets 9 − 3 = 6.
            var accumulativeOffset = 0;

            lineNumbersAndTheNumbersOfItemsToDelete.ForEach(block =>
            {
                var updatedRecords = UpdateAffectedLines(projectId, schedule, block.Key.LineNumber - accumulativeOffset, block.Value, out var updatedFormula);
                // The HashSet keeps an item that several runs renumber only once in the raised
                // fact.
                updatedItems.AddRange(updatedRecords);
                // A formula rewritten by several runs yields one entry per run, each pairing the
                // text before and after that run.
                updatedFormulas.AddRange(updatedFormula);
                accumulativeOffset += block.Value;
            });

            DomainFacts.Raise(new OverheadCostScheduleItemsRemoved(projectId, itemsToBeRemoved.ToArray()));

            DomainFacts.Raise(new OverheadCostScheduleCountChanged(projectId, schedule.ItemsById.Values.Any()));

            DomainFacts.Raise(new OverheadCostScheduleItemsUpdated(projectId, updatedItems.ToArray()));

            return new RemoveOverheadScheduleItemsResponse
            {
                UndoableOperationId = UnitOfWork.UndoableOperation.Id,
                UpdatedFormulas = updatedFormulas,
                ReInsertModels = reInsertModels
            };
        }

        /// <summary>
        /// The finder fills the supplied list with every descendant of id found among all schedule
        /// items.
        /// </summary>
        private List<IOverheadCostScheduleItem> FindDecendentItems(Guid id, OverheadCostSchedule schedule)
        {
            var items = new List<IOverheadCostScheduleItem>();
            _childFinder.FindAllDescendants(schedule.ItemsById.Values, id, items);
            return items;
        }

        /// <summary>
        /// Treats numberOfItem lines starting at fromLineNumber as removed. Lines at or after
        /// fromLineNumber + numberOfItem move up by numberOfItem, and every non-blank formula is
        /// passed through the transformer. Only items whose line number or formula changed are
        /// returned, and the changed formulas are also returned through formulas.
        /// </summary>
        private IReadOnlyCollection<OverheadCostScheduleItem> UpdateAffectedLines(Guid projectId, OverheadCostSchedule schedule, int fromLineNumber, int numberOfItem, out FormulaReinsertModel[] formulas)
        {
            var itemsHaveBeenUpdated = false;
            var schedules = schedule.ItemsById.Values;
            var updatedItems = new List<OverheadCostScheduleItem>();
            var updatedFormulas = new List<FormulaReinsertModel>();
            foreach (var item in schedules)
            {
                itemsHaveBeenUpdated = false;

                if (item.LineNumber >= fromLineNumber + numberOfItem)
                {
                    item.SetLineNumber(projectId, item.LineNumber - numberOfItem);
                    itemsHaveBeenUpdated = true;
                }

                if (!string.IsNullOrWhiteSpace(item.Formula))
                {
                    var updatedFormulaString = _formulaTransformer.TransformLineReferencesForDelete(item.Formula, fromLineNumber, numberOfItem);

                    // Only a changed string is recorded and rebuilt through the factory, and the
                    // returned model keeps the original text alongside the new one.
                    if (updatedFormulaString != item.Formula)
                    {
                        updatedFormulas.Add(new FormulaReinsertModel
                        {
                            LineId = item.Id,
                            NewFormula = updatedFormulaString,
                            OriginalFormula = item.Formula
                        });

                        IFormula<OverheadCostScheduleItemCalculationContext> newFormula = _formulaFactory.Create(updatedFormulaString, false);
                        item.SetFormula(projectId, newFormula);
                        itemsHaveBeenUpdated = true;
                    }
                }

                if (itemsHaveBeenUpdated)
                {
                    updatedItems.Add((OverheadCostScheduleItem)item);
                }
            }

            formulas = updatedFormulas.ToArray();

            return updatedItems;
        }
    }
}
