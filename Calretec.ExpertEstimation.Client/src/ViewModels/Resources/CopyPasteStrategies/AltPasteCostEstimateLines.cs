/*
 * Pastes copied cost estimate lines into the resource view by subclassing
 * PasteCostEstimateLinesBaseStrategy, which carries the paste logic and receives every injected
 * service through the constructor. The subclass adds no state of its own. Its one behavioural
 * change is where the clipboard model comes from: it reads typed data stored under the
 * CostEstimate format name from the current clipboard contents. The base type argument
 * PasteData<ResourceItemViewModel> ties this strategy to pastes aimed at resource items, matching
 * the other resource paste strategies.
 */
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
using Calretec.ExpertEstimation.WebServices.Contracts;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.CopyPasteStrategies
{
    /// <summary>
    /// Registered as the paste strategy for the cost estimate clipboard format.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.CostEstimate)]
    public class AltPasteCostEstimateLines : PasteCostEstimateLinesBaseStrategy<PasteData<ResourceItemViewModel>>
    {
        /// <summary>
        /// All dependencies pass straight to the base strategy. Only the way the clipboard model is
        /// read differs.
        /// </summary>
        public AltPasteCostEstimateLines(
            IResourceProvider resourceProvider,
            IClientEventBroker clientEventBroker,
            IResourceQueryService resourceQueryService,
            IGlobalDefineCommandService globalDefineCommandService,
            IGlobalDefinesProvider globalDefinesProvider,
            ITakeOffSetCommandService takeOffSetCommandService,
            ICurrencyProvider currencyProvider,
            IAllGroupResourceConflictResolutionProcessor conflictResolutionProcessor,
            PasteCostEstimateLinesOperation.Factory pasteOperationFactory,
            IPasteDataCheck pasteDataCheck,
            IClipboardManager clipboardManager,
            ICostEstimateClientHelperService costEstimateClientHelperService,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            ICarbonProfileCommandService carbonProfileCommandService)
            : base(
                  resourceProvider,
                  clientEventBroker,
                  resourceQueryService,
                  globalDefineCommandService,
                  globalDefinesProvider,
                  takeOffSetCommandService,
                  currencyProvider,
                  conflictResolutionProcessor,
                  pasteOperationFactory,
                  pasteDataCheck,
                  clipboardManager,
                  costEstimateClientHelperService,
                  currentProjectInformationProvider,
                  carbonProfileCommandService)
        {
        }

        /// <summary>
        /// Overrides the base strategy's hook for obtaining the cost estimate model. It takes a
        /// fresh snapshot of the clipboard on each call and asks it for a
        /// CostEstimateClipboardModel under the format's string name. Because GetDataOfTypeEx
        /// receives the target type, the result comes back already typed and the base logic needs
        /// no cast. Reading the clipboard at call time means a later copy replaces what an earlier
        /// call saw.
        /// </summary>
        protected override CostEstimateClipboardModel GetEstimateClipboardModel()
        {
            // The format name must match the one used when the cost estimate lines were copied, or
            // the typed data will not be found.
            return ClipboardManager.GetCurrentClipboardContents()
                                   .GetDataOfTypeEx<CostEstimateClipboardModel>(ClipboardDataFormats.CostEstimate.ToString());
        }
    }
}
