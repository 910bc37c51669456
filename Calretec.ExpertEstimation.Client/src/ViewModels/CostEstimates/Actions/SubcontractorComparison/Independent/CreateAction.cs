/*
 * Declares a ribbon action for the independent subcontractor comparison view that adds no logic of
 * its own. All behavior comes from CreateActionBase, which receives both injected providers
 * unchanged.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// This class uses the same owner view id as every other action in this namespace. It is the
    /// only one of them placed in GroupShowHide.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.GroupShowHide, 0)]
    public class CreateAction : CreateActionBase
    {
        public CreateAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
