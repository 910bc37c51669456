/*
 * Places CreateActionBase at position 0 of the CreateTakeOffsetOverhead ribbon group for this
 * owner view, adding no behaviour of its own.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Split button that hosts CreateTakeOffSetAction through its parent attribute, in the same
    /// group.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.CreateTakeOffsetOverhead, 0)]
    public class CreateAction : CreateActionBase
    {
        /// <summary>
        /// Both providers are forwarded unchanged in the base constructor's order, so any change to
        /// CreateActionBase's parameters must be mirrored here.
        /// </summary>
        public CreateAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
