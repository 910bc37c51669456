/*
 * Adds the base table-view filter editor to the ViewSettings ribbon group of the same view, at
 * index 0, ahead of the column chooser at 1 and grid search at 2.
 */
using Calretec.ExpertEstimation.Client.ViewModels.BaseActions;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.ScheduleItem.Overhead
{
    [RibbonOwnerViewId("4039D694-BB59-4BC0-B4B8-EA3D0B573A8D")]
    [RibbonGroup(RibbonGroup.ViewSettings, 0)]
    public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
    {
        /// <summary>
        /// Forwards the broker and both permission providers to the base untouched. Behavior
        /// changes belong in OpenFilterEditorActionTableViewBase.
        /// </summary>
        public OpenFilterEditorAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
