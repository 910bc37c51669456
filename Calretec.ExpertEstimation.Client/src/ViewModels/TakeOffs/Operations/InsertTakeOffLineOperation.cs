/*
 * Inserts a block of empty take-off lines at a given line number. Existing lines at or after that
 * number move up by the block size, and their formulas are rewritten so line references follow the
 * lines they pointed at. The new lines then fill the gap. A line-count message follows, and the
 * returned undo is a remove operation over the inserted lines only.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    public class InsertTakeOffLineOperation : CreateTakeOffLineOperation
    {
        private readonly RemoveTakeOffLineOperation.Factory _removeOperationFactory;
        private readonly IFormulaTransformer<TakeOffLineCalculationContext> _formulaTransformer;

        public InsertTakeOffLineOperation(
            IClientEventBroker clientEventBroker,
            RemoveTakeOffLineOperation.Factory removeOperationFactory,
            TakeOffLineViewModel.Factory lineViewModelFactory,
            IFormulaTransformer<TakeOffLineCalculationContext> formulaTransformer,
            Guid lockScope,
            int insertAtLineNumber,
            int numberToInsert)
            : base(clientEventBroker, lockScope, lineViewModelFactory)
        {
            _removeOperationFactory = removeOperationFactory;
            _formulaTransformer = formulaTransformer;
            InsertAtLineNumber = insertAtLineNumber;
            NumberToInsert = numberToInsert;
        }

        public int InsertAtLineNumber { get; private set; }

        public int NumberToInsert { get; private set; }

        public override ReversibleOperationResult OnExecute()
        {
            var lineItems = GetLineItems();

            try
            {
                // Change notifications are suspended while many lines are renumbered; the finally
                // block turns them back on even if a formula transform throws.
                lineItems.IsNotifying = false;
                var otherLines = lineItems
                    .Where(i => i.LineNumber >= InsertAtLineNumber)
                    .ToArray();
                foreach (var line in otherLines)
                {
                    line.LineNumber += NumberToInsert;

                    if (!string.IsNullOrWhiteSpace(line.Formula))
                    {
                        // Rewrites line references in the formula for this shift; AssignFormula
                        // then applies the rewritten formula to the line.
                        line.Formula = _formulaTransformer.TransformLineReferencesForInsert(
                            line.Formula, InsertAtLineNumber, NumberToInsert);
                        line.AssignFormula();
                    }
                }
            }
            finally
            {
                lineItems.IsNotifying = true;
            }

            var linesToAdd = new Collection<TakeOffLineViewModel>();
            // New lines take consecutive numbers starting at InsertAtLineNumber. With
            // NumberToInsert of 0 nothing is created, but the count message is still published.
            for (var i = 0; i < NumberToInsert; i++)
            {
                var line = CreateNewLine(InsertAtLineNumber + i, null);
                line.AttributeValues = new Dictionary<Guid, decimal?>();
                linesToAdd.Add(line);
            }

            // The new lines are added after notifications are back on.
            lineItems.AddRange(linesToAdd);

            ClientEventBroker.PublishClientMessage(new TakeOffLineCountRelatedOperationCompletedClientMessage(LockScope));

            var removeUndoOperation = _removeOperationFactory(LockScope, linesToAdd.ToArray());
            return new ReversibleOperationResult(removeUndoOperation);
        }

        /// <summary>
        /// Callers supply the lock scope, position and count; the other constructor parameters are
        /// not part of this signature.
        /// </summary>
        public new delegate InsertTakeOffLineOperation Factory(
            Guid lockScope,
            int insertAtLineNumber,
            int numberToInsert);
    }
}
