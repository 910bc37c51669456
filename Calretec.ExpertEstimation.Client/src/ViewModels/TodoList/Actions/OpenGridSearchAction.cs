/*
 * Puts the grid-search command on the to-do list view's ribbon. The behaviour lives entirely in
 * OpenGridSearchActionTableViewBase; this class only passes its dependencies on.
 */
using Calretec.ExpertEstimation.Security;
namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using BaseActions;
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Properties;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using ClientInfrastructure.Providers;
    using Security;

    /// <summary>
    /// Order 2 in the Filters group places it after the filter editor, which has order 0 under the
    /// same view id.
    /// </summary>
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGroup(RibbonGroup.Filters, 2)]
    public class OpenGridSearchAction : OpenGridSearchActionTableViewBase
    {
        public OpenGridSearchAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
