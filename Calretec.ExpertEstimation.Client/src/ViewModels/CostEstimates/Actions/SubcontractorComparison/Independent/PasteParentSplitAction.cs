/*
 * Registers PasteParentSplitActionBase for the independent subcontractor comparison view. Nothing
 * is overridden, and the two providers go straight to the base constructor.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// Takes 0 in GroupClearEdit, where RedoAction uses 3 and the properties pane action uses 5.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.GroupClearEdit, 0)]
    public class PasteParentSplitAction : PasteParentSplitActionBase
    {
        public PasteParentSplitAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
