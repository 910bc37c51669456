using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ToDoList;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;

namespace Calretec.ExpertEstimation.Client.ViewModels.TodoList.Actions
{
    /// <summary>
    /// Uses the same owner view id string as RemoveTodoListItemAction. RibbonItemParent nests it
    /// under ViewReportsParentAction.
    /// </summary>
    [RibbonOwnerViewId("F553A5DE-E330-4D9C-A56A-9F9D6BD6DA52")]
    [RibbonGroup(RibbonGroup.Report, 1)]
    [RibbonGlyph("Report", IconSize.Small)]
    [RibbonCaption("To Do List")]
    [RibbonToolTip("Prints the list of the To Do List items.")]
    [RibbonKeyTip("VTDLR")]
    [ForReportViewModel(typeof(ToDoListReportViewModel))]
    [RibbonItemParent(typeof(ViewReportsParentAction))]
    [Privilege(typeof(ViewToDoListReportPrivilege))]
    public class ViewTodoListReportAction : ReportViewRequestActionBase<ToDoListReportViewModel>
    {
        public ViewTodoListReportAction(
            IClientEventBroker eventBroker,
            ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider) 
            : base(eventBroker, securityProvider, productEditionProvider)
        { }
    }
}
