/*
 * Exposes the base insert-parent-line action on the same view, in the GoTo ribbon group at index
 * 0. The other GoTo actions in this folder use 9, 10 and 11.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.GoTo, 0)]
    public class InsertLineParentAction : InsertLineParentActionBase
    {
        /// <summary>
        /// Needs only the security and edition providers, and hands both straight to the base.
        /// </summary>
        public InsertLineParentAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }
    }
}
