/*
 * Declares the ribbon button action that requests the Resource Usage Tree report, bound to
 * ResourceUsageTreeReportViewModel through the generic base class. Apart from forwarding its
 * constructor dependencies the class has no code of its own, so what it adds is its attributes:
 * caption, tooltip, glyph, key tip, group, parent item, owner view and required privilege.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ResourceUsage;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Resources;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;

/// <summary>
/// The ForReportViewModel type matches the base class's generic argument, as in every action here,
/// so keep both in step when changing the report type.
/// </summary>
[RibbonToolTip("Prints the total usage and value of the selected resources in the project.")]
[RibbonCaption("Resource Usage Tree")]
[RibbonGlyph("Report", IconSize.IconSize24X24)]
[RibbonGroup(RibbonGroup.ShellReport, 3)]
[RibbonItemParent(typeof(ViewResourcesReportsParentAction))]
[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
[RibbonKeyTip("R2")]
[Privilege(typeof(ViewResourceUsagesReportPrivilege))]
[ForReportViewModel(typeof(ResourceUsageTreeReportViewModel))]
public class ViewResourceUsageTreeReportAction : ReportViewRequestActionBase<ResourceUsageTreeReportViewModel>, IButtonWithDescriptionAction
{
    /// <summary>
    /// Passes the three dependencies to the base unchanged, so the parameter list must match the
    /// base constructor.
    /// </summary>
    public ViewResourceUsageTreeReportAction(
        IClientEventBroker eventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(eventBroker, securityProvider, productEditionProvider)
    {
    }
}
