/*
 * Reuses the shared save-configuration action unchanged. This subclass only adds ribbon
 * attributes, and its behavior comes entirely from the base class.
 */
namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.QuotationComparisonQuoterDetails.Actions
{
    using ClientInfrastructure.EventsBroker;
    using ClientInfrastructure.Providers;
    using ClientInfrastructure.Ribbon.Attributes;
    using ClientInfrastructure.Ribbon.Enum;
    using Security;

    /// <summary>
    /// Shares the owner id and Expert group with RefreshDataAction. Only the second group argument
    /// differs: 1 here, 0 there.
    /// </summary>
    [RibbonOwnerViewId("F79BEED4-E3D2-4B27-92BB-AC1965207325")]
    [RibbonGroup(RibbonGroup.Expert, 1)]
    public class SaveReportConfigurationAction : Modules.Reports.ViewModels.Actions.SaveReportConfigurationAction
    {
        /// <summary>
        /// Hands the broker, security and edition providers to the base constructor, so any null
        /// handling belongs to the base class.
        /// </summary>
        public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider)
            : base(clientEventBroker, securityProvider, productEditionProvider)
        {
        }
    }
}
