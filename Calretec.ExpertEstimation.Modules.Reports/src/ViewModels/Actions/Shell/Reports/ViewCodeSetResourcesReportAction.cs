/*
 * Ribbon button that opens the code set resources report. The inherited OnExecute publishes a
 * ViewClientRequest for CodeSetResourcesReportViewModel. Its RibbonGroup order of 1 puts it
 * between the code set action (0) and the code set item summary action (2), which share the Codes
 * drop-down, Size14 glyph and owner view id with it.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.CodeSetResource;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Codes;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Opens the code set resources report under ViewCodesReportsParentAction, for users
    /// holding ViewCodeSetResourcesReportPrivilege.
    /// </summary>
    [ForReportViewModel(typeof(CodeSetResourcesReportViewModel))]
    [RibbonGlyph("Report", IconSize.Size14)]
    [RibbonCaption("Code Set Resources")]
    [RibbonToolTip("Prints the resources allocated to each code of a Code Set.")]
    [RibbonKeyTip("CSRR")]
    [RibbonItemParent(typeof(ViewCodesReportsParentAction))]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.Reports, 1)]
    [Privilege(typeof(ViewCodeSetResourcesReportPrivilege))]
    public class ViewCodeSetResourcesReportAction : ReportViewRequestActionBase<CodeSetResourcesReportViewModel>, IButtonWithDescriptionAction
    {
        /// <summary>
        /// Forwards the broker and the security and edition providers to the base unchanged. It
        /// takes no project information provider, and the class declares no members beyond this
        /// constructor.
        /// </summary>
        public ViewCodeSetResourcesReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        { }
    }
}
