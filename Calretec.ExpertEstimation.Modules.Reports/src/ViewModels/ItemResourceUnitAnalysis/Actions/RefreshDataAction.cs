/*
 * Binds the shared refresh action from ViewModels.Actions to one report view's ribbon without
 * adding any behaviour. The two class attributes hold everything specific to it: the owner view ID
 * and the ReportItemResourceUnitAnalysis group, with 0 as the group's second argument.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ItemResourceUnitAnalysis.Actions
{
    /// <summary>
    /// Действие "Обновить"
    /// </summary>
    [RibbonOwnerViewId("CB88838E-4B5B-4982-B967-2B968E851654")]
    [RibbonGroup(RibbonGroup.ReportItemResourceUnitAnalysis,
        0)]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Passes the event broker, security provider and edition provider to the base constructor
        /// unchanged. The class keeps no state of its own, so this parameter list must follow the
        /// base constructor's.
        /// </summary>
        public RefreshDataAction(
            IClientEventBroker clientEventBroker, 
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
