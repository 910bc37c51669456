/*
 * Base for help buttons that publish a ViewSavvyHelpClientRequest through the event broker for a
 * help topic. Subclasses choose a different topic by overriding SavvyHelpTarget.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Enums.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SavvyHelp;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions
{
    /// <summary>
    /// Opens Savvy help on the cost estimate topic; help only reads, so it runs on read-only
    /// estimates and locked projects too.
    /// </summary>
    [RibbonCaption("Savvy Help")]
    [RibbonKeyTip("SH")]
    [RibbonGlyph("Help")]
    [RibbonToolTip("Show the Savvy help for cost estimates.")]
    public abstract class ViewSavvyHelpActionBase : ReadOnlyAwareDirectActionBase, IButtonAction
    {
        /// <summary>
        /// Keeps the broker for OnExecute. The security and edition providers go to the base.
        /// </summary>
        protected ViewSavvyHelpActionBase(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            ClientEventBroker = clientEventBroker;
        }

        /// <summary>
        /// Protected so subclasses can publish further requests on the same broker.
        /// </summary>
        protected IClientEventBroker ClientEventBroker { get; }

        /// <summary>
        /// The help topic shown.
        /// </summary>
        protected virtual SavvyHelpTarget SavvyHelpTarget => SavvyHelpTarget.CostEstimateWindow;

        public override bool CanExecuteWhenItemIsReadOnly => true;

        public override bool CanExecuteWhenProjectIsLocked => true;

        public override void OnExecute()
        {
            // SavvyHelpTarget is read at execution time, so a subclass override takes effect. The
            // request is published with the broker's default arguments, unlike the requests
            // published elsewhere with false.
            ClientEventBroker.PublishClientRequest(new ViewSavvyHelpClientRequest(SavvyHelpTarget));
        }
    }
}
