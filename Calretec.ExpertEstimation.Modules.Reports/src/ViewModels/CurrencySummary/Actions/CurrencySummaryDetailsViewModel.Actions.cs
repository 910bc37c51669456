/*
 * Registers the same two shared report actions for a second view. These classes use a different
 * view id and place both actions in RibbonGroup.Actions0. They repeat the class names used for the
 * currency analysis view. The two sets are kept apart only by their namespaces.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.CurrencySummary.Actions
{
    /// <summary>
    /// The index 0 here and 1 on the save action separate the two actions. They share one view id
    /// and one group.
    /// </summary>
    [RibbonOwnerViewId("7D92B084-F621-48F8-8975-21BE444447FF")]
    [RibbonGroup(RibbonGroup.Actions0, 0)]
    public class RefreshDataAction : Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }

    [RibbonOwnerViewId("7D92B084-F621-48F8-8975-21BE444447FF")]
    [RibbonGroup(RibbonGroup.Actions0, 1)]
    public class SaveReportConfigurationAction : Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// The parameters must match the base constructor, which receives all three dependencies
        /// unchanged.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
