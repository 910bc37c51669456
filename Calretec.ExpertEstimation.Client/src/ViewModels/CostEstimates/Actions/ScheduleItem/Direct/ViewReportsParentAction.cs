using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
    using BaseActions;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Security;
    /// <summary>
    ///   This action provides logic for viewing a report based on the currently selected parent resource
    ///   based on the provided parent resource reporting definitions
    /// </summary>
    [RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52")]
    [RibbonGroup(RibbonGroup.OutputInfoItemView)]
    public class ViewReportsParentAction : ViewReportsParentActionBase
    {
        /// <summary>
        /// Both dependencies go straight to ViewReportsParentActionBase, where the report logic
        /// lives. This subclass only places it in the output group of the view it shares with the
        /// other schedule item actions.
        /// </summary>
        public ViewReportsParentAction
        (
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider
        )
            : base(
                  securityProvider,
                  productEditionProvider
                  )
        { }
    }
}
