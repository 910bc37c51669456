/*
 * Binds the shared refresh-data action to the to-do list report's ribbon by subclassing it without
 * adding behavior, so the attributes below can name this report's group and owner view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;
using RefreshDataActionBase = Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.RefreshDataAction;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.ToDoList.Actions
{
    /// <summary>
    /// The base alias is needed because this class reuses the name RefreshDataAction, which inside
    /// this namespace would otherwise make the class its own base.
    /// </summary>
    [RibbonGroup(RibbonGroup.ToDoListReport, 0), RibbonOwnerViewId("7B4B4990-3D8D-4A1F-B70B-CECD5B71482A")]
    public class RefreshDataAction : RefreshDataActionBase
    {
        public RefreshDataAction(IClientEventBroker clientEventBroker,
                                 ISecurityProvider securityProvider,
                                 IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
