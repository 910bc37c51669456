/*
 * Ribbon button that opens the item resource unit analysis report; the inherited OnExecute
 * publishes a ViewClientRequest for ItemResourceUnitAnalysisReportViewModel. It shares the Cost
 * Schedule drop-down with the code allocation actions but derives straight from
 * ReportViewRequestActionBase. So it names its own Size14 glyph and parent, and it carries a
 * Privilege attribute, which those actions do not declare.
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
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.ItemResourceUnitAnalysis;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.CostSchedule;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// Opens the item resource unit analysis report under ViewCostScheduleReportsParentAction,
    /// for users holding ViewItemResourceUnitAnalysisReportPrivilege.
    /// </summary>
    [ForReportViewModel(typeof(ItemResourceUnitAnalysisReportViewModel))]
    [RibbonGlyph("Report", IconSize.Size14)]
    [RibbonCaption("Item Resource Unit Analysis")]
    [RibbonToolTip("Prints the resource quantities of the cost schedule items per unit.")]
    [RibbonKeyTip("IRUA")]
    [RibbonItemParent(typeof(ViewCostScheduleReportsParentAction))]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.Reports, 8)]
    [Privilege(typeof(ViewItemResourceUnitAnalysisReportPrivilege))]
    public class ViewItemResourceUnitAnalysisReportAction : ReportViewRequestActionBase<ItemResourceUnitAnalysisReportViewModel>, IButtonWithDescriptionAction
    {
        /// <summary>
        /// Takes no project information provider, unlike ViewCodeAllocationsReportActionBase. Its
        /// RibbonGroup order of 8 is above the 4 and 7 of the code allocation actions shown under
        /// the same drop-down.
        /// </summary>
        public ViewItemResourceUnitAnalysisReportAction(IClientEventBroker eventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(eventBroker, securityProvider, productEditionProvider)
        { }
    }
}
