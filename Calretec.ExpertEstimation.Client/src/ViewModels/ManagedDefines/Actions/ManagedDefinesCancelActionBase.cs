/*
 * Base for the cancel actions of the managed define screens. It forwards the broker, security and
 * edition providers to CancelEditActionBase and keeps the cost estimate helper service for derived
 * actions.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Cancels editing of the managed defines (the screen reloads the saved defines).
    /// </summary>
    public abstract class ManagedDefinesCancelActionBase : CancelEditActionBase
    {
        protected ManagedDefinesCancelActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider, ICostEstimateClientHelperService costEstimateClientHelperService)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            CostEstimateClientHelperService = costEstimateClientHelperService;
        }

        /// <summary>
        /// Set once in the constructor and read-only. Nothing in this class calls it, so any use is
        /// in derived actions.
        /// </summary>
        protected ICostEstimateClientHelperService CostEstimateClientHelperService { get; }
    }
}
