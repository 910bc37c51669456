/*
 * Adapts the shared save-report-configuration action to the direct cost code allocations view;
 * like the refresh action beside it, it supplies only ribbon metadata.
 */
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Modules.Reports.ViewModels.DirectCostCodeAllocations.Actions;

/// <summary>
/// Shares the refresh action's owner view id and ribbon group, with order 1 following its order 0.
/// </summary>
[RibbonOwnerViewId("c97bd4fb-b596-4b3e-90da-59ec5133c996")]
[RibbonGroup(RibbonGroup.DirectCostCodeAllocations_ModifyData, order: 1)]
public sealed class SaveReportConfigurationAction : ViewModels.Actions.SaveReportConfigurationAction {
    /// <summary>
    /// Adds no logic; the base class receives all three dependencies unchanged.
    /// </summary>
    public SaveReportConfigurationAction(IClientEventBroker clientEventBroker, ISecurityProvider securityProvider, IProductEditionProvider productEditionProvider) : base(clientEventBroker, securityProvider, productEditionProvider) {
    }
}
