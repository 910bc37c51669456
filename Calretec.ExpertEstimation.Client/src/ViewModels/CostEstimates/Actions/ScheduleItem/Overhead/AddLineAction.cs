/*
 * Puts the add-line command into the OverheadLinesBasic ribbon group of the overhead view. All of
 * its behaviour comes from AddLineActionBase; this class only adds ribbon attributes and forwards
 * its constructor.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Operations;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    /// <summary>
    /// Names InsertLineParentAction as the ribbon parent item of this command.
    /// </summary>
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonItemParent(typeof(InsertLineParentAction))]
    [RibbonGroup(RibbonGroup.OverheadLinesBasic, 2)]
    public class AddLineAction : AddLineActionBase
    {
        /// <summary>
        /// Passes all three dependencies to the base unchanged and in the order they are declared.
        /// </summary>
        public AddLineAction(AddCostEstimateLineOperation.Factory addOperationFactory, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(addOperationFactory, securityProvider, productEditionProvider)
        {
        }
    }
}
