using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.Enums;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Direct
{
    /// <summary>
    /// The owner view id here is different from the id shared by all the Resource actions.
    /// </summary>
    [RibbonOwnerViewId("ACFE8600-C15A-4A43-B477-0DEB08A9DB52")]
    [RibbonGroup(RibbonGroup.ScheduleCreateAndOpenSubgroup, 8)]
    public class ViewDirectScheduleManagedDefinesAction : ViewScheduleManagedDefinesActionBase
    {
        /// <summary>
        /// This class only adds the fixed CostScheduleType.DirectCostSchedule passed to the base. The other
        /// three dependencies are forwarded unchanged, so the base decides everything else.
        /// </summary>
        public ViewDirectScheduleManagedDefinesAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider, CostScheduleType.DirectCostSchedule)
        {
        }
    }
}
