/*
 * Pastes direct cost schedule items from the clipboard into an overhead cost schedule. Paste reads
 * the clipboard model and may uppercase its resource names. It then asks the conflict processor
 * for resolutions and rewrites resource ids in the items, matrices and resource details to the
 * chosen project resources. After registering any pasted currencies, it publishes a request for
 * the lock scope and builds a paste request that marks the source items as direct. It then runs a
 * factory-built paste operation through the handler on that request. A null resolution result ends
 * the paste before any remapping or request.
 */
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Extensions;
using Calretec.ExpertEstimation.WebServices.Matrices;
using Calretec.ExpertEstimation.WebServices.OverheadCostSchedule;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Overhead.CopyPasteStrategies
{
    /// <summary>
    /// The attribute ties this strategy to the DirectCostScheduleItem format, and Paste reads the
    /// clipboard data with the same format's string.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.DirectCostScheduleItem)]
    public class PasteDirectCostScheduleItem : PasteStrategy<PasteData<OverheadCostScheduleItemViewModel>>
    {
        private readonly IClientEventBroker        _clientEventBroker;
        private readonly IClipboardManager         _clipboardManager;
        private readonly ICurrencyProvider         _currencyProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly IAllCostScheduleConflictResolutionProcessor _conflictResolutionProcessor;
        /// <summary>
        /// Delegate that builds the paste operation; Paste passes it the lock scope first, then the
        /// resolved matrices, sets and requests.
        /// </summary>
        private readonly PasteScheduleItemsOperation.Factory         _pasteOperationFactory;

        public PasteDirectCostScheduleItem(
            IClientEventBroker clientEventBroker,
            IAllCostScheduleConflictResolutionProcessor conflictResolutionProcessor,
            PasteScheduleItemsOperation.Factory pasteOperationFactory,
            IClipboardManager clipboardManager,
            ICurrencyProvider currencyProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _clientEventBroker = clientEventBroker;
            _conflictResolutionProcessor = conflictResolutionProcessor;
            _pasteOperationFactory = pasteOperationFactory;
            _clipboardManager = clipboardManager;
            _currencyProvider = currencyProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        /// <summary>
        /// lockScope is given both to the handler request and to the operation, while pasteData
        /// supplies only the insertion line number.
        /// </summary>
        public override void Paste(System.Guid lockScope, PasteData<OverheadCostScheduleItemViewModel> pasteData)
        {
            var clipBoardDataObject = _clipboardManager.GetCurrentClipboardContents();
            var clipboardModel = clipBoardDataObject.GetDataOfTypeEx<DirectCostScheduleClipboardModel>(ClipboardDataFormats.DirectCostScheduleItem.ToString());


            // Uppercasing happens before conflict resolution, so the processor sees the uppercased
            // resource names.
            if (_currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                ResourceClipboardDataUpdater.ResourceClipboardModelNamesToUpper(clipboardModel.ResourceScheduleDetails.Resources);
            }

            var conflictResolutionResults = _conflictResolutionProcessor.ResolveAnyConflicts(clipboardModel);

            // A null result stops the paste before ids are remapped, currencies updated or any
            // request published.
            if (conflictResolutionResults == null)
            {
                return;
            }

            // Cost schedule items and then matrices have their pasted resource ids replaced with
            // the ids in UsedProjectResources.
            ClipboardItemResourceIdReplacer.MapPastedResourceIdToProjectResourceId(conflictResolutionResults.UsedProjectResources, clipboardModel.CostScheduleItems);

            ClipboardItemResourceIdReplacer.MapPastedResourceIdToProjectResourceId(conflictResolutionResults.UsedProjectResources, clipboardModel.Matrices);

            // The resource schedule details are updated from the whole resolution result, not just
            // UsedProjectResources.
            ClipboardItemResourceIdReplacer.UpdateClipboardModelReferencedResourceIds(clipboardModel.ResourceScheduleDetails, conflictResolutionResults);

            // Currencies are passed to the provider only when resolution returned at least one.
            if (conflictResolutionResults.Currencies.Any())
            {
                _currencyProvider.UpdatePastedCurrencies(conflictResolutionResults.Currencies);
            }

            // The OperationHandler on this request is read at the end of Paste to run the
            // operation.
            var request = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(request, true);

            // Direct items are converted to overhead item models; IsSourceItemsDirect records that
            // they came from a direct schedule.
            var coreRequest = new OverheadCostSchedulePasteRequest
            {
                LineNumber          = pasteData.InsertAtLineNumber,
                CostScheduleItems   = clipboardModel.CostScheduleItems.Select(i=>i.ToOverheadItemClipboardModel()).ToList(),
                NewGlobalDefines    = conflictResolutionResults.Globals,
                IsSourceItemsDirect = true,
            };

            // When resolution excludes code set allocations, an empty code model is passed in
            // place of the clipboard's code details.
            var codeClipboardModel = conflictResolutionResults.IncludeCodeSetAllocations
                                         ? clipboardModel.CodeScheduleDetails
                                         : new CodeScheduleClipboardModel();

            // Both matrix requests share the same global define and take-off resolutions. One
            // carries MatricesToPaste and the other MatricesToUpdate.
            var operation = _pasteOperationFactory(lockScope,
                                                   new MatricesPasteRequestDto
                                                   {
                                                       Matrices = conflictResolutionResults.MatricesToPaste,
                                                       GlobalDefineResolutions = conflictResolutionResults.Globals,
                                                       TakeOffSetResolutions = conflictResolutionResults.TakeOffs,
                                                   },
                                                   new MatricesPasteRequestDto
                                                   {
                                                       Matrices = conflictResolutionResults.MatricesToUpdate,
                                                       GlobalDefineResolutions = conflictResolutionResults.Globals,
                                                       TakeOffSetResolutions = conflictResolutionResults.TakeOffs,
                                                   },
                                                   conflictResolutionResults.TakeOffs,
                                                   conflictResolutionResults.Resources,
                                                   conflictResolutionResults.Templates,
                                                   coreRequest,
                                                   codeClipboardModel,
                                                   conflictResolutionResults.CarbonProfiles);

            // Executes the built operation through the handler obtained from the published
            // request.
            request.OperationHandler.Execute(operation);
        }
    }
}
