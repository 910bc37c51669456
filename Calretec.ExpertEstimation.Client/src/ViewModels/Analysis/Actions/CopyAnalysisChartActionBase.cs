/*
 * Publishes a chart-copy request on the client event broker when the ribbon button runs, carrying
 * the action's lock scope. The action does no copying itself and reads nothing back, so whatever
 * handles the request does the work. Concrete actions only supply the constructor dependencies.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.Analysis.Actions
{
    /// <summary>
    /// Asks the chart of this lock scope to copy itself to the clipboard.
    /// </summary>
    [RibbonCaption("Copy Chart")]
    [RibbonGlyph("Copy")]
    [RibbonToolTip("Copies the chart to the clipboard as a picture.")]
    public abstract class CopyAnalysisChartActionBase : DirectActionBase, IButtonAction
    {
        private readonly IClientEventBroker _clientEventBroker;

        protected CopyAnalysisChartActionBase(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider,
            IClientEventBroker clientEventBroker)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            // LockScope is read when the button is clicked, not at construction, so the request
            // targets whatever scope the action holds at that moment. The request object is not
            // kept or inspected afterwards, unlike the table-view actions, which read their
            // request back.
            _clientEventBroker.PublishClientRequest(new CopyAnalysisChartClientRequest(LockScope), true);
        }
    }
}
