/*
 * Ribbon button that opens the code set item summary report. Pressing it runs
 * ReportViewRequestActionBase.OnExecute, which publishes a ViewClientRequest for
 * CodeSetItemSummaryReportViewModel. The attributes place it in the Codes drop-down with the
 * Size14 report glyph. Its RibbonGroup order of 2 is the highest of the three Codes items shown,
 * after the code set action (0) and the code set resources action (1).
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Interfaces;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetItemSummary;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Codes;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Opens the code set item summary report under ViewCodesReportsParentAction, for users
    /// holding ViewCodeSetItemSummaryReportPrivilege.
    /// </summary>
    [ForReportViewModel(typeof(CodeSetItemSummaryReportViewModel))]
    [RibbonGlyph("Report", IconSize.Size14)]
    [RibbonCaption("Code Set Item Summary")]
    [RibbonToolTip("Prints the items and estimate lines allocated to each code of a Code Set, with their totals.")]
    [RibbonKeyTip("CSIS")]
    [RibbonItemParent(typeof(ViewCodesReportsParentAction))]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.Reports, 2)]
    [Privilege(typeof(ViewCodeSetItemSummaryReportPrivilege))]
    public class ViewCodeSetItemSummaryReportAction : ReportViewRequestActionBase<CodeSetItemSummaryReportViewModel>, IButtonWithDescriptionAction
    {
        /// <summary>
        /// Forwards its three dependencies to the base. Unlike the code allocation actions, it
        /// takes no project information provider, and it adds no members, so what a press does is
        /// decided entirely in the base.
        /// </summary>
        public ViewCodeSetItemSummaryReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        { }
    }
}
