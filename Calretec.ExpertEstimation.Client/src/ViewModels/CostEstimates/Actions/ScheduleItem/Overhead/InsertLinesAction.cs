/*
 * Places InsertLinesActionBase in this view's ribbon, giving it the insert cost estimate line
 * operation factory.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// RibbonItemParent nests this action under InsertLineParentAction together with
    /// MultiInsertLinesAction. That action uses number 1 in the same group, and this one uses 0.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.Rest_InsertLinesAction, 0)]
    [RibbonItemParent(typeof(InsertLineParentAction))]
    public class InsertLinesAction : InsertLinesActionBase
    {
        /// <summary>
        /// Pure pass-through of the factory and both providers to the base.
        /// </summary>
        public InsertLinesAction(
            InsertCostEstimateLineOperation.Factory insertOperationFactory,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(insertOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
