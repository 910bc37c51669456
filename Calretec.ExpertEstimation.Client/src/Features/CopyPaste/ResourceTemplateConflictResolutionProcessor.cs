/*
 * Resolves name clashes for pasted resource templates. It asks the resource query service which
 * clipboard templates conflict, then feeds those conflicts and the provider's existing templates
 * into a ResourceTemplateConflictResolver. The processor then shows a modal conflict dialog, built
 * by the view model factory around that resolver, while the resolver still reports conflicts. It
 * returns the resolver's paste requests, or null if the user cancels any dialog.
 */
using System.Collections.Generic;
using System.Linq;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.Client.Providers.ResourceCalculationSheet;
using Calretec.ExpertEstimation.ClipboardModel;
using Calretec.ExpertEstimation.Client.ViewModels.ResourceCalculationTemplatesConflictResolution;
using Calretec.ExpertEstimation.Dtos.Resources;
using Calretec.ExpertEstimation.Dtos.Resources.Query;
using Calretec.ExpertEstimation.WebServices.Contracts;

namespace Calretec.ExpertEstimation.Client.Features.CopyPaste
{
    public class ResourceTemplateConflictResolutionProcessor : IResourceTemplateConflictResolutionProcessor
    {
        private readonly IResourceQueryService _resourceQueryService;

        private readonly IResourceCalculationTemplatesProvider _provider;
        private readonly ConflictResolutionViewModel.Factory _resolutionViewModelFactory;
        private readonly IModalDialogProvider _modalDialogProvider;

        public ResourceTemplateConflictResolutionProcessor(
            IResourceQueryService resourceQueryService,
            IResourceCalculationTemplatesProvider provider,
            ConflictResolutionViewModel.Factory resolutionViewModelFactory,
            IModalDialogProvider modalDialogProvider)
        {
            _resourceQueryService = resourceQueryService;
            _provider = provider;
            _resolutionViewModelFactory = resolutionViewModelFactory;
            _modalDialogProvider = modalDialogProvider;
        }

        public IEnumerable<ResourceTemplatePasteRequest> ResolveAnyConflicts(ResourceTemplateClipboardModel[] clipboardModels)
        {
            var conflicts = _resourceQueryService.GetResourceTemplateConflicts(new GetResourceTemplateConflictsRequest()
                    { ResourceTemplateClipboardModels = clipboardModels.ToList() }).ResourceTemplateConflicts;

            // The provider's existing templates give the names that a keep-both rename must avoid.
            var conflictResolver = new ResourceTemplateConflictResolver(conflicts, clipboardModels, _provider.GetTemplates());
            // Each dialog is expected to answer the resolver's current conflict; the loop ends
            // only when the resolver reports none left.
            while (conflictResolver.HasMoreConflicts())
            {
                // The result is compared with true, so both false and null count as cancelling.
                if (_modalDialogProvider.ShowModal(_resolutionViewModelFactory(conflictResolver)) != true)
                {
                    // Callers must handle null here, which differs from an empty sequence when
                    // nothing needs pasting.
                    return null; // User cancels.
                }
            }

            return conflictResolver.GetResults();
        }
    }
}
