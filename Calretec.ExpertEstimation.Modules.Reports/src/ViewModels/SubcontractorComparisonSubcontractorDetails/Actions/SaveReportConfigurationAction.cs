/*
 * Derives from the shared reports SaveReportConfigurationAction and adds no logic, so that this
 * copy can be tagged with the ribbon attributes of a single view.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Modules.Reports.ViewModels.Actions;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.SubcontractorComparisonSubcontractorDetails.Actions
{
    /// <summary>
    /// Shares its view id with the RefreshDataAction beside it; the group argument 1, against that
    /// action's 0, keeps the two distinct within RibbonGroup.Subcontractor.
    /// </summary>
    [RibbonOwnerViewId("037C69E8-95ED-48E3-9CE2-2AEC8AA2F27B")]
    [RibbonGroupAttribute(RibbonGroup.Subcontractor, 1)]
    public class SaveReportConfigurationAction : Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        #region Constructors

        /// <summary>
        /// Forwards the event broker, security provider and edition provider straight to the base,
        /// which does all the work.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        #endregion
    }
}
