/*
 * Declares the ribbon button action that requests the Risk and Opportunities report, bound to
 * RiskAndOpportunitiesReportViewModel through the generic base class. Its only behaviour is
 * forwarding constructor dependencies to the base. The attributes give it its text, icon, key tip
 * "RO", group and parent item, and require ViewRiskAndOpportunitiesReportPrivilege.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.RiskAndOpportunities;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Project;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;

/// <summary>
/// Its parent is ViewProjectReportsParentAction, unlike the other actions here, and its group value
/// is 70. The owner view id string is the same one used by all four actions.
/// </summary>
[RibbonToolTip("Prints the details of the Risk and Opportunities within the project.")]
[RibbonCaption("Risk and Opportunities")]
[RibbonGlyph("Report", IconSize.IconSize24X24)]
[RibbonGroup(RibbonGroup.ShellReport, 70)]
[RibbonItemParent(typeof(ViewProjectReportsParentAction))]
[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
[RibbonKeyTip("RO")]
[Privilege(typeof(ViewRiskAndOpportunitiesReportPrivilege))]
[ForReportViewModel(typeof(RiskAndOpportunitiesReportViewModel))]
public class ViewRiskAndOpportunitiesReportAction : ReportViewRequestActionBase<RiskAndOpportunitiesReportViewModel>, IButtonWithDescriptionAction
{
    /// <summary>
    /// Adds nothing to the base constructor, so any new dependency has to be passed to the base or
    /// stored here.
    /// </summary>
    public ViewRiskAndOpportunitiesReportAction(
        IClientEventBroker eventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(eventBroker, securityProvider, productEditionProvider)
    {
    }
}
