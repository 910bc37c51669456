using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Messages;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions
{
    /// <summary>
    /// Base of each report's Save Configuration button: tells the report view in this action's scope
    /// to save its current options as a named report configuration (the report view model handles
    /// the SaveConfigurationClientMessage).
    /// </summary>
    [RibbonCaption("Save Configuration")]
    [RibbonGlyph("Save")]
    [RibbonToolTip("Saves the current report options as a named report configuration.")]
    public abstract class SaveReportConfigurationAction : DirectActionBase, IButtonAction, IRibbonAction
    {
        private readonly IClientEventBroker _clientEventBroker;

        protected SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            _clientEventBroker = clientEventBroker;
        }

        public override void OnExecute()
        {
            _clientEventBroker.PublishClientMessage(new SaveConfigurationClientMessage(LockScope));
        }
    }
}
