/*
 * Puts the filter-editor command on the to-do list view's ribbon. All behaviour comes from
 * OpenFilterEditorActionTableViewBase; this class only sets ribbon placement and passes its
 * dependencies on.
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
    /// Uses the same owner view id as the other to-do list actions and takes order 0 in the Filters
    /// group.
    /// </summary>
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGroup(RibbonGroup.Filters, 0)]
    public class OpenFilterEditorAction : OpenFilterEditorActionTableViewBase
    {
        public OpenFilterEditorAction(
            IClientEventBroker clientEventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
