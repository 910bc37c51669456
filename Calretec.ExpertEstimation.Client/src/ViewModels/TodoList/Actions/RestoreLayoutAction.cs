/*
 * Puts the grid-layout restore command on the to-do list view's ribbon. RestoreLayoutActionBase
 * does the restoring with the injected grid layout manager and event broker. This class only
 * supplies ribbon attributes and forwards its dependencies.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Interfaces;
    using Calretec.ExpertEstimation.Client.Infrastructure.Actions;
    using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
    using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
    using Calretec.ExpertEstimation.Security;
    using ClientInfrastructure.Content;

    /// <summary>
    /// Order 0 in the LayoutManagement group, with key tip RL, under the same owner view id as the
    /// other to-do list actions.
    /// </summary>
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGroup(RibbonGroup.LayoutManagement, 0)]
    [RibbonGlyph("RestoreLayout", IconSize.Small)]
    [RibbonToolTip("Restore the Todo List layout.")]
    [RibbonCaption("Restore Layout")]
    [RibbonKeyTip("RL")]
    public class RestoreLayoutAction : RestoreLayoutActionBase
    {
        public RestoreLayoutAction(
            IClientEventBroker clientEventBroker,
            IGridLayoutManager gridLayoutManager,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, gridLayoutManager, securityProvider, productEditionProvider)
        {
        }
    }
}
