/*
 * Removes the given cost estimate lines from the line collection, then renumbers the lines after
 * them and rewrites their formula references. The reversible-operation pattern ties the two nested
 * operations together: executing the removal returns a reinsert operation built from the removed
 * view models, and executing the reinsert returns a fresh removal from the factory. Both
 * operations fetch the current line collection through GetLineItems on each run. Nothing is cached
 * between runs except the line view models themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Removes lines from the cost estimate; the later lines move up and their formula line
    /// references follow. The undo puts the same lines back at their numbers.
    /// </summary>
    public class RemoveCostEstimateLineOperation : CostEstimateReversibleOperation
    {
        /// <summary>
        /// Builds a removal from a lock scope and lines; the reinsert operation uses it to produce
        /// its own inverse.
        /// </summary>
        public delegate RemoveCostEstimateLineOperation Factory(Guid lockScope, CostEstimateLineViewModel[] lines);

        private readonly Factory _removeOperationFactory;
        private readonly IFormulaTransformer<CostEstimateLineCalculationContext> _formulaTransformer;
        private readonly CostEstimateLineViewModel[] _lines;

        public RemoveCostEstimateLineOperation(IClientEventBroker clientEventBroker,
            Factory removeOperationFactory,
            IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer,
            Guid lockScope,
            CostEstimateLineViewModel[] lines) : base(clientEventBroker, lockScope)
        {
            _removeOperationFactory = removeOperationFactory;
            _formulaTransformer = formulaTransformer;
            // A null array becomes empty, so executing removes nothing, yet it still publishes the
            // completion message and returns an inverse.
            _lines = lines ?? Array.Empty<CostEstimateLineViewModel>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var lineItems = GetLineItems();
            // Lines are matched by Id against the collection fetched now, so lines passed in that
            // are no longer present are skipped and not part of the undo.
            var ids = new HashSet<Guid>(_lines.Select(l => l.Id));
            var toRemove = lineItems.Where(l => ids.Contains(l.Id)).ToArray();
            // The removed numbers are sorted ascending and keep their pre-removal values; both the
            // renumbering and the formula transform count against them.
            var removedNumbers = toRemove.Select(l => l.LineNumber).OrderBy(n => n).ToArray();

            // The removed lines leave the collection before the loop, so their own LineNumber
            // stays untouched and the undo can put them back at those numbers.
            lineItems.RemoveRange(toRemove);

            try
            {
                // Notifications are off while many lines change. The finally block turns them back
                // on and refreshes once, even if a formula transform throws.
                lineItems.IsNotifying = false;
                // Only lines numbered after some removed line move. ToArray takes a snapshot
                // because the loop changes LineNumber, which the filter reads.
                foreach (var line in lineItems.Where(l => removedNumbers.Any(n => n < l.LineNumber)).ToArray())
                {
                    line.LineNumber -= removedNumbers.Count(n => n < line.LineNumber);

                    if (!string.IsNullOrWhiteSpace(line.Formula))
                    {
                        // Formulas that are empty or whitespace are left alone. Others get their
                        // line references rewritten against the removed numbers and are then
                        // re-assigned so the line picks up the new text.
                        line.Formula = _formulaTransformer.TransformLineReferencesForDelete(line.Formula, removedNumbers);
                        line.AssignFormula();
                    }
                }
            }
            finally
            {
                lineItems.IsNotifying = true;
                lineItems.Refresh();
            }

            ClientEventBroker.PublishClientMessage(new LineCountRelatedOperationCompletedClientMessage(LockScope));

            // The undo receives the actual removed view models, still holding their old numbers
            // and formulas.
            return new ReversibleOperationResult(new ReinsertCostEstimateLinesOperation(
                ClientEventBroker, _removeOperationFactory, _formulaTransformer, LockScope, toRemove));
        }

        /// <summary>
        /// Puts removed lines back at their former numbers, shifting the lines already present.
        /// </summary>
        private sealed class ReinsertCostEstimateLinesOperation : CostEstimateReversibleOperation
        {
            private readonly Factory _removeOperationFactory;
            private readonly IFormulaTransformer<CostEstimateLineCalculationContext> _formulaTransformer;
            private readonly CostEstimateLineViewModel[] _lines;

            public ReinsertCostEstimateLinesOperation(IClientEventBroker clientEventBroker, Factory removeOperationFactory,
                IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer, Guid lockScope, CostEstimateLineViewModel[] lines)
                : base(clientEventBroker, lockScope)
            {
                _removeOperationFactory = removeOperationFactory;
                _formulaTransformer = formulaTransformer;
                _lines = lines;
            }

            public override ReversibleOperationResult OnExecute()
            {
                var lineItems = GetLineItems();
                var linesToAdd = new List<CostEstimateLineViewModel>();

                try
                {
                    lineItems.IsNotifying = false;
                    foreach (var line in _lines.OrderBy(l => l.LineNumber))
                    {
                        // Lines queued earlier in this run are included because later inserts must
                        // shift them too. The snapshot is taken because LineNumber changes inside
                        // the loop.
                        foreach (var other in lineItems.Concat(linesToAdd).Where(l => l.LineNumber >= line.LineNumber).ToArray())
                        {
                            other.LineNumber += 1;

                            if (!string.IsNullOrWhiteSpace(other.Formula))
                            {
                                // The references are shifted for a single line inserted at the
                                // restored line's number.
                                other.Formula = _formulaTransformer.TransformLineReferencesForInsert(other.Formula, line.LineNumber, 1);
                                other.AssignFormula();
                            }
                        }

                        linesToAdd.Add(line);
                    }
                }
                finally
                {
                    // Unlike the removal, no Refresh is called here. The lines are added
                    // afterwards, with notifications on.
                    lineItems.IsNotifying = true;
                }

                lineItems.AddRange(linesToAdd);

                ClientEventBroker.PublishClientMessage(new LineCountRelatedOperationCompletedClientMessage(LockScope));

                // The inverse removes the same view models again, matched by their Ids.
                return new ReversibleOperationResult(_removeOperationFactory(LockScope, _lines));
            }
        }
    }
}
