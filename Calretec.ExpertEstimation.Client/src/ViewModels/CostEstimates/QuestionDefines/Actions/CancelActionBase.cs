/*
 * Cancel action for question define editing that adds access to the cost estimate helper service
 * for derived actions. Execution behavior is left to the derived and base classes.
 */
using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions
{
    /// <summary>
    /// Ends editing the question defines without saving them.
    /// </summary>
    public abstract class CancelActionBase : CancelEditActionBase
    {
        protected CancelActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider, ICostEstimateClientHelperService costEstimateClientHelperService)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
            // The service is stored for derived classes; this class does not call it.
            CostEstimateClientHelperService = costEstimateClientHelperService;
        }

        protected ICostEstimateClientHelperService CostEstimateClientHelperService { get; }
    }
}
