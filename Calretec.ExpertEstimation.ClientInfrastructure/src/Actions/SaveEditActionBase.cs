/*
 * Saves the current edit through the subclass's DoSave, then asks over the event broker to leave
 * edit mode with reason Save. That request is sent only when the save reports success; a failed
 * save leaves the view in edit mode.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions;

public abstract class SaveEditActionBase : IsEditingAwareDirectActionBase
{
    protected SaveEditActionBase(
        IClientEventBroker clientEventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(securityProvider, productEditionProvider)
    {
        ClientEventBroker = clientEventBroker;
    }

    protected IClientEventBroker ClientEventBroker
    {
        get => _clientEventBroker;
        private set
        {
            // Raises a property change notification only when a different broker instance is
            // assigned.
            if (_clientEventBroker == value) return;
            _clientEventBroker = value;
            NotifyOfPropertyChange();
        }
    }

    protected override bool OnlyExecutesWhenInEditMode => true;

    public abstract bool DoSave();

    public override void OnExecute()
    {
        bool saveSucceeded = DoSave();
        // Returning false skips the request, so the user stays in edit mode with the changes still
        // unsaved.
        if (!saveSucceeded) return;

        ClientEventBroker.PublishClientRequest(new ChangeIsEditingClientRequest(LockScope, ChangeIsEditingReason.Save));
    }

    private IClientEventBroker _clientEventBroker;
}
