/*
 * Appends one empty take-off line after the current highest line number and returns a remove
 * operation as its undo. The base CreateNewLine builds the line. The line is then added to the
 * shared line collection, and a count-related message is published for the same lock scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.TakeOff;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.TakeOff;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffs.Operations
{
    public class AddTakeOffLineOperation : CreateTakeOffLineOperation
    {
        private readonly RemoveTakeOffLineOperation.Factory _removeOperationFactory;

        public AddTakeOffLineOperation(
            IClientEventBroker clientEventBroker,
            RemoveTakeOffLineOperation.Factory removeOperationFactory,
            TakeOffLineViewModel.Factory lineViewModelFactory,
            Guid lockScope)
            : base(clientEventBroker, lockScope, lineViewModelFactory)
        {
            _removeOperationFactory = removeOperationFactory;
        }

        public override ReversibleOperationResult OnExecute()
        {
            var changedModels = new List<TakeOffLineViewModel>();
            var lineItems = GetLineItems();

            var lineNumber = lineItems.Count == 0
                ? 1
                : lineItems.Max(x => x.LineNumber) + 1;
            var newLine = CreateNewLine(lineNumber);

            // The new line starts with no attribute values.
            newLine.AttributeValues = new Dictionary<Guid, decimal?>();

            changedModels.Add(newLine);


            lineItems.Add(newLine);

            ClientEventBroker.PublishClientMessage(new TakeOffLineCountRelatedOperationCompletedClientMessage(LockScope));

            // The undo removes exactly the line created here.
            return new ReversibleOperationResult(_removeOperationFactory(LockScope, changedModels.ToArray()));
        }

        /// <summary>
        /// Callers supply only the lock scope; the other constructor parameters are not part of
        /// this signature.
        /// </summary>
        public new delegate AddTakeOffLineOperation Factory(Guid lockScope);
    }
}
