/*
 * Matrix-specific provider loading status message. It adds no members and passes the
 * ProviderLoadedStatus value straight to ProviderLoadedStatusChangedMessage.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Enums;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Architecture;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages.Matrices
{
    public class MatrixProviderLoadingStatusChangedClientMessage : ProviderLoadedStatusChangedMessage 
    {
        public MatrixProviderLoadingStatusChangedClientMessage(ProviderLoadedStatus status)
          : base(status) { }
    }
    
}
