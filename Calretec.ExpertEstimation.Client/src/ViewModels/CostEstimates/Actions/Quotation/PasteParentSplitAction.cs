/*
 * Attaches PasteParentSplitActionBase to the owner view in the common ribbon group and forwards
 * two providers. It resolves its base type without the BaseActions import.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Quotation
{
    /// <summary>
    /// 0 is the lowest value in CommonRibbonGroup among these actions.
    /// </summary>
    [RibbonOwnerViewId("648C0FDE-EC65-4F0A-BB40-6907D8C0E194")]
    [RibbonGroup(RibbonGroup.CommonRibbonGroup, 0)]
    public class PasteParentSplitAction : PasteParentSplitActionBase
    {
        /// <summary>
        /// Does the same two-provider pass-through as CreateAction, written on one line.
        /// </summary>
        public PasteParentSplitAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(securityProvider, productEditionProvider)
        {
        }
    }
}
