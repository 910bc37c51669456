using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The "Comparisons" drop-down of the shell's Reports group; its items are the report actions whose
    /// RibbonItemParent names this type.
    /// </summary>
    [RibbonGlyph("Report")]
    [RibbonCaption("Comparisons")]
    [RibbonToolTip("Reports on quotation and subcontractor comparisons.")]
    [RibbonKeyTip("Q")]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.Reports, 40)]
    public sealed class ViewComparisonsReportsParentAction : ReportsParentActionBase
    {
        public ViewComparisonsReportsParentAction(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        {
        }
    }
}
