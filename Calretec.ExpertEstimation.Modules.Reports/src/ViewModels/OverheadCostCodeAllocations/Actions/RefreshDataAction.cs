/*
 * Places the shared refresh-data report action on the overhead cost code allocation view's ribbon;
 * it is sealed, unlike the metric summary variant, so no class can derive from it.
 */
#region Using Directives
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Views;
using Calretec.ExpertEstimation.Security;
#endregion

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations.Actions
{
    /// <summary>
    /// Uses a different view id and ribbon group from the metric summary actions, so the same base
    /// action appears on a second ribbon; the save action in this folder shares this view id with
    /// group argument 1.
    /// </summary>
    [RibbonOwnerViewId("b730cf58-b2ee-4602-b705-c53ff7ba1e9c")]
    [RibbonGroup(RibbonGroup.ReportOverheadCostCodeAllocationImportExport, 0)]
    public sealed class RefreshDataAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Adds no setup of its own; construction is left entirely to the base class.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
