using Calretec.ExpertEstimation.Client.HelperServices.CostEstimates;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.QuestionDefines.Actions
{
    /// <summary>
    /// Starts editing the question defines; the actions of each parent kind add whether the
    /// parent's state lets its estimate be edited.
    /// </summary>
    public abstract class EditAction : EditActionBase
    {
        protected EditAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider,
            ICostEstimateClientHelperService costEstimateClientHelperService)
            : base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
        {
            CostEstimateClientHelperService = costEstimateClientHelperService;
        }

        protected ICostEstimateClientHelperService CostEstimateClientHelperService { get; }
    }
}
