/*
 * Pastes resources copied from a resource schedule and is registered as the paste strategy for the
 * resource clipboard format. Paste reads the schedule from the clipboard, optionally upper-cases
 * resource names and runs conflict resolution. It then remaps referenced resource ids, records
 * pasted currencies and runs one PasteResourcesOperation built from the resolution result. That
 * operation runs through a handler obtained by publishing a client request scoped to the caller's
 * lock scope.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.Features.CopyPaste;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Common;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.Client.ViewModels.Resources.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Dtos.CodeSets.Command;
using Calretec.ExpertEstimation.Client.Infrastructure.Clipboard;
using Calretec.ExpertEstimation.Client.Features.CopyPaste.Resource;
using Calretec.ExpertEstimation.Extensions;

namespace Calretec.ExpertEstimation.Client.ViewModels.Resources.CopyPasteStrategies
{
    [PasteStrategy(ClipboardDataFormats.Resource)]
    public class AltPasteResources : PasteStrategy<PasteData<ResourceItemViewModel>> 
    {
        private readonly IClipboardManager _clipboard;
        private readonly IAllResourceConflictResolutionProcessor _conflictResolutionProcessor;

        private readonly IClientEventBroker _clientEventBroker;
        private readonly PasteResourcesOperation.Factory _pasteOperationFactory;
        private readonly ICurrencyProvider _currencyProvider;
        private readonly ICurrentProjectInformationProvider _currentProjectInformationProvider;

        public AltPasteResources(
            IClipboardManager clipboard,
            IAllResourceConflictResolutionProcessor conflictResolutionProcessor,
            IClientEventBroker clientEventBroker,
            PasteResourcesOperation.Factory pasteOperationFactory,
            ICurrencyProvider currencyProvider,
            ICurrentProjectInformationProvider currentProjectInformationProvider)
        {
            _clipboard = clipboard;
            _conflictResolutionProcessor = conflictResolutionProcessor;
            _clientEventBroker = clientEventBroker;
            _pasteOperationFactory = pasteOperationFactory;
            _currencyProvider = currencyProvider;
            _currentProjectInformationProvider = currentProjectInformationProvider;
        }

        /// <summary>
        /// lockScope scopes both the paste operation and the request for its handler.
        /// </summary>
        public override void Paste(Guid lockScope, PasteData<ResourceItemViewModel> pasteData)
        {
            // The schedule is read under the string name of the Resource format, and a null result
            // means the clipboard holds something else.
            var resourceSchedule = _clipboard.GetCurrentClipboardContents().GetDataOfTypeEx<ResourceScheduleClipboardModel>(ClipboardDataFormats.Resource.ToString());

            if (resourceSchedule == null)
            {
                throw new System.InvalidOperationException("Clipboard data does not match paste definition.");
            }

            //Re-apply enforce uppper case resource names
            if (_currentProjectInformationProvider.EnforceUpperCaseResourceNames)
            {
                // Applied before conflict resolution, so the resolver sees the upper-case names.
                ResourceClipboardDataUpdater.ResourceClipboardModelNamesToUpper(resourceSchedule.ResourceScheduleDetails.Resources);                
            }

            var conflictResults = _conflictResolutionProcessor.ResolveAnyConflicts(resourceSchedule);
            // The pattern also matches a null result. Paste therefore returns without changes
            // unless the processor returns a result whose HasConflicts is true.
            if (conflictResults is not { HasConflicts: true })
            {
                return;
            }

            // Code sets from the clipboard are pasted only when the resolution result asks for
            // them. Otherwise an empty array is passed.
            var codeSetPasteRequests = conflictResults.IncludeCodeSetAllocations
                ? resourceSchedule.CodeScheduleDetails.CodeSets.Select(cs => new CodeSetPasteRequest
                {
                    CodeSet = cs
                }).ToArray()
                : Array.Empty<CodeSetPasteRequest>();

            // Rewrites resource ids referenced inside the clipboard model using the resolution
            // result, before the operation is built from that result.
            ClipboardItemResourceIdReplacer.UpdateClipboardModelReferencedResourceIds(resourceSchedule, conflictResults);

            if (conflictResults.Currencies.Any())
            {
                // Skipped when no currencies came with the paste.
                _currencyProvider.UpdatePastedCurrencies(conflictResults.Currencies);
            }

            // Globals, templates and take-offs are copied to arrays here, while resources and
            // carbon profiles are passed as the result holds them.
            var pasteOperation = _pasteOperationFactory.Invoke(lockScope, conflictResults.Resources, conflictResults.Globals.ToArray(),
                conflictResults.Templates.ToArray(), conflictResults.TakeOffs.ToArray(), codeSetPasteRequests, conflictResults.CarbonProfiles);

            var projectScopeRequest = new OperationHandlerClientRequest(lockScope);
            // The handler is read from the request after publishing, so whoever handles the
            // request during PublishClientRequest is expected to fill it in.
            _clientEventBroker.PublishClientRequest(projectScopeRequest);
            projectScopeRequest.OperationHandler.Execute(pasteOperation);
        }
    }
}
