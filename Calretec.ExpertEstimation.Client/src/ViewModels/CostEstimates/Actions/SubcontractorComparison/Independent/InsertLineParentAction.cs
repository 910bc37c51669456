/*
 * Exposes InsertLineParentActionBase for the independent subcontractor comparison view. The
 * subclass only attaches the ribbon attributes, and its constructor passes both providers straight
 * to the base.
 */
using DevExpress.Xpf.Grid;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent
{
    /// <summary>
    /// Takes 0 within GroupElements, below GoToLineAction's 9.
    /// </summary>
    [RibbonOwnerViewId("0788A80B-FDCA-423A-B91F-F1337141DAB0")]
    [RibbonGroup(RibbonGroup.GroupElements, 0)]
    public class InsertLineParentAction : InsertLineParentActionBase
    {
        public InsertLineParentAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
