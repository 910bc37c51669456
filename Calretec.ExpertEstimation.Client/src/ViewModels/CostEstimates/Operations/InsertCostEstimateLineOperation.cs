/*
 * Shifts every line at or after the insert number down by the count and rewrites their formula
 * line references through the formula transformer. It then adds new blank lines, already in
 * editing mode, at the freed numbers. Collection notifications are off during the renumbering and
 * come back on in finally, even if a transform throws. The undo step is a remove operation built
 * from exactly the line objects that were added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.Calculations;
using Calretec.ExpertEstimation.Calculations.Contexts;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    /// <summary>
    /// Inserts blank lines at a line number: the lines from there on move down and their formula
    /// line references follow. The undo removes exactly the inserted lines.
    /// </summary>
    public class InsertCostEstimateLineOperation : CreateCostEstimateLineOperation
    {
        /// <summary>
        /// Gives the undo path a way to build an insert for a given lock scope, position and count.
        /// </summary>
        public delegate InsertCostEstimateLineOperation Factory(Guid lockScope, int insertAtLineNumber, int numberToInsert);

        private readonly RemoveCostEstimateLineOperation.Factory _removeOperationFactory;
        private readonly IFormulaTransformer<CostEstimateLineCalculationContext> _formulaTransformer;

        public InsertCostEstimateLineOperation(IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            RemoveCostEstimateLineOperation.Factory removeOperationFactory,
            IFormulaTransformer<CostEstimateLineCalculationContext> formulaTransformer,
            CostEstimateLineDataModel.Factory lineDataModelFactory,
            CostEstimateLineViewModel.Factory lineViewModelFactory,
            Guid lockScope,
            int insertAtLineNumber,
            int numberToInsert) : base(clientEventBroker, lockScope, resourceProvider, lineDataModelFactory, lineViewModelFactory)
        {
            _removeOperationFactory = removeOperationFactory;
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
                lineItems.IsNotifying = false;
                foreach (var line in lineItems.Where(i => i.LineNumber >= InsertAtLineNumber).ToArray())
                {
                    line.LineNumber += NumberToInsert;

                    // Blank formulas are skipped; AssignFormula makes the line use the rewritten
                    // text.
                    if (!string.IsNullOrWhiteSpace(line.Formula))
                    {
                        line.Formula = _formulaTransformer.TransformLineReferencesForInsert(line.Formula, InsertAtLineNumber, NumberToInsert);
                        line.AssignFormula();
                    }
                }
            }
            finally
            {
                // Restored in finally so an exception during renumbering cannot leave the
                // collection silent.
                lineItems.IsNotifying = true;
            }

            var linesToAdd = new List<CostEstimateLineViewModel>();
            for (var i = 0; i < NumberToInsert; i++)
            {
                // Fills the freed numbers, e.g. 5 and 6 for two lines at 5; a count of zero or
                // less adds no lines. Each call publishes its own lines request.
                linesToAdd.Add(CreateNewLine(InsertAtLineNumber + i, isEditing: true));
            }

            // Added after notifications are back on, so the addition is announced.
            lineItems.AddRange(linesToAdd);

            ClientEventBroker.PublishClientMessage(new LineCountRelatedOperationCompletedClientMessage(LockScope));

            // The remove operation gets the exact new line objects, so the undo step leaves the
            // shifted lines alone.
            return new ReversibleOperationResult(_removeOperationFactory(LockScope, linesToAdd.ToArray()));
        }
    }
}
