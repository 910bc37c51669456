/*
 * Declares the ribbon button that requests the cash flow results report. Its behaviour comes from
 * ReportViewRequestActionBase closed over CashFlowResultsReportViewModel. This class adds only
 * constructor wiring and attribute metadata: caption, tooltip, key tip, glyph, parent item, owner
 * view, group position, required privilege and minimum product edition.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Content;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.FeatureToggling;
using Calretec.ExpertEstimation.Modules.Reports.Attributes;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CashFlowResults;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ProjectDetails;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The type named in ForReportViewModel is the same CashFlowResultsReportViewModel used as the
    /// base class's generic argument. A privilege and a minimum edition of Advanced are both
    /// declared.
    /// </summary>
    [ForReportViewModel(typeof(CashFlowResultsReportViewModel))]
    [RibbonGlyph("Report", IconSize.Size14)]
    [RibbonCaption("Cash Flow Results")]
    [RibbonToolTip("Prints the results of the currently active Cash flow.")]
    [RibbonKeyTip("CFRR")]
    [RibbonItemParent(typeof(ViewProjectReportsParentAction))]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.Reports, 60)]
    [Privilege(typeof(ViewCashFlowResultsReportPrivilege))]
    [MinimumProductEdition(Editions.Advanced)]
    public class ViewCashFlowResultsReportAction : ReportViewRequestActionBase<CashFlowResultsReportViewModel>, IButtonWithDescriptionAction
    {
        /// <summary>
        /// Unlike the splitter item, this base also takes the client event broker, which is handed
        /// on together with the two providers.
        /// </summary>
        public ViewCashFlowResultsReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        { }
    }
}
