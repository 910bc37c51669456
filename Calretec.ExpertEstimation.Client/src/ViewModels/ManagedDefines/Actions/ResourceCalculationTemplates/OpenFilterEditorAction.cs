/*
 * Supplies the filter editor ribbon entry for the grid in the resource calculation templates view,
 * at index 0 of the ResourceCalculationTemplatesGrid group. The other two indices in the group
 * belong to the column chooser and grid search. The editor itself is opened by
 * OpenFilterEditorActionTableViewBase.
 */
using DevExpress.Data;
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.ManagedDefines.Actions.ResourceCalculationTemplates
{
    /// <summary>
    /// This action and overriding sub-class represents a possible ribbon item, which opens the filter editor of grid.
    /// </summary>
    [RibbonGroup(RibbonGroup.ResourceCalculationTemplatesGrid, 0)]
    [RibbonOwnerViewId("816975D4-A832-4251-81C4-AE2FDC5334DA")]
    public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
    {
        /// <summary>
        /// Passes the same three dependencies as the other grid actions, in the same order, through
        /// to the base.
        /// </summary>
        public OpenFilterEditorAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
