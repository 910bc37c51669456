/*
 * Reuses the base refresh-data action without changing its behaviour, and adds only attributes
 * that place it on one ribbon view and a constructor that passes the base its required services.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Ribbon = Calretec.ExpertEstimation.ClientInfrastructure.Ribbon;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisons.Actions
{
    /// <summary>
    /// Shares the Column4 group and owner view GUID with SaveReportConfigurationAction, which
    /// carries 1 where this carries 0.
    /// </summary>
    [Ribbon.Attributes.RibbonGroup(RibbonGroup.Column4, 0)]
    [Ribbon.Attributes.RibbonOwnerViewId("1975E806-D38C-41BD-8D67-AA43EE3559F6")]
    public class RefreshDataAction : ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Forwards the event broker, security provider and edition provider to the base unchanged.
        /// </summary>
        public RefreshDataAction(
            IClientEventBroker clientEventBroker, 
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider) { }
    }
}
