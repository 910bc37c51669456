/*
 * Declares a ribbon entry that has no behaviour of its own. It is an action class made up of
 * attributes and a constructor that only passes arguments on, and it is marked as a splitter item
 * through ISplitterItemAction. Its parent item, owner view, group position and required privilege
 * are all given by attributes.
 */
using Calretec.ExpertEstimation.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Actions;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Abstracts;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports;
using Calretec.ExpertEstimation.Security;
using Calretec.ExpertEstimation.Security.Reports.ReportConfigurations;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.Shell.Reports
{
    /// <summary>
    /// The owner view id string is the same as on ViewCashFlowResultsReportAction. The group value
    /// is far larger than that action's 60.
    /// </summary>
    [RibbonItemParent(typeof (ViewSavedReportConfigurationAction))]
    [RibbonOwnerViewId("5B18FF02-AD38-480B-9700-3B68F8C19A9C")]
    [RibbonGroup(RibbonGroup.Reports, 2147482647)]
    [Privilege(typeof(RemoveReportConfigurationPrivilege))]
    public sealed class SplitterItemAboveRemovedSavedReportConfiguration : ActionBase, ISplitterItemAction
    {
        /// <summary>
        /// Only forwards both providers to ActionBase and adds no state.
        /// </summary>
        public SplitterItemAboveRemovedSavedReportConfiguration(ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(securityProvider, productEditionProvider)
        { }
    }
}
