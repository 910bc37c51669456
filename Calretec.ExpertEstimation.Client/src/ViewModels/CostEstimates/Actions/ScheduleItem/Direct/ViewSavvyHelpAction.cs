/*
 * Registers the help-viewing command in the OutputHelpItemView ribbon group of the schedule item
 * view, and showing the help is left to ViewSavvyHelpActionBase.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Security;

    /// <summary>
    ///   This action provides logic for viewing the Help for a GenieDefine
    /// </summary>
    [RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52")]
    [RibbonGroup(RibbonGroup.OutputHelpItemView)]
    public class ViewSavvyHelpAction : ViewSavvyHelpActionBase
    {
        /// <summary>
        /// Hands the event broker, security provider and product edition provider to the base
        /// unchanged, and the class keeps no fields of its own.
        /// </summary>
        public ViewSavvyHelpAction
        (
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider
        )
            : base(
                  clientEventBroker,
                  securityProvider,
                  productEditionProvider
                  )
        { }
    }
}
