using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Events.Requests;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Base of the ribbon buttons that open a report: asks the shell to show the report view of
    /// <typeparamref name="TReportViewModel"/> (a new tab, or the open one brought forward).
    /// Privilege and edition checks come from the attributes on the concrete action.
    /// </summary>
    public abstract class ReportViewRequestActionBase<TReportViewModel> : DirectActionBase, IButtonAction
    {
        protected ReportViewRequestActionBase(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
            EventBroker = eventBroker;
        }

        protected IClientEventBroker EventBroker { get; }

        public override void OnExecute()
        {
            EventBroker.PublishClientRequest(new ViewClientRequest(typeof(TReportViewModel)), true);
        }
    }
}
