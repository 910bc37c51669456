/*
 * Adds one blank cost estimate line, already in editing state, and returns an undo step that
 * removes it again. OnExecute gets the current line items from the base class, numbers the new
 * line one past the highest existing number, and appends it to that list. It then publishes a
 * line-count message on the event broker for the same lock scope. Last, it builds a remove
 * operation for exactly the created line and returns it as the reversible result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.CostEstimate;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.Client.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations
{
    public class AddCostEstimateLineOperation : CreateCostEstimateLineOperation
    {
        public delegate AddCostEstimateLineOperation Factory(Guid lockScope);

        private readonly RemoveCostEstimateLineOperation.Factory _removeOperationFactory;

        public AddCostEstimateLineOperation(IClientEventBroker clientEventBroker,
            IResourceProvider resourceProvider,
            RemoveCostEstimateLineOperation.Factory removeOperationFactory,
            CostEstimateLineDataModel.Factory lineDataModelFactory,
            CostEstimateLineViewModel.Factory lineViewModelFactory,
            Guid lockScope) : base(clientEventBroker, lockScope, resourceProvider, lineDataModelFactory,
            lineViewModelFactory)
        {
            _removeOperationFactory = removeOperationFactory;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var linesToBeCreatedOrDeleted = new List<CostEstimateLineViewModel>();
            var lineItems = GetLineItems();

            // An empty list gives line number 1. Lines numbered 1, 4 and 2 give 4 + 1 = 5, so a
            // gap below the highest number is not filled.
            var newLine = CreateNewLine(lineItems.Count == 0 ? 1 : lineItems.Max(x => x.LineNumber) + 1,
                isEditing: true);

            linesToBeCreatedOrDeleted.Add(newLine);
            lineItems.Add(newLine);


            ClientEventBroker.PublishClientMessage(
                new LineCountRelatedOperationCompletedClientMessage(LockScope));

            // The remove operation gets only the lock scope and the one-element array holding the
            // new line, so undo touches nothing else.
            return new ReversibleOperationResult(_removeOperationFactory(LockScope,
                linesToBeCreatedOrDeleted.ToArray()));
        }
    }
}
