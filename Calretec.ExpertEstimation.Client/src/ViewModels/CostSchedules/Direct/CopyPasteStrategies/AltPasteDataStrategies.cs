/*
 * Handles pasting into a direct cost schedule for two clipboard formats, each strategy tagged with
 * its format through the PasteStrategy attribute. The cost estimate strategy only supplies its
 * base class with the clipboard model read under the CostEstimate format. The schedule item
 * strategy reads its own clipboard model and checks it, then optionally uppercases resource names
 * and resolves conflicts with the project. It then rewrites pasted resource ids to project
 * resource ids and pushes any pasted currencies. Last, it publishes an operation handler request
 * under the lock scope and executes one paste operation built from the resolved data. These steps
 * run in a fixed order, because each later step reads the clipboard model as the earlier steps
 * left it.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.CopyPasteStrategies
{
    using System;
    using System.Linq;

    using Calretec.ExpertEstimation.Client.Features.CopyPaste;
    using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
    using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostEstimate;
    using Calretec.ExpertEstimation.Client.Features.CopyPaste.CostSchedule;
    using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
    using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
    using Calretec.ExpertEstimation.Client.Providers;
    using Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.Operations;
    using Calretec.ExpertEstimation.ClientInfrastructure;
    using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
    using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
    using Calretec.ExpertEstimation.ClientInfrastructure.Extensions;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Interfaces;
    using Calretec.ExpertEstimation.ClipboardModel;
    using Calretec.ExpertEstimation.Dtos.Projects;
    using Calretec.ExpertEstimation.WebServices.Contracts;
    using Calretec.ExpertEstimation.WebServices.DirectCostSchedule;
    using Calretec.ExpertEstimation.WebServices.Matrices;

    /// <summary>
    /// Represents a strategy that handles the paste operation for cost estimate lines into a direct cost schedule.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.CostEstimate)]
    public class AltPasteCostEstimateLines : PasteCostEstimateLinesBaseStrategy<PasteData<DirectCostScheduleItemViewModel>>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AltPasteCostEstimateLines"/> class.
        /// </summary>
        /// <param name="resourceProvider">
        /// The resourceProvider.
        /// </param>
        /// <param name="clientEventBroker">
        /// The clientEventBroker.
        /// </param>
        /// <param name="pasteOperationFactory">
        /// The pasteOperationFactory.
        /// </param>
        /// <param name="conflictResolutionProcessor">
        /// The conflictResolutionProcessor.
        /// </param>
        /// <param name="globalDefineCommandService">
        /// The globalDefineCommandService.
        /// </param>
        /// <param name="matricesCommandService">
        /// The matricesCommandService.
        /// </param>
        /// <param name="takeOffSetCommandService">
        /// The takeOffSetCommandService.
        /// </param>
        /// <param name="globalDefinesProvider">
        /// The globalDefinesProvider.
        /// </param>
        /// <param name="currencyProvider">
        /// The currencyProvider.
        /// </param>
        /// <param name="pasteDataCheck">
        /// The pasteDataCheck.
        /// </param>
        /// <param name="clipboardManager">
        /// The clipboardManager.
        /// </param>
        /// <param name="costEstimateClientHelperService">
        /// The costEstimateClientHelperService.
        /// </param>
        /// <param name="currentProjectInformationProvider">
        /// Current Project Information Provider.
        /// </param>
        /// <param name="carbonProfileCommandService">
        /// The carbonProfileCommandService.
        /// </param>
        public AltPasteCostEstimateLines(
            IResourceProvider resourceProvider,
            IClientEventBroker clientEventBroker,
            PasteCostEstimateLinesOperation.Factory pasteOperationFactory,
            ICostScheduleCostEstimateConflictResolutionProcessor conflictResolutionProcessor,
            IGlobalDefineCommandService globalDefineCommandService,
            IMatricesCommandService matricesCommandService,
            ITakeOffSetCommandService takeOffSetCommandService,
            IGlobalDefinesProvider globalDefinesProvider,
            ICurrencyProvider currencyProvider,
            IPasteDataCheck pasteDataCheck,
            IClipboardManager clipboardManager,
            ICostEstimateClientHelperService costEstimateClientHelperService,
            ICurrentProjectInformationProvider currentProjectInformationProvider,
            ICarbonProfileCommandService carbonProfileCommandService)
           : base(
                   resourceProvider,
                   clientEventBroker,
                   pasteOperationFactory,
                   conflictResolutionProcessor,
                   globalDefineCommandService,
                   matricesCommandService,
                   takeOffSetCommandService,
                   globalDefinesProvider,
                   currencyProvider,
                   pasteDataCheck,
                   clipboardManager,
                   costEstimateClientHelperService,
                   currentProjectInformationProvider,
            carbonProfileCommandService)
        {
        }

        /// <inheritdoc />
        protected override CostEstimateClipboardModel GetEstimateClipboardModel()
        {
            // The base strategy gets its pasted lines through this override. It reads the model
            // stored under the enum's string name, which is the same format named in this class's
            // PasteStrategy attribute.
            return ClipboardManager.GetCurrentClipboardContents().GetDataOfTypeEx<CostEstimateClipboardModel>(ClipboardDataFormats.CostEstimate.ToString());
        }
    }

    /// <summary>
    /// Represents a strategy that handles the paste operation for data of type <see cref="DirectCostScheduleItemViewModel"/>.
    /// </summary>
    [PasteStrategy(ClipboardDataFormats.DirectCostScheduleItem)]
    public class AltPasteDirectCostScheduleItem : PasteStrategy<PasteData<DirectCostScheduleItemViewModel>>
    {
        private readonly IClipboardManager _clipboardManager;
        private readonly PasteScheduleItemsOperation.Factory _pasteOperationFactory;
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IPasteDataCheck _pasteDataCheck;
        private readonly IAllCostScheduleConflictResolutionProcessor _conflictResolutionProcessor;
        private readonly ICurrencyProvider _currencyProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        /// <summary>
        /// Set once in the constructor and not refreshed afterwards, so a paste compares against
        /// the project that was current when this strategy was created.
        /// </summary>
        private Guid? _currentProjectId;

        /// <summary>
        /// Initializes a new instance of the <see cref="AltPasteDirectCostScheduleItem"/> class.
        /// </summary>
        /// <param name="clipboardManager">The <see cref="IClipboardManager"/> instance.</param>
        /// <param name="pasteOperationFactory">The <see cref="PasteScheduleItemsOperation"/> instance.</param>
        /// <param name="clientEventBroker">The <see cref="IClientEventBroker"/> instance.</param>
        /// <param name="pasteDataCheck">The <see cref="IPasteDataCheck"/> instance.</param>
        /// <param name="conflictResolutionProcessor">The <see cref="IAllCostScheduleConflictResolutionProcessor"/> instance.</param>
        /// <param name="currencyProvider">The <see cref="ICurrencyProvider"/> instance.</param>
        /// <param name="currentProject">The current project.</param>
        /// <param name="currentProjectInformationProvider">Current Project Information Provider.</param>
        public AltPasteDirectCostScheduleItem(
            IClipboardManager clipboardManager,
            PasteScheduleItemsOperation.Factory pasteOperationFactory,
            IClientEventBroker clientEventBroker,
            IPasteDataCheck pasteDataCheck,
            IAllCostScheduleConflictResolutionProcessor conflictResolutionProcessor,
            ICurrencyProvider currencyProvider,
            ICurrentProject currentProject,
            ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            this._clipboardManager = clipboardManager;
            this._pasteOperationFactory = pasteOperationFactory;
            this._clientEventBroker = clientEventBroker;
            this._pasteDataCheck = pasteDataCheck;
            this._conflictResolutionProcessor = conflictResolutionProcessor;
            this._currencyProvider = currencyProvider;
            this._currentProjectInformationProvider = currentProjectInformationProvider;

            // If the current project has no id, the project comparison in Paste is skipped and
            // item notes are never attached to the request.
            this._currentProjectId = currentProject.Id;
        }

        /// <summary>
        /// Pastes the specified data.
        /// </summary>
        /// <param name="lockScope">The lock scope.</param>
        /// <param name="pasteData">The data to be pasted.</param>
        public override void Paste(Guid lockScope, PasteData<DirectCostScheduleItemViewModel> pasteData)
        {
            // Reads the clipboard model stored under the DirectCostScheduleItem format name. Every
            // later step reads and modifies this one model instance.
            var clipboardModel = this._clipboardManager.GetCurrentClipboardContents().GetDataOfTypeEx<DirectCostScheduleClipboardModel>(ClipboardDataFormats.DirectCostScheduleItem.ToString());

            // Invalid clipboard data ends the paste silently. No conflict resolution runs, no
            // currency is updated and no request is published.
            if (this._pasteDataCheck.HasInvalidData(clipboardModel))
            {
                return;
            }

            // Uppercasing runs before conflict resolution, so the resolver compares the pasted
            // resource names in their uppercased form.
            if (this._currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                ResourceClipboardDataUpdater.ResourceClipboardModelNamesToUpper(clipboardModel.ResourceScheduleDetails.Resources);
            }

            // The results drive the rest of the paste. They supply the resources, matrices,
            // take-offs, templates, globals, currencies and carbon profiles that go into the
            // request and the operation.
            var conflictResolutionResults = this._conflictResolutionProcessor.ResolveAnyConflicts(clipboardModel);

            // A null result stops the paste here, before any id mapping, currency update or
            // request publication.
            if (conflictResolutionResults == null)
            {
                return;
            }

            ClipboardItemResourceIdReplacer.MapPastedResourceIdToProjectResourceId(conflictResolutionResults.UsedProjectResources, clipboardModel.CostScheduleItems);
            ClipboardItemResourceIdReplacer.MapPastedResourceIdToProjectResourceId(conflictResolutionResults.UsedProjectResources, clipboardModel.Matrices);

            // Brings the resource ids referenced in the pasted resource schedule details in line
            // with the resolution results.
            ClipboardItemResourceIdReplacer.UpdateClipboardModelReferencedResourceIds(clipboardModel.ResourceScheduleDetails, conflictResolutionResults);

            // The currency provider is only updated when conflict resolution returned at least one
            // currency.
            if (conflictResolutionResults.Currencies.Any())
            {
                this._currencyProvider.UpdatePastedCurrencies(conflictResolutionResults.Currencies);
            }

            // The handler that runs the paste at the end is read from this request's
            // OperationHandler, so the request is created with the same lock scope as the
            // operation.
            var request = new OperationHandlerClientRequest(lockScope);

            // Published before the paste operation is built, and the handler used at the end is
            // taken from this same request object.
            this._clientEventBroker.PublishClientRequest(request, true);

            // The items are inserted at the target line number given by the paste data. ToList
            // takes a snapshot of the already remapped items, and the new global defines come from
            // the conflict resolution.
            var costScheduleRequest = new DirectCostSchedulePasteRequest
            {
                LineNumber = pasteData.InsertAtLineNumber,
                CostScheduleItems = clipboardModel.CostScheduleItems.ToList(),
                NewGlobalDefines = conflictResolutionResults.Globals,
            };

            // Item notes travel only when the current project id is known and differs from the
            // project the items were copied from. For example, copying and pasting inside the same
            // project leaves ItemNotes unset. Copying from another project attaches the notes
            // taken from the clipboard model.
            if (this._currentProjectId.HasValue && this._currentProjectId.Value != clipboardModel.ProjectId)
            {
                costScheduleRequest.ItemNotes = clipboardModel.ItemNotes;
            }

            // The factory receives two matrix DTOs, one for matrices to paste new and one for
            // matrices to update, and both carry the same global define and take-off resolutions.
            // Code schedule details are included only when the resolution asks for code set
            // allocations. Otherwise an empty code schedule model is passed instead of the
            // clipboard's details.
            var operation = this._pasteOperationFactory(
                lockScope,
                new MatricesPasteRequestDto() { Matrices = conflictResolutionResults.MatricesToPaste, GlobalDefineResolutions = conflictResolutionResults.Globals, TakeOffSetResolutions = conflictResolutionResults.TakeOffs },
                new MatricesPasteRequestDto() { Matrices = conflictResolutionResults.MatricesToUpdate, GlobalDefineResolutions = conflictResolutionResults.Globals, TakeOffSetResolutions = conflictResolutionResults.TakeOffs },
                conflictResolutionResults.TakeOffs.ToArray(),
                conflictResolutionResults.Resources.ToArray(),
                conflictResolutionResults.Templates.ToArray(),
                costScheduleRequest,
                conflictResolutionResults.IncludeCodeSetAllocations ? clipboardModel.CodeScheduleDetails : new CodeScheduleClipboardModel(),
                conflictResolutionResults.CarbonProfiles);

            // Runs the assembled paste operation through the handler attached to the request that
            // was published for this lock scope.
            request.OperationHandler.Execute(operation);
        }
    }
}
