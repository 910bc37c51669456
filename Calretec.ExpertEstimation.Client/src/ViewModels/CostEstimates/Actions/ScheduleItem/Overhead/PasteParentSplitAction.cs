/*
 * Exposes the base paste-parent-split action on the same view, in the PropertiesPane ribbon group
 * at index 0, where the properties-pane action uses 5.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.PropertiesPane, 0)]
    public class PasteParentSplitAction : PasteParentSplitActionBase
    {
        /// <summary>
        /// Like InsertLineParentAction, needs only the security and edition providers, and passes
        /// both to the base.
        /// </summary>
        public PasteParentSplitAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }
    }
}
