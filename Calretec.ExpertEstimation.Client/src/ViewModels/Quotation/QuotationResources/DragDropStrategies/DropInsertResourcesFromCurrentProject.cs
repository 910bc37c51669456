/*
 * Inserts resources dragged from the current project into the quotation resource list. The dragged
 * resource IDs are looked up in the local resource map, and when any match, one insert request
 * carries them together with the target row's ID and the drop line number.
 */
using System;
using System.Linq;
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.QuotationResources;
using Calretec.ExpertEstimation.ClientInfrastructure.Models.Resources;
using Calretec.ExpertEstimation.ClipboardModel;

namespace Calretec.ExpertEstimation.Client.ViewModels.Quotation.QuotationResources.DragDropStrategies
{
    [DragDropStrategy(DragDropDataFormats.CurrentProjectResource, DropOperation.Insert)]
    public class DropInsertResourcesFromCurrentProject : DragDropStrategy<DropData<QuotationResourceViewModel, ResourceScheduleClipboardModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IResourceProvider _resourceProvider;

        public DropInsertResourcesFromCurrentProject(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider)
        {
            _clientEventBroker = clientEventBroker;
            _resourceProvider = resourceProvider;
        }

        public override void HandleDroppedData(Guid lockScope, DropData<QuotationResourceViewModel, ResourceScheduleClipboardModel> dropData)
        {
            var localResources = _resourceProvider.GetLocalResourcesById();

            // Keeps the drag's original ID order and skips IDs with no local resource instead of
            // failing the lookup.
            var resourcesToInsert = dropData.SourceData.OriginalResourceOrderById.Where(r => localResources.ContainsKey(r)).Select(r => localResources[r])
                .ToArray();

            if (resourcesToInsert.Any())
            {
                // Nothing is published when no ID matched, and Target?.Id passes null when the
                // drop has no target row.
                _clientEventBroker.PublishClientRequest(new InsertMultipleResourcesClientRequest(lockScope, dropData.Target?.Id, resourcesToInsert, dropData.InsertAtLineNumber), true);
            }
        }
    }
}
