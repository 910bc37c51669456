using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.ManagedDefines;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Saves the edited defines through the screen of the lock scope; editing ends only when the
    /// screen handled the save.
    /// </summary>
    public abstract class ManagedDefinesSaveActionBase : SaveEditActionBase
    {
        protected ManagedDefinesSaveActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        public override bool DoSave()
        {
            var request = new SaveManagedDefinesClientRequest(LockScope);
            ClientEventBroker.PublishClientRequest(request, false);
            return request.IsHandled;
        }
    }
}
