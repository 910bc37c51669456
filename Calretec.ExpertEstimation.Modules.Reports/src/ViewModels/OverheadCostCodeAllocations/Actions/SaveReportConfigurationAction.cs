/*
 * Places the shared save-report-configuration action on the overhead cost code allocation view's
 * ribbon, as a sealed subclass with no members of its own.
 */
#region Using Directives
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.ClientInfrastructure.ViewModels;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations;
using Calretec.ExpertEstimation.Modules.Reports.Views;
using Calretec.ExpertEstimation.Security;
#endregion

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.OverheadCostCodeAllocations.Actions
{
    /// <summary>
    /// Same view id and group as the refresh action in this folder, with 1 instead of 0 as the
    /// group's second argument.
    /// </summary>
    [RibbonOwnerViewId("b730cf58-b2ee-4602-b705-c53ff7ba1e9c")]
    [RibbonGroup(RibbonGroup.ReportOverheadCostCodeAllocationImportExport, 1)]
    public sealed class SaveReportConfigurationAction : Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// The base is fully qualified in the declaration because inside this namespace the bare
        /// name would refer to this class; the constructor only forwards its three dependencies.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
