/*
 * Declares the ribbon button action that requests the Spread Nominations report, bound to
 * SpreadNominationsReportViewModel through the generic base class. Other than passing constructor
 * dependencies to the base, it has no code. The attributes supply its caption, tooltip, glyph,
 * three-letter key tip "SNR" and group value 1, and require ViewSpreadNominationsReportPrivilege.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.SpreadNominations;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Spread;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;

/// <summary>
/// The privilege type comes from Security.Reports.Spread, the same namespace used for the Spread
/// Allocations privilege.
/// </summary>
[RibbonToolTip("Prints the amounts spread over Schedule Items in the project.")]
[RibbonCaption("Spread Nominations")]
[RibbonGlyph("Report", IconSize.IconSize24X24)]
[RibbonGroup(RibbonGroup.ShellReport, 1)]
[RibbonItemParent(typeof(ViewSpreadingReportsParentAction))]
[RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
[RibbonKeyTip("SNR")]
[Privilege(typeof(ViewSpreadNominationsReportPrivilege))]
[ForReportViewModel(typeof(SpreadNominationsReportViewModel))]
public class ViewSpreadNominationsReportAction : ReportViewRequestActionBase<SpreadNominationsReportViewModel>, IButtonWithDescriptionAction
{
    /// <summary>
    /// Forwards its three dependencies to the base unchanged. A new dependency must be passed on or
    /// stored here.
    /// </summary>
    public ViewSpreadNominationsReportAction(
        IClientEventBroker eventBroker,
        ISecurityProvider securityProvider,
        IProductEditionProvider productEditionProvider)
        : base(eventBroker, securityProvider, productEditionProvider)
    {
    }
}
