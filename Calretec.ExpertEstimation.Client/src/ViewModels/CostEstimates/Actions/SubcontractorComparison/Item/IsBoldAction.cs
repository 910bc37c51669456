/*
 * Supplies the bold toggle for subcontractor comparison lines through IsBoldActionBase, passing an
 * event broker and a SetLineBoldOperation factory along with the security and edition providers.
 * The four font-style actions here share this constructor shape. They differ only in the operation
 * factory type and their group number.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.Client.Views;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Item
{
    /// <summary>
    /// Number 0 in the font-style group; italics uses 1, underline 2 and highlight 4.
    /// </summary>
    [RibbonOwnerViewId("E09FE24F-DA82-40CC-A52E-40D561E7C363")]
    [RibbonGroup(RibbonGroup.CostEstimateSubcontractorComparisonItemFontStyle, 0)]
    public class IsBoldAction : IsBoldActionBase
    {
        public IsBoldAction(IClientEventBroker clientEventBroker, SetLineBoldOperation.Factory operationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, operationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
