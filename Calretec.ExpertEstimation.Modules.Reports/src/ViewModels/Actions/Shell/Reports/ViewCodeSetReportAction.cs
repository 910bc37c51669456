/*
 * Ribbon button that opens the code set report. When it is pressed,
 * ReportViewRequestActionBase.OnExecute publishes a ViewClientRequest for CodeSetReportViewModel.
 * Of the three actions shown under the Codes drop-down, it has RibbonGroup order 0, ahead of code
 * set resources (1) and code set item summary (2). It shares the Size14 report glyph and the owner
 * view id with them.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetValues;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Codes;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Opens the code set report under ViewCodesReportsParentAction, for users holding
    /// ViewCodeSetValuesReportPrivilege.
    /// </summary>
    [ForReportViewModel(typeof(CodeSetReportViewModel))]
    [RibbonGlyph("Report", IconSize.Size14)]
    [RibbonCaption("Code Set")]
    [RibbonToolTip("Prints the values of a Code Set and the totals allocated to each code.")]
    [RibbonKeyTip("CSR")]
    [RibbonItemParent(typeof(ViewCodesReportsParentAction))]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.Reports, 0)]
    [Privilege(typeof(ViewCodeSetValuesReportPrivilege))]
    public class ViewCodeSetReportAction : ReportViewRequestActionBase<CodeSetReportViewModel>, IButtonWithDescriptionAction
    {
        /// <summary>
        /// Only forwards the event broker and the security and edition providers. The class adds no
        /// members, so changing what the button does means changing the base.
        /// </summary>
        public ViewCodeSetReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        { }
    }
}
