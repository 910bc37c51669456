/*
 * Handles resources dropped from another project's resource schedule. It optionally uppercases the
 * incoming names and runs manual conflict resolution on the clipboard model. It then rewrites that
 * model's referenced resource ids from the resolution results and registers any pasted currencies.
 * Finally it builds a paste operation from the resolved resources, globals, templates, take-offs,
 * code sets and carbon profiles, and runs it through an operation handler obtained by publishing a
 * client request. The resolution result gates all later steps: when it is null or its HasConflicts
 * flag is false, nothing is pasted.
 */
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Dtos.Projects;
using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.DragDropStrategies
{
    /// <summary>
    /// The attribute ties this strategy to the external project resource data format, with no
    /// specific drop operation.
    /// </summary>
    [DragDropStrategy(DragDropDataFormats.ExternalProjectResource, DropOperation.Unspecified)]
    public class DropResources : DragDropStrategy<DropData<ResourceItemViewModel, ResourceScheduleClipboardModel>>
    {
        /// <summary>
        /// All dependencies arrive through the constructor and are only read afterwards.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IAllResourceConflictResolutionProcessor _conflictResolutionProcessor;
        private readonly ICurrencyProvider _currencyProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;
        private readonly PasteResourcesOperation.Factory _pasteOperationFactory;

        public DropResources(
            IAllResourceConflictResolutionProcessor conflictResolutionProcessor,
            IClientEventBroker clientEventBroker,
            PasteResourcesOperation.Factory pasteOperationFactory,
            ICurrencyProvider currencyProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _conflictResolutionProcessor = conflictResolutionProcessor;
            _clientEventBroker = clientEventBroker;
            _pasteOperationFactory = pasteOperationFactory;
            _currencyProvider = currencyProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        public override void HandleDroppedData(Guid lockScope, DropData<ResourceItemViewModel, ResourceScheduleClipboardModel> dropData)
        {
            // A drop without a resource schedule model cannot be pasted, so it fails loudly rather
            // than silently doing nothing.
            if(dropData.SourceData == null)
                throw new InvalidOperationException("Clipboard data does not match paste definition.");

            // Uppercasing happens before conflict resolution, so the processor sees the names in
            // the form they will be pasted with.
            if(_currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                Features.CopyPaste.Common.ResourceClipboardDataUpdater.ResourceClipboardModelNamesToUpper(dropData.SourceData.ResourceScheduleDetails.Resources);
            }

            // Manual scope is passed to the processor, whose result drives every later step of the
            // paste.
            var conflictResults = _conflictResolutionProcessor.ResolveAnyConflicts(dropData.SourceData, ResolutionScope.Manual);
            // A null result or one whose HasConflicts is false ends the drop here, with no ids
            // rewritten and no operation run.
            if(conflictResults == null || !conflictResults.HasConflicts)
                return;

            // There is one request per code set in the clipboard model when the resolution asks
            // for code set allocations, otherwise an empty array, so the paste operation always
            // receives a non-null collection.
            var codeSetPasteRequests = conflictResults.IncludeCodeSetAllocations
                ? dropData.SourceData.CodeScheduleDetails.CodeSets.Select(cs => new CodeSetPasteRequest
                {
                    CodeSet = cs
                }).ToArray()
                : [];

            // Resource ids referenced inside the clipboard model are rewritten from the resolution
            // results before the operation is built.
            ClipboardItemResourceIdReplacer.UpdateClipboardModelReferencedResourceIds(dropData.SourceData, conflictResults);

            if (conflictResults.Currencies.Any())
            {
                // Only currencies reported by the resolution are sent to the provider, and the
                // call is skipped when there are none.
                _currencyProvider.UpdatePastedCurrencies(conflictResults.Currencies);
            }

            var operation = _pasteOperationFactory(lockScope, conflictResults.Resources, conflictResults.Globals.ToArray(), conflictResults.Templates.ToArray(), conflictResults.TakeOffs.ToArray(), codeSetPasteRequests, conflictResults.CarbonProfiles);

            // OperationHandler is read from the request straight after publishing, so a subscriber
            // is expected to set it during PublishClientRequest, within the same lock scope.
            var request = new OperationHandlerClientRequest(lockScope);
            _clientEventBroker.PublishClientRequest(request);

            request.OperationHandler.Execute(operation);
        }
    }
}
