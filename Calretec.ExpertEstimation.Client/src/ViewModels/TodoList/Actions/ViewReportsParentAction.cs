/*
 * Puts the reports parent item on the to-do list view's ribbon. Its behaviour comes from
 * ViewReportsParentActionBase.
 */
namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    using BaseActions;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Calretec.ExpertEstimation.Security;

    /// <summary>
    /// Order 0 in the Report group, under the shared to-do list owner view id.
    /// </summary>
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGroup(RibbonGroup.Report, 0)]
    public class ViewReportsParentAction : ViewReportsParentActionBase
    {
        public ViewReportsParentAction(
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
