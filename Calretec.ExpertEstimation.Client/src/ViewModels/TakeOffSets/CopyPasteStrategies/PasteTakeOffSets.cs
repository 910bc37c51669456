/*
 * Pastes take off sets from the clipboard. Paste reads the TakeOffSet clipboard format and passes
 * the sets through the conflict resolution processor. It then builds a PasteTakeOffSetsOperation
 * from the resolved take offs. That operation runs through an operation handler obtained by
 * publishing an OperationHandlerClientRequest on the event broker with the same lock scope.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.TakeOffSets;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.TakeOffSets.CopyPasteStrategies
{
    /// <summary>
    /// Binds this strategy to the TakeOffSet clipboard format, which is the same format name read
    /// back inside Paste.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.TakeOffSet)]
    public class PasteTakeOffSets : PasteStrategy<PasteData<TakeOffSetItemViewModel>>
    {
        private readonly IClipboardManager _clipboardManager;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly PasteTakeOffSetsOperation.Factory _operationFactory;
        private readonly IAllTakeOffSetConflictResolutionProcessor _takeOffSetConflictResolutionProcessor;

        public PasteTakeOffSets(
            IClipboardManager clipboardManager,
            IClientEventBroker clientEventBroker,
            PasteTakeOffSetsOperation.Factory operationFactory,
            IAllTakeOffSetConflictResolutionProcessor takeOffSetConflictResolutionProcessor)
        {
            _clipboardManager = clipboardManager;
            _clientEventBroker = clientEventBroker;
            _operationFactory = operationFactory;
            _takeOffSetConflictResolutionProcessor = takeOffSetConflictResolutionProcessor;
        }

        public override void Paste(Guid lockScope, PasteData<TakeOffSetItemViewModel> pasteData)
        {
            // The clipboard is read when Paste runs, so it pastes whatever is on the clipboard at
            // that moment.
            var clipboard = _clipboardManager.GetCurrentClipboardContents();

            var takeOffSetModel = clipboard.GetDataOfTypeEx<TakeOffSetsClipboardModel>(
                ClipboardDataFormats.TakeOffSet.ToString()).TakeOffSets;

            // A payload in this format without a TakeOffSets list is treated as a mismatch and
            // raises an error instead of pasting nothing.
            if (takeOffSetModel == null)
            {
                throw new InvalidOperationException("Clipboard data does not match paste definition.");
            }

            var data = _takeOffSetConflictResolutionProcessor.ResolveAnyConflicts(takeOffSetModel);
            
            // A null result, a null TakeOffs list or an empty one all end the paste quietly,
            // without building an operation.
            if (data == null || data.TakeOffs == null || data.TakeOffs.None())
            {
                return;
            }

            var operation = _operationFactory.Invoke(lockScope, data.TakeOffs.ToArray());
            // The request is published first so that its OperationHandler is filled in before the
            // next line uses it. Executing through that handler, rather than calling the operation
            // directly, runs the paste under the given lock scope.
            var eventArg = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(eventArg, true);
            eventArg.OperationHandler.Execute(operation);
        }
    }
}
