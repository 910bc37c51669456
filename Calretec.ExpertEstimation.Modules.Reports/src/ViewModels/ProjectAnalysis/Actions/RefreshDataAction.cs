/*
 * Makes the shared refresh-data action available on one specific view's ribbon and takes all of
 * its behavior from the base action.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ProjectAnalysis.Actions
{
    /// <summary>
    /// These attributes put this subclass in the Actions group of the ribbon owned by the view with
    /// this id.
    /// </summary>
    [RibbonOwnerViewId("9A4CA281-9588-47F3-A0D2-BA5CFE9F569B")]
    [RibbonGroup(RibbonGroup.Actions)]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Passes all three dependencies unchanged to the base constructor and adds no state of its
        /// own.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
