/*
 * Is the abstract base for provider status messages and holds a ProviderLoadedStatus. Its
 * constructor is protected, so only subclasses supply the status, though the setter stays public.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture
{
    public abstract class ProviderLoadedStatusChangedMessage : ClientMessageBase
    {
        public ProviderLoadedStatus Status { get; set; }

        protected ProviderLoadedStatusChangedMessage(ProviderLoadedStatus status)
        {
            Status = status;
        }
    }
}
