/*
 * Gives derived actions lazy access to the view model of their lock scope, requested over the
 * client event broker and cached once found.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Security;
using Serilog;

namespace Calretec.ExpertEstimation.ClientInfrastructure.Actions;

public abstract class ViewModelAwareActionBase<TViewModel> : ReadOnlyAwareDirectActionBase
    where TViewModel : ViewModel

{
    protected readonly IClientEventBroker ClientEventBroker;
    private TViewModel _viewModel;

    /// <summary>
    /// The request is repeated on each access until a non-null view model is cached. It returns
    /// null when the request is unhandled or its result is not a TViewModel.
    /// </summary>
    protected TViewModel ViewModel
    {
        get { return _viewModel ?? (_viewModel = GetViewModel()); }
    }

    protected ViewModelAwareActionBase(ISecurityProvider securityProvider,
                                                   IProductEditionProvider productEditionProvider,
                                                   IClientEventBroker clientEventBroker)
        : base(securityProvider, productEditionProvider)
    {
        ClientEventBroker = clientEventBroker;
    }

    private TViewModel GetViewModel()
    {
        // Unlike LayoutActionBase, this request passes only the lock scope and not the wanted
        // type, so the cast below is the only type check.
        var request = new GetViewModelClientRequest(LockScope);
        ClientEventBroker.PublishClientRequest(request);

        if (request.IsHandled)
        {
            _viewModel = request.ViewModel as TViewModel;
        }
        else
        {
            // An unhandled request is logged rather than thrown, and null is returned to the
            // caller.
            Log.Error("Unable to acquire {ViewModelType}view model.", typeof(TViewModel));
        }

        return _viewModel;
    }
}
