/*
 * Removes take-off lines from the line collection of one lock scope, closes the gaps in their
 * numbering and rewrites formula line references, then returns a nested operation that puts the
 * lines back. Each of the two operations builds the other as its reverse, so undo and redo can
 * alternate between them while sharing the same line view models. Both publish a line-count
 * message once the collection has changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    /// <summary>
    /// Removes the given lines. Lines after them move up and the line references in their formulas
    /// are rewritten. The reverse operation puts the removed lines back at their old numbers.
    /// </summary>
    public class RemoveTakeOffLineOperation : TakeOffReversibleOperation
    {
        private readonly Factory _removeOperationFactory;
        private readonly IFormulaTransformer<TakeOffLineCalculationContext> _formulaTransformer;
        private readonly TakeOffLineViewModel[] _lines;

        public RemoveTakeOffLineOperation(
            IClientEventBroker clientEventBroker,
            Factory removeOperationFactory,
            IFormulaTransformer<TakeOffLineCalculationContext> formulaTransformer,
            Guid lockScope,
            TakeOffLineViewModel[] lines)
            : base(clientEventBroker, lockScope)
        {
            _removeOperationFactory = removeOperationFactory;
            _formulaTransformer = formulaTransformer;
            // A null array becomes empty. The operation then removes nothing, still publishes the
            // line-count message, and returns a reverse that reinserts nothing.
            _lines = lines ?? Array.Empty<TakeOffLineViewModel>();
        }

        public override ReversibleOperationResult OnExecute()
        {
            var lineItems = GetLineItems();
            var ids = _lines.Select(l => l.Id).ToHashSet();
            // Lines are matched by Id against the current collection. A given line that is not in
            // the collection is ignored and is not part of the reverse.
            var toRemove = lineItems.Where(l => ids.Contains(l.Id)).ToArray();
            var removedNumbers = toRemove.Select(l => l.LineNumber).OrderBy(n => n).ToArray();

            // The lines are removed before notifications are switched off, unlike the renumbering
            // that follows.
            lineItems.RemoveRange(toRemove);

            try
            {
                lineItems.IsNotifying = false;
                foreach (var line in lineItems.Where(l => removedNumbers.Any(n => n < l.LineNumber)).ToArray())
                {
                    line.LineNumber -= removedNumbers.Count(n => n < line.LineNumber);

                    if (!string.IsNullOrWhiteSpace(line.Formula))
                    {
                        // All removed numbers are passed at once, so each formula is rewritten
                        // against the full set rather than one removal at a time.
                        line.Formula = _formulaTransformer.TransformLineReferencesForDelete(line.Formula, removedNumbers);
                        line.AssignFormula();
                    }
                }
            }
            finally
            {
                lineItems.IsNotifying = true;
                // Refresh is needed because the renumbering above was done with notifications off.
                lineItems.Refresh();
            }

            ClientEventBroker.PublishClientMessage(new TakeOffLineCountRelatedOperationCompletedClientMessage(LockScope));

            // The removed view models are not renumbered, so they still carry their old numbers,
            // and the reverse uses those numbers as targets.
            return new ReversibleOperationResult(new ReinsertTakeOffLinesOperation(
                ClientEventBroker, _removeOperationFactory, _formulaTransformer, LockScope, toRemove));
        }

        public delegate RemoveTakeOffLineOperation Factory(Guid lockScope, TakeOffLineViewModel[] lines);

        /// <summary>
        /// Puts removed lines back at the numbers they still carry, moving the lines at and after
        /// each number down; its reverse removes them again.
        /// </summary>
        private sealed class ReinsertTakeOffLinesOperation : TakeOffReversibleOperation
        {
            private readonly Factory _removeOperationFactory;
            private readonly IFormulaTransformer<TakeOffLineCalculationContext> _formulaTransformer;
            private readonly TakeOffLineViewModel[] _lines;

            public ReinsertTakeOffLinesOperation(IClientEventBroker clientEventBroker, Factory removeOperationFactory,
                IFormulaTransformer<TakeOffLineCalculationContext> formulaTransformer, Guid lockScope, TakeOffLineViewModel[] lines)
                : base(clientEventBroker, lockScope)
            {
                _removeOperationFactory = removeOperationFactory;
                _formulaTransformer = formulaTransformer;
                _lines = lines;
            }

            public override ReversibleOperationResult OnExecute()
            {
                var lineItems = GetLineItems();
                var linesToAdd = new List<TakeOffLineViewModel>();

                try
                {
                    lineItems.IsNotifying = false;
                    // Ascending order restores lower numbers first, so each later number already
                    // counts the lines put back before it. Example: with 1, 2 and 3 left after
                    // removing 2 and 4, reinserting 2 moves 2 and 3 to 3 and 4, then reinserting 4
                    // moves that 4 to 5.
                    foreach (var line in _lines.OrderBy(l => l.LineNumber))
                    {
                        // Lines already queued are shifted as well, so they move together with the
                        // collection lines they will sit among.
                        foreach (var other in lineItems.Concat(linesToAdd).Where(l => l.LineNumber >= line.LineNumber).ToArray())
                        {
                            other.LineNumber += 1;

                            if (!string.IsNullOrWhiteSpace(other.Formula))
                            {
                                other.Formula = _formulaTransformer.TransformLineReferencesForInsert(other.Formula, line.LineNumber, 1);
                                other.AssignFormula();
                            }
                        }

                        linesToAdd.Add(line);
                    }
                }
                finally
                {
                    lineItems.IsNotifying = true;
                }

                lineItems.AddRange(linesToAdd);

                ClientEventBroker.PublishClientMessage(new TakeOffLineCountRelatedOperationCompletedClientMessage(LockScope));

                // The reverse removes the same view models again, matched by Id.
                return new ReversibleOperationResult(_removeOperationFactory(LockScope, _lines));
            }
        }
    }
}
