/*
 * Places the add-line command on the ribbon of the view that all these resource actions share as
 * owner. It hands its add-operation factory, security provider and product edition provider
 * straight to AddLineActionBase, which holds all of its behaviour.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Nested under InsertLineParentAction, like InsertLinesAction, and given value 2 in
    /// ResourcesBasicActions, where InsertLinesAction has 0.
    /// </summary>
    [RibbonItemParent(typeof(InsertLineParentAction))]
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesBasicActions, 2)]
    public class AddLineAction : AddLineActionBase
    {
        public AddLineAction(AddCostEstimateLineOperation.Factory addOperationFactory,
                             ISecurityProvider securityProvider,
                             IProductEditionProvider productEditionProvider)
            : base(addOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
