/*
 * Inserts blank lines into the live line collection and produces the operation that undoes the
 * insert. OnExecute moves lines at or after InsertAtLineNumber down by NumberToInsert, rewrites
 * the line references in every formula, then adds new blank lines with fresh Ids. Its result is a
 * RemoveInsertedLinesOperation that removes those Ids, moves the later lines back up and rewrites
 * formulas for the deletion. That operation in turn uses the shared Factory to build a new insert
 * as its own reverse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.Metrics.CalculationSheet.Operations
{
    /// <summary>
    /// Inserts NumberToInsert blank lines at InsertAtLineNumber. Lines at or after that number move
    /// down and the line references in their formulas are rewritten. The reverse operation removes
    /// the new lines again.
    /// </summary>
    public class InsertLineOperation : MetricsCalculationSheetReversibleOperation
    {
        /// <summary>
        /// Handed on to the reverse operation so that it can build a new insert.
        /// </summary>
        private readonly Factory _factory;
        private readonly MetricCalculationSheetLineViewModel.Factory _lineFactory;
        private readonly IFormulaTransformer<MetricCalculationSheetLineCalculationContext> _formulaTransformer;

        public InsertLineOperation(
            IClientEventBroker clientEventBroker,
            Factory factory,
            MetricCalculationSheetLineViewModel.Factory lineFactory,
            IFormulaTransformer<MetricCalculationSheetLineCalculationContext> formulaTransformer,
            Guid lockScope,
            int insertAtLineNumber,
            int numberToInsert)
            : base(clientEventBroker, lockScope)
        {
            _factory = factory;
            _lineFactory = lineFactory;
            _formulaTransformer = formulaTransformer;
            InsertAtLineNumber = insertAtLineNumber;
            NumberToInsert = numberToInsert;
        }

        public int InsertAtLineNumber { get; }

        public int NumberToInsert { get; }

        public override ReversibleOperationResult OnExecute()
        {
            var lineItems = GetLineItems();

            try
            {
                // Change notifications stay off while lines are renumbered and formulas rewritten.
                // The finally block turns them back on even if the transformer throws.
                lineItems.IsNotifying = false;
                foreach (var line in lineItems.Where(l => l.LineNumber >= InsertAtLineNumber).ToArray())
                {
                    line.LineNumber += NumberToInsert;
                }

                // Every non-blank formula is rewritten with the insert point and count, whether or
                // not its own line moved.
                foreach (var line in lineItems.Where(l => !string.IsNullOrWhiteSpace(l.Formula)))
                {
                    line.Formula = _formulaTransformer.TransformLineReferencesForInsert(line.Formula, InsertAtLineNumber, NumberToInsert);
                }
            }
            finally
            {
                lineItems.IsNotifying = true;
            }

            var linesToAdd = new List<MetricCalculationSheetLineViewModel>();
            for (var i = 0; i < NumberToInsert; i++)
            {
                // A null DTO gives a blank line. The fresh Id is what the reverse uses to find it.
                var line = _lineFactory(null);
                line.Id = Guid.NewGuid();
                line.LineNumber = InsertAtLineNumber + i;
                linesToAdd.Add(line);
            }

            // Added after notifications are back on. The new lines are appended to the collection
            // rather than placed at their position, and carry line numbers 3 and 4 in the example
            // above.
            lineItems.AddRange(linesToAdd);

            // The reverse captures the new lines' Ids together with the insert point and count.
            return new ReversibleOperationResult(new RemoveInsertedLinesOperation(ClientEventBroker, _factory, _formulaTransformer, LockScope,
                InsertAtLineNumber, NumberToInsert, linesToAdd.Select(l => l.Id).ToArray()));
        }

        public delegate InsertLineOperation Factory(Guid lockScope, int insertAtLineNumber, int numberToInsert);

        /// <summary>
        /// Removes the inserted lines and moves the lines after them back up; its reverse inserts
        /// blank lines at the same place again.
        /// </summary>
        private sealed class RemoveInsertedLinesOperation : MetricsCalculationSheetReversibleOperation
        {
            private readonly Factory _factory;
            private readonly IFormulaTransformer<MetricCalculationSheetLineCalculationContext> _formulaTransformer;
            private readonly int _insertAtLineNumber;
            private readonly int _numberInserted;
            private readonly Guid[] _lineIds;

            public RemoveInsertedLinesOperation(IClientEventBroker clientEventBroker, Factory factory,
                IFormulaTransformer<MetricCalculationSheetLineCalculationContext> formulaTransformer, Guid lockScope,
                int insertAtLineNumber, int numberInserted, Guid[] lineIds)
                : base(clientEventBroker, lockScope)
            {
                _factory = factory;
                _formulaTransformer = formulaTransformer;
                _insertAtLineNumber = insertAtLineNumber;
                _numberInserted = numberInserted;
                _lineIds = lineIds;
            }

            public override ReversibleOperationResult OnExecute()
            {
                var lineItems = GetLineItems();
                // The inserted lines are removed by Id before the shift, so they are not
                // renumbered. Remaining lines numbered at or after start plus count move up, so 5,
                // 6 and 7 return to 3, 4 and 5.
                lineItems.RemoveRange(lineItems.Where(l => _lineIds.Contains(l.Id)).ToArray());

                try
                {
                    lineItems.IsNotifying = false;
                    foreach (var line in lineItems.Where(l => l.LineNumber >= _insertAtLineNumber + _numberInserted).ToArray())
                    {
                        line.LineNumber -= _numberInserted;
                    }

                    foreach (var line in lineItems.Where(l => !string.IsNullOrWhiteSpace(l.Formula)))
                    {
                        // The same range is passed to the delete transformation that the insert
                        // used.
                        line.Formula = _formulaTransformer.TransformLineReferencesForDelete(line.Formula, _insertAtLineNumber, _numberInserted);
                    }
                }
                finally
                {
                    lineItems.IsNotifying = true;
                    // Refreshes the collection once after the bulk changes, since no add or remove
                    // follows on this path.
                    lineItems.Refresh();
                }

                // The redo is a new insert built from the factory, so its blank lines get new Ids
                // rather than the removed ones.
                return new ReversibleOperationResult(_factory(LockScope, _insertAtLineNumber, _numberInserted));
            }
        }
    }
}
