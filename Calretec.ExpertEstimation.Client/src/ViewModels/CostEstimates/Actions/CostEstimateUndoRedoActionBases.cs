using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Undo of the cost estimate screen; line changes are undone while the estimate is edited.
    /// </summary>
    public abstract class CostEstimateUndoActionBase : UndoActionBase
    {
        protected CostEstimateUndoActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }

    /// <summary>
    /// Redo of the cost estimate screen.
    /// </summary>
    public abstract class CostEstimateRedoActionBase : RedoActionBase
    {
        protected CostEstimateRedoActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
