/*
 * Handles a drop of a resource schedule dragged from the current project onto a direct cost
 * schedule item. It takes the first first-level resource id from the dropped data, looks it up
 * among local resources and, if found, assigns that resource's id to the target item.
 */
using Calretec.ExpertEstimation.Client.Features.DragAndDrop;
using Calretec.ExpertEstimation.Client.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClipboardModel;

using System;
using System.Linq;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostSchedules.Direct.DragDropStrategies
{
    [DragDropStrategy(DragDropDataFormats.CurrentProjectResource, DropOperation.Unspecified)]
    public class DropResourceScheduleFromCurrentProject : DragDropStrategy<DropData<DirectCostScheduleItemViewModel, ResourceScheduleClipboardModel>>
    {
        private readonly IClientEventBroker _clientEventBroker;
        private readonly IResourceProvider _resourceProvider;

        public DropResourceScheduleFromCurrentProject(IClientEventBroker clientEventBroker, IResourceProvider resourceProvider)
        {
            _clientEventBroker = clientEventBroker;
            _resourceProvider = resourceProvider;
        }

        public override void HandleDroppedData(Guid lockScope, DropData<DirectCostScheduleItemViewModel, ResourceScheduleClipboardModel> dropData)
        {
            // The lookup is fetched before the null check, so it runs even when there is no
            // target.
            var localResourcesById = _resourceProvider.GetLocalResourcesById();
            if (dropData.Target is not null)
            {
                // Only the first entry's key is used; First() throws InvalidOperationException if
                // the collection is empty.
                var firstResourceId = dropData.SourceData.FirstLevelResourceNamesById.First().Key;
                // If the id is not a local resource, the target keeps its current ResourceId.
                if (localResourcesById.TryGetValue(firstResourceId, out var sourceResource))
                    dropData.Target.ResourceId = sourceResource.Id;
            }
        }
    }
}
