/*
 * Carries the ViewModel of an activated tab. It is set by the constructor and held by reference,
 * and the public setter allows later replacement.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture
{
    public class TabActivatedClientMessage : ClientMessageBase
    {
        public ViewModel ViewModel { get; set; }

        public TabActivatedClientMessage(ViewModel viewModel)
        {
            ViewModel = viewModel;
        }
    }
}
