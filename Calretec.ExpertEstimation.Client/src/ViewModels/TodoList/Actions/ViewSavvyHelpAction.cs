/*
 * Opens SavvyHelp from the to-do list view's ribbon by publishing a help request on the client
 * event broker. Opening the help is left to whatever handles that request. Availability checks
 * come from ReadyAwareDirectActionBase.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using ClientInfrastructure.Actions;
    using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
    using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests.SavvyHelp;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
    using Calretec.ExpertEstimation.Security;
    using ClientInfrastructure.Content;
    using ClientInfrastructure.Enums.SavvyHelp;

    /// <summary>
    /// Unlike the other to-do list actions, no order argument is given to RibbonGroup here.
    /// </summary>
    [RibbonCaption("SavvyHelp")]
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGroup(RibbonGroup.SavvyHelp)]
    [RibbonGlyph("SavvyHelp", IconSize.Small)]
    [RibbonToolTip("View SavvyHelp.")]
    [RibbonKeyTip("SV")]
    public class ViewSavvyHelpAction : ReadyAwareDirectActionBase
    {
        /// <summary>
        /// Stored here because ReadyAwareDirectActionBase's constructor takes only the security and
        /// edition providers.
        /// </summary>
        private readonly IClientEventBroker _clientEventBroker;

        public ViewSavvyHelpAction(IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            // Always requests the to-do list window's help target. Nothing from the selection or
            // the list state is passed.
            _clientEventBroker.PublishClientRequest(new ViewSavvyHelpClientRequest(SavvyHelpTarget.ToDoListWindow));
        }
    }
}
