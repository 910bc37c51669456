/*
 * Subclasses the shared reports RefreshDataAction without adding behavior, so this variant exists
 * only to carry its own ribbon attributes for one view.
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
    /// The same view id string appears on the SaveReportConfigurationAction in this folder, so both
    /// actions attach to one view; group position 0 here versus 1 there sets them apart.
    /// </summary>
    [RibbonOwnerViewId("037C69E8-95ED-48E3-9CE2-2AEC8AA2F27B")]
    [RibbonGroupAttribute(RibbonGroup.Subcontractor, 0)]
    public class RefreshDataAction : Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        #region Constructors

        /// <summary>
        /// Hands all three dependencies to the base constructor unchanged.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }

        #endregion
    }
}
