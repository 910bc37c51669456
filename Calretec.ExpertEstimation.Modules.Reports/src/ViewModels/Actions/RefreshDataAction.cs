/*
 * Base for ribbon buttons that, when pressed, publish a RefreshClientRequest through the client
 * event broker, scoped by the action's LockScope. Concrete report actions derive from it and
 * supply the broker, plus the security and edition providers that it hands on to DirectActionBase.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.Infrastructure;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions
{
    /// <summary>
    /// Base of each report's Refresh button: asks the report view in this action's scope to load its
    /// data again (the report view model answers the RefreshClientRequest).
    /// </summary>
    [RibbonCaption("Refresh")]
    [RibbonGlyph("Refresh")]
    [RibbonToolTip("Loads the report data again and rebuilds the report.")]
    public abstract class RefreshDataAction : DirectActionBase, IButtonAction, IRibbonAction
    {
        private readonly IClientEventBroker _clientEventBroker;

        protected RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            // A new request is built on each press. LockScope, inherited from DirectActionBase, is
            // read at that moment rather than captured in the constructor.
            _clientEventBroker.PublishClientRequest(new RefreshClientRequest(LockScope), true);
        }
    }
}
