/*
 * Places the insert-lines command on the shared resource owner view's ribbon.
 * InsertLinesActionBase does the work through the insert-line operation factory, which is a
 * different factory type from the add-line one that AddLineAction uses.
 */
using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.Resource
{
    /// <summary>
    /// Shares the InsertLineParentAction parent with AddLineAction and takes value 0 in
    /// ResourcesBasicActions, ahead of AddLineAction's 2.
    /// </summary>
    [RibbonItemParent(typeof(InsertLineParentAction))]
    [RibbonOwnerViewId("FFD1E012-1700-44B9-9525-F70447C1EDD8")]
    [RibbonGroup(RibbonGroup.ResourcesBasicActions, 0)]
    public class InsertLinesAction : InsertLinesActionBase
    {
        public InsertLinesAction(InsertCostEstimateLineOperation.Factory insertOperationFactory,
                                 ISecurityProvider securityProvider,
                                 IProductEditionProvider productEditionProvider)
            : base(insertOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
