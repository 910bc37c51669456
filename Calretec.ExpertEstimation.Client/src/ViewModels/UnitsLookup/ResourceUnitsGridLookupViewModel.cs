/*
 * Switches a resource units lookup between the labor, resource and combined unit lists as the
 * focused item in a resource grid changes. It receives selection-change messages for resource
 * items and passes the chosen section to SetUnitSection. That call only re-points Items at a list
 * that is already filled, without querying the units provider again.
 */
using System;
using Calretec.ExpertEstimation.Client.Providers.Units;
using Calretec.ExpertEstimation.Client.ViewModels.Resources;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers.Units;
using Caliburn.Micro;


namespace Calretec.ExpertEstimation.Client.ViewModels.UnitsLookup
{
    public class ResourceUnitsGridLookupViewModel : ResourceUnitsLookupViewModel, IHandle<SelectionChangedClientMessage<ResourceItemViewModel>>
    {
        public delegate ResourceUnitsGridLookupViewModel ResourceGridFactory(UnitsSection unitsSection, Guid lockScope);

        public ResourceUnitsGridLookupViewModel(IClientEventBroker clientEventBroker, IUnitsProvider unitsProvider, 
            UnitsSection unitsSection, Guid lockScope) : base(clientEventBroker, unitsProvider, unitsSection, lockScope) {}

        public void Handle(SelectionChangedClientMessage<ResourceItemViewModel> message)
        {
            // With no focused item, for example after the grid selection is cleared, the combined
            // section is chosen, and GetItemsCollection answers it with the full unit list.
            if (message.FocusedItem == null)
            {
                SetUnitSection(UnitsSection.Resource | UnitsSection.Labor);
                return;
            }

            // Only Labour maps to Labor; every other resource type uses the Resource list.
            var unitsSection = message.FocusedItem.ResourceType == ResourceType.Labour ? UnitsSection.Labor : UnitsSection.Resource;

            SetUnitSection(unitsSection);
        }
    }
}
