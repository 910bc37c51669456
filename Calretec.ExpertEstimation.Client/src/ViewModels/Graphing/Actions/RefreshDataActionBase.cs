/*
 * A ribbon button base that, when executed, publishes a RefreshGraphDataClientRequest carrying the
 * action's LockScope through the client event broker. Derived actions supply the ribbon placement
 * and owner. This class only keeps the broker for publishing.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Graphing;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Graphing.Actions
{
    /// <summary>
    /// Asks the graph of this lock scope to load its data again.
    /// </summary>
    [RibbonCaption("Refresh")]
    [RibbonGlyph("Refresh")]
    [RibbonToolTip("Loads the graph data again and redraws the graph.")]
    public abstract class RefreshDataActionBase : DirectActionBase, IButtonAction
    {
        private readonly IClientEventBroker _clientEventBroker;

        protected RefreshDataActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            // A GraphViewModel reloads only when the request's ScopeId equals its own lock scope.
            // The refresh therefore reaches the graph sharing this action's scope, and graphs in
            // other scopes ignore it.
            _clientEventBroker.PublishClientRequest(new RefreshGraphDataClientRequest(LockScope), true);
        }
    }
}
