/*
 * Exposes the Resources report as a ribbon button. Its only code is a constructor, so requesting
 * the report is inherited from ReportViewRequestActionBase closed over ResourcesReportViewModel,
 * with the attributes describing the button.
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
using Calretec.ExpertEstimation.Modules.Reports.Enums;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Resource;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.Resources;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The button sits under ViewResourcesReportsParentAction with group number 0, the same number
    /// the Metric Summary, Project Summary and Quotation Comparisons actions use under their own
    /// parents. It requires ViewResourcesReportPrivilege from the Resources security namespace and
    /// uses key tip "R1".
    /// </summary>
    [RibbonItemParent(typeof(ViewResourcesReportsParentAction))]
    [ForReportViewModel(typeof(ResourcesReportViewModel))]
    [RibbonToolTip("Prints the Resource details of all Resources in the project.")]
    [RibbonCaption("Resources")]
    [RibbonGlyph("Report", IconSize.Regular14x16)]
    [RibbonGroup(RibbonGroup.Report_Report, 0)]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [Privilege(typeof(ViewResourcesReportPrivilege))]
    [RibbonKeyTip("R1")]
    public class ViewResourcesReportAction : ReportViewRequestActionBase<ResourcesReportViewModel>,  
        IButtonWithDescriptionAction,
        IRibbonAction
    {
        /// <summary>
        /// The services are handed to the base constructor as received, and no field is kept in
        /// this class.
        /// </summary>
        public ViewResourcesReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider,
            IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
