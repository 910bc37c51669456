/*
 * Declares the ribbon button action that requests the Spread Allocations report, bound to
 * SpreadAllocationsReportViewModel through the generic base class. Beyond forwarding constructor
 * dependencies the class holds no logic. Its attributes give its text and icon, and require
 * ViewSpreadAllocationsReportPrivilege. They also place it under ViewSpreadingReportsParentAction
 * next to the Spread Nominations action.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadAllocation;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Spread;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;

/// <summary>
/// Shares the parent ViewSpreadingReportsParentAction with Spread Nominations. Its group value is
/// 2, and Spread Nominations uses 1.
/// </summary>
[RibbonToolTip("Prints the allocation of spread values from Hidden/Overhead items to Direct Cost Schedule items.")]
[RibbonCaption("Spread Allocations")]
[RibbonGlyph("Report", IconSize.IconSize24X24)]
[RibbonGroup(RibbonGroup.ShellReport, 2)]
[RibbonItemParent(typeof(ViewSpreadingReportsParentAction))]
[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
[RibbonKeyTip("SA")]
[Privilege(typeof(ViewSpreadAllocationsReportPrivilege))]
[ForReportViewModel(typeof(SpreadAllocationsReportViewModel))]
public class ViewSpreadAllocationsReportAction : ReportViewRequestActionBase<SpreadAllocationsReportViewModel>, IButtonWithDescriptionAction
{
    /// <summary>
    /// Forwards the event broker, security provider and edition provider to the base unchanged. Its
    /// parameters must match that constructor.
    /// </summary>
    public ViewSpreadAllocationsReportAction(
        IClientEventBroker eventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(eventBroker, securityProvider, productEditionProvider)
    {
    }
}
