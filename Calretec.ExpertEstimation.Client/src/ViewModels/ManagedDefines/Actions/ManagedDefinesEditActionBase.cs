/*
 * Base for the edit actions of the managed define screens. It adds no behaviour of its own and
 * passes the event broker, security, user settings and product edition providers on to
 * EditActionBase in the order that base expects.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions
{
    /// <summary>
    /// Starts editing the managed defines of the screen.
    /// </summary>
    public abstract class ManagedDefinesEditActionBase : EditActionBase
    {
        protected ManagedDefinesEditActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IUserSettingsProvider userSettingsProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, userSettingsProvider, productEditionProvider)
        {
        }
    }
}
