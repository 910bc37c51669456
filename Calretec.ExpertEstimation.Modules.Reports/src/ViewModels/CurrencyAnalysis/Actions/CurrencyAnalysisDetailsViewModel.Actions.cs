/*
 * Adds the shared report refresh and save-configuration actions to the ribbon of the view whose id
 * is given in the attributes. Neither class adds behaviour of its own. Each constructor only
 * passes the event broker, security provider and product edition provider to its base class. The
 * classes differ from their bases only by attributes that place them in RibbonGroup.Actions2.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencyAnalysis.Actions
{
    /// <summary>
    /// The refresh action takes index 0 and the save action takes index 1. Both use the same view
    /// id and group, so this index is the only attribute that tells them apart.
    /// </summary>
    [RibbonOwnerViewId("D57D6C3E-32E6-4804-BC2B-C689385D17AC")]
    [RibbonGroup(RibbonGroup.Actions2, 0)]
    public class RefreshDataAction : Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }

    [RibbonOwnerViewId("D57D6C3E-32E6-4804-BC2B-C689385D17AC")]
    [RibbonGroup(RibbonGroup.Actions2, 1)]
    public class SaveReportConfigurationAction : Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
