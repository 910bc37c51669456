/*
 * Reuses the shared reports refresh action unchanged. This subclass only adds attributes that tie
 * it to one ribbon owner id and group, and all behavior comes from the base class.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails.Actions
{
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Security;

    /// <summary>
    /// Same owner id as SaveReportConfigurationAction. Changing it here alone would separate the
    /// two actions.
    /// </summary>
    [RibbonOwnerViewId("F79BEED4-E3D2-4B27-92BB-AC1965207325")]
    [RibbonGroup(RibbonGroup.Expert, 0)]
    public class RefreshDataAction : Modules.Reports.ViewModels.Actions.RefreshDataAction
    {
        /// <summary>
        /// Passes all three dependencies straight to the base constructor without storing or
        /// checking them.
        /// </summary>
        public RefreshDataAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
