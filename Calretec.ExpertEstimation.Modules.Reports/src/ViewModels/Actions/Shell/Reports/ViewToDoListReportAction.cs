using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ToDoList;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;
using System.Collections.Generic;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Represents an action that generates a report containing the To Do List items.
    /// </summary>
    [RibbonKeyTip("TDLR")]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.ProjectReportingGroup, 80)]
    [RibbonGlyph("Report", IconSize.Small)]
    [RibbonCaption("To Do List")]
    [RibbonItemParent(typeof(ViewProjectReportsParentAction))]
    [RibbonToolTip("Prints the list of the To Do List items.")]
    [ForReportViewModel(typeof(ToDoListReportViewModel))]
    [Privilege(typeof(ViewToDoListReportPrivilege))]
    public class ViewToDoListReportAction : ReportViewRequestActionBase<ToDoListReportViewModel>, IButtonWithDescriptionAction, IRibbonAction
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewToDoListReportAction"/> class.
        /// </summary>
        /// <param name="eventBroker">The main application event broker.</param>
        /// <param name="securityProvider">The client security provider.</param>
        /// <param name="productEditionProvider">The product edition provider.</param>
        public ViewToDoListReportAction(IClientEventBroker eventBroker,
                                        ISecurityProvider securityProvider,
                                        IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
