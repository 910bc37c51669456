/*
 * Adds autosave recovery to the subcontractor cost estimate view. RecoverAutosaveActionBase
 * receives the event broker, the modal dialog provider and the
 * RestoreCostEstimateAutosaveViewModel factory, and holds the recovery flow.
 */
using Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.RestoreAutosave;
using Calretec.ExpertEstimation.ClientInfrastructure.Dialogs;
using Calretec.ExpertEstimation.ClientInfrastructure.EventsBroker;
using Calretec.ExpertEstimation.ClientInfrastructure.Providers;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Attributes;
using Calretec.ExpertEstimation.ClientInfrastructure.Ribbon.Enum;
using Calretec.ExpertEstimation.Security;

namespace Calretec.ExpertEstimation.Client.ViewModels.CostEstimates.Actions.SubcontractorComparison.Independent;

/// <summary>
/// The item carries 10 in DataSeparatedVertical, the highest value in that group among the actions
/// here.
/// </summary>
[RibbonOwnerViewId(ClientInfrastructure.ViewModels.ViewIdReference.SubcontractorCostEstimateViewModelViewId)]
[RibbonGroup(RibbonGroup.DataSeparatedVertical, 10)]
public class RecoverAutosaveAction : RecoverAutosaveActionBase
{
    /// <summary>
    /// The five services are forwarded unchanged. vmFactory and modalProvider map to the base's
    /// factory and dialog parameters by position.
    /// </summary>
    public RecoverAutosaveAction(
        IClientEventBroker clientEventBroker,
        RestoreCostEstimateAutosaveViewModel.Factory vmFactory, 
        IModalDialogProvider modalProvider,
        ISecurityProvider securityProvider, 
        IProductEditionProvider productEditionProvider) :
        base(clientEventBroker,
            vmFactory,
            modalProvider,
            securityProvider,
            productEditionProvider)
    {
    }
}
